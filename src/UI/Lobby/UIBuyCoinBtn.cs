/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using Ad;
using FairyGUI;
using FairyGUI.Utils;
using ThirdSdk;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// One shop item: a coin pack bought from the store, or the free coins for a rewarded video.
    /// </summary>
    public class UIBuyCoinBtn : GButton, IWrapperItem
    {
        /// <summary>
        /// Page 0 is the priced store pack and page 1 is the video item; InitBuyItem sets it.
        /// </summary>
        public Controller ctrlType;
        /// <summary>
        /// PlayTopEffect switches this to page 1, and nothing in this class sets it back to 0.
        /// </summary>
        public Controller ctrlTop;
        public GTextField lblCoinCnt;
        public GTextField lblPrice;
        public Transition FadeIn;
        public Transition FadeOut;
        public Transition tlShing;
        public Transition tlTop;
        public const string URL = "ui://37b09f24stbcbtn";

        /// <summary>
        /// Holds the enum's default value until InitBuyItem runs, so a click before that acts on
        /// the default type.
        /// </summary>
        private BuyCoinType _type;

        /// <summary>
        /// Set for the free item of a shop opened from an unlock: its coins then arrive with the unlock fly-in.
        /// </summary>
        public bool CheckUnlockPicture { get; set; }

        public static UIBuyCoinBtn CreateInstance()
        {
            return (UIBuyCoinBtn)UIPackage.CreateObject("Lobby", "BuyCoinBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlType = GetController("ctrlType");
            ctrlTop = GetController("ctrlTop");
            lblCoinCnt = (GTextField)GetChild("lblCoinCnt");
            lblPrice = (GTextField)GetChild("lblPrice");
            FadeIn = GetTransition("FadeIn");
            FadeOut = GetTransition("FadeOut");
            tlShing = GetTransition("tlShing");
            tlTop = GetTransition("tlTop");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // The handler is added once when the button is built from the package and removed in
            // Dispose.
            onClick.Add(OnClick);
        }

        public override void Dispose()
        {
            onClick.Remove(OnClick);
            base.Dispose();
        }

        #region Interface
        /// <summary>
        /// Page 0 of ctrlType is a store pack with its price, page 1 the video item.
        /// </summary>
        public void InitBuyItem(BuyCoinType type)
        {
            _type = type;
            bool free = type == BuyCoinType.FREE;
            ctrlType.selectedIndex = free ? 1 : 0;
            // Slot 0 of BUY_COIN_VALUE is the video reward, the same value OnVideoClose grants, so
            // store type t reads slot t+1. For example, type 2 shows BUY_COIN_VALUE[3], while its
            // price comes from COIN_ID_LIST[2].
            lblCoinCnt.text = GameOutputUtil.BUY_COIN_VALUE[free ? 0 : (int)type + 1].ToString();
            // The free item has no store product, so no price is looked up for it.
            lblPrice.text = free ? string.Empty : ThirdSDK.inst.GetIapPrice(IAPProductId.COIN_ID_LIST[(int)type]);
        }

        public void PlayTopEffect()
        {
            ctrlTop.selectedIndex = 1;
            tlTop.Play();
        }

        public void Shing()
        {
            tlShing.Play();
        }

        public GObject obj
        {
            // Lets UIItemWrapper add and remove the button itself as its child.
            get { return this; }
        }

        public void OnAdd2Wrapper()
        {
            FadeIn.Play();
        }

        /// <summary>
        /// UIItemWrapper calls this after removing the button from its children. Disposing here
        /// also unhooks OnClick.
        /// </summary>
        public void OnRemovedWrapper()
        {
            Dispose();
        }
        #endregion

        #region Callback
        private void OnClick(EventContext context)
        {
            if (_type != BuyCoinType.FREE)
            {
                // Store packs go straight to the store purchase; the purchase result is not
                // handled here.
                ThirdSDK.inst.Purchase(IAPProductId.COIN_ID_LIST[(int)_type]);
                return;
            }
            AnalysticsUtil.OnVideoBtnClick(VIDEO_BTN_CLICK.COIN);
            // If no video is ready, the button asks for a load and shows a message, so the player
            // has to tap again later.
            if (!ADTrader.inst.IsAvaiable(AdSceneName.SCN_VIDEO_COIN))
            {
                ADTrader.inst.Load(AdSceneName.SCN_VIDEO_COIN);
                WinTool.ShowConfirm(GameText.COMMON_6);
                return;
            }
            ADTrader.inst.Show(AdSceneName.SCN_VIDEO_COIN, OnVideoClose);
        }

        private void OnVideoClose(bool rewarded)
        {
            // The next video is requested whether or not this one paid out.
            ADTrader.inst.Load(AdSceneName.SCN_VIDEO_COIN);
            if (!rewarded)
                return;
            int cnt = GameOutputUtil.BUY_COIN_VALUE[0];
            if (CheckUnlockPicture)
                WindowManager.Open(WindowId.COIN_FLY_IN, cnt, true);
            else
                WindowManager.Open(WindowId.COIN_FLY_IN, cnt);
            AnalysticsUtil.CollectCoinAd(cnt);
        }
        #endregion
    }
}
