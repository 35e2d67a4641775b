/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Picture selection screen: the picture page over its blurred shadow, the title bar and the
    /// selected picture's name. ctrlState: 0 empty, 1 with pictures.
    /// </summary>
    public class UIPictureOpFrame : GComponent
    {
        public Controller ctrlState;
        public GImage imgLstShadow;
        public UIGameTitleBar comTitleBar;
        public UIPicturePage comPicturePage;
        public UIPictureScreenProbe comProbe;
        public GGraph gpGuidePos;
        public GTextField lblPictureName;
        public const string URL = "ui://37b09f24lbopfrm";

        public static UIPictureOpFrame CreateInstance()
        {
            return (UIPictureOpFrame)UIPackage.CreateObject("Lobby", "PictureOpFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            imgLstShadow = (GImage)GetChild("imgLstShadow");
            comTitleBar = (UIGameTitleBar)GetChild("comTitleBar");
            comPicturePage = (UIPicturePage)GetChild("comPicturePage");
            comProbe = (UIPictureScreenProbe)GetChild("comProbe");
            gpGuidePos = (GGraph)GetChild("gpGuidePos");
            lblPictureName = (GTextField)GetChild("lblPictureName");
        }
    }
}
