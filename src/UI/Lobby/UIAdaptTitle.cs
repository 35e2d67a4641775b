/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// The part of the title bar that adapts to the screen: back and home buttons and the title.
    /// </summary>
    public class UIAdaptTitle : GComponent
    {
        public GButton btnBack;
        public GButton btnHome;
        public GTextField lblSltTitle;
        public const string URL = "ui://37b09f24lbadapt";

        public static UIAdaptTitle CreateInstance()
        {
            return (UIAdaptTitle)UIPackage.CreateObject("Lobby", "AdaptTitle");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            btnBack = (GButton)GetChild("btnBack");
            btnHome = (GButton)GetChild("btnHome");
            lblSltTitle = (GTextField)GetChild("lblSltTitle");
        }
    }
}
