/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Title bar of the lobby screens, with a light effect on the title.
    /// </summary>
    public class UIGameTitleBar : GComponent
    {
        public UIAdaptTitle adaptTitle;
        public Transition tlLit;
        public const string URL = "ui://37b09f24lbtitle";

        public static UIGameTitleBar CreateInstance()
        {
            return (UIGameTitleBar)UIPackage.CreateObject("Lobby", "GameTitleBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            adaptTitle = (UIAdaptTitle)GetChild("adaptTitle");
            tlLit = GetTransition("tlLit");
        }
    }
}
