/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Coin counter that shows GameModel's coin total in coloured markup. It redraws on
    /// COIN_CHANGE, and a click opens the coin shop.
    /// </summary>
    public class UIMyCoinCom : GComponent
    {
        public Controller ctrlState;
        public GImage imgPlus;
        public GTextField lblCoinCnt;
        public const string URL = "ui://37b09f24sb22weh";

        public static UIMyCoinCom CreateInstance()
        {
            return (UIMyCoinCom)UIPackage.CreateObject("Lobby", "MyCoinCom");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            imgPlus = (GImage)GetChild("imgPlus");
            lblCoinCnt = (GTextField)GetChild("lblCoinCnt");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // UBB must be on so the [color] tags written by OnCoinChange are parsed.
            lblCoinCnt.UBBEnabled = true;
            // Fill the label now, because the listener fires only on later changes.
            OnCoinChange();
            InitControl();
        }

        public override void Dispose()
        {
            ReleaseControl();
            base.Dispose();
        }

        private void InitControl()
        {
            Message.AddListener(MsgType.COIN_CHANGE, OnCoinChange);
            onClick.Add(OnClick);
        }

        private void ReleaseControl()
        {
            onClick.Remove(OnClick);
            Message.RemoveListener(MsgType.COIN_CHANGE, OnCoinChange);
        }

        /// <summary>
        /// The parameter defaults to null, so the method works both as a direct call and as a
        /// message handler. The payload is ignored.
        /// </summary>
        private void OnCoinChange(object obj = null)
        {
            lblCoinCnt.text = string.Format("[color=#fff32f,#ffa11a]{0}[/color]", GameModel.inst.coin.ToString());
        }

        private void OnClick(EventContext context)
        {
            // Clicks act only while the controller is on page 0.
            if (ctrlState.selectedIndex != 0)
                return;
            // Without a network connection the click does nothing.
            if (!NetworkUtil.IsNetworkAvaiable(true))
                return;

            // Send the close-settle message before the buy-coin window opens.
            Message.Send(MsgType.GAME_CLOSE_SETTLE_NATIVE, null);
            WindowManager.Open(WindowId.BUY_COIN, false);
        }
    }
}
