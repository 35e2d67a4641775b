using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Old daily pack data conversion panel from the "Lobby" package: the coin amount, close and
    /// convert buttons; behaviour is wired by DailyPackDataCvtWindow.
    /// </summary>
    public partial class UIDailyPackCvtFrame : GComponent
    {
        public GTextField lblCoinCnt;
        public GButton btnClose;
        public GButton btnDelete;
        public const string URL = "ui://37b09f24msdpcvt";

        public static UIDailyPackCvtFrame CreateInstance()
        {
            return (UIDailyPackCvtFrame)UIPackage.CreateObject("Lobby", "DailyPackCvtFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lblCoinCnt = (GTextField)GetChild("lblCoinCnt");
            btnClose = (GButton)GetChild("btnClose");
            btnDelete = (GButton)GetChild("btnDelete");
        }
    }
}
