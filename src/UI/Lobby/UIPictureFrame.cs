/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Picture wall screen: the picture list and title bar, with fade in and fade out transitions.
    /// </summary>
    public class UIPictureFrame : GComponent
    {
        public UIPackList comPackList;
        public UIGameTitleBar comTitleBar;
        public Transition tlFadeIn;
        public Transition tlFadeOut;
        public const string URL = "ui://37b09f24lbpicfr";

        public static UIPictureFrame CreateInstance()
        {
            return (UIPictureFrame)UIPackage.CreateObject("Lobby", "PictureFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            comPackList = (UIPackList)GetChild("comPackList");
            comTitleBar = (UIGameTitleBar)GetChild("comTitleBar");
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeOut = GetTransition("tlFadeOut");
        }
    }
}
