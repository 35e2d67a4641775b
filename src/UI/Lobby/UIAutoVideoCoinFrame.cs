using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Video coin offer from the "Lobby" package: the coin amount, watch and close buttons. Behaviour
    /// is wired by AutoPopVideoCoinWindow.
    /// </summary>
    public partial class UIAutoVideoCoinFrame : GComponent
    {
        public GTextField lblCoinCnt;
        public GButton btnClose;
        public GButton btnConfirm;
        public const string URL = "ui://37b09f24adavcfr";

        public static UIAutoVideoCoinFrame CreateInstance()
        {
            return (UIAutoVideoCoinFrame)UIPackage.CreateObject("Lobby", "AutoVideoCoinFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lblCoinCnt = (GTextField)GetChild("lblCoinCnt");
            btnClose = (GButton)GetChild("btnClose");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
