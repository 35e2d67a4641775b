using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Daily pack video unlock panel from the "Lobby" package; ctrlState pages: 0 ad ready,
    /// 1 load timed out, 2 loading. Behaviour is wired by DailyPackUnlockWindow.
    /// </summary>
    public partial class UIDailyPackUnlockFrame : GComponent
    {
        public Controller ctrlState;
        public GButton btnClose;
        public GButton btnConfirm;
        public const string URL = "ui://37b09f24msdpunl";

        public static UIDailyPackUnlockFrame CreateInstance()
        {
            return (UIDailyPackUnlockFrame)UIPackage.CreateObject("Lobby", "DailyPackUnlockFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            btnClose = (GButton)GetChild("btnClose");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
