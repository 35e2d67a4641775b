/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Coins fly (t2) from the middle of the screen to a coin counter, which follows COIN_CHANGE.
    /// </summary>
    public class UICoinFlyInFrame : GComponent
    {
        public Controller ctrlTips;
        public UIMyCoinCom comMyCoin;
        public GTextField txtCoinCont;
        public Transition t2;
        public const string URL = "ui://37b09f24stcffrm";

        /// <summary>
        /// Set by CoinFlyInWindow before its frame is built: page 1 of ctrlTips tells that the coins are for an unlock.
        /// </summary>
        public static bool _tipsUnlock = false;

        public static UICoinFlyInFrame CreateInstance()
        {
            return (UICoinFlyInFrame)UIPackage.CreateObject("Lobby", "CoinFlyInFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTips = GetController("ctrlTips");
            comMyCoin = (UIMyCoinCom)GetChild("comMyCoin");
            txtCoinCont = (GTextField)GetChild("txtCoinCont");
            t2 = GetTransition("t2");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            ctrlTips.selectedIndex = _tipsUnlock ? 1 : 0;
            // The counter only shows the balance here; it does not open the shop.
            comMyCoin.ctrlState.selectedIndex = 1;
        }

        /// <summary>
        /// The frame is sized to the screen: the counter goes to its top right corner and the
        /// amount to its middle, where the fly starts.
        /// </summary>
        public void InitAdaptPos()
        {
            comMyCoin.SetXY(width - comMyCoin.width, 0);
            txtCoinCont.SetXY((width - txtCoinCont.width) / 2, (height - txtCoinCont.height) / 2);
        }
    }
}
