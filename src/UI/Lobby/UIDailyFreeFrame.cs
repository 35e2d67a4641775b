using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Daily free picture popup from the "Lobby" package: picture icon, claim and close buttons,
    /// fade-in and fade-out; behaviour is wired by DailyFreeWindow.
    /// </summary>
    public partial class UIDailyFreeFrame : GComponent
    {
        public GLabel comIcon;
        public GButton btnConfirm;
        public GButton btnClose;
        public Transition tlFadeIn;
        public Transition tlFadeOut;
        public const string URL = "ui://37b09f24msdlyfr";

        public static UIDailyFreeFrame CreateInstance()
        {
            return (UIDailyFreeFrame)UIPackage.CreateObject("Lobby", "DailyFreeFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            comIcon = (GLabel)GetChild("comIcon");
            btnConfirm = (GButton)GetChild("btnConfirm");
            btnClose = (GButton)GetChild("btnClose");
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeOut = GetTransition("tlFadeOut");
        }
    }
}
