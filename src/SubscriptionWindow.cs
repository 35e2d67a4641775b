using FairyGUI;
using ThirdSdk;
using UI.Lobby;
using UnityEngine;

/// <summary>
/// Offers the weekly, monthly and yearly subscriptions at the store's prices, or shows the expiry
/// date of an active one. IAPManager closes it once a subscription is bought.
/// </summary>
public class SubscriptionWindow : WindowExtend {
    private const int OP_OPEN = 1;
    private const int OP_SUBSCRIBE = 2;
    private const int OP_CLOSE = 3;
    private const float PLAN_FADE_IVT = 0.1f;

    private UISubscriptionFrame _frmSub;
    private UISubscprtionBtn[] _arrPlan;
    private SUB_OP_TYPE _opType;

    public SubscriptionWindow(SUB_OP_TYPE type) {
        this.useModal = true;
        this.fitType = FitScreen.FullScreen;
        this.UseStandScaleFadeAnm();
        this._opType = type;
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmSub = this.contentPane as UISubscriptionFrame;
        this._arrPlan = new UISubscprtionBtn[] { this._frmSub.btnWeek, this._frmSub.btnMonth, this._frmSub.btnYear };
        this.InitView();
        this.InitControl();
        AnalysticsUtil.OnSubOp(OP_OPEN, this._opType);
    }

    /// <summary>
    /// Plan i sells UISubscprtionBtn.arrIapId[i]; the weekly plan shows its free trial to a player
    /// who never subscribed.
    /// </summary>
    private void InitView() {
        string[] prices = new string[this._arrPlan.Length];
        for (int i = 0; i < this._arrPlan.Length; i++) {
            this._arrPlan[i].ctrlIap.selectedIndex = i;
            prices[i] = ThirdSDK.inst.GetIapPrice(UISubscprtionBtn.arrIapId[i]);
            this._arrPlan[i].DelayFadeIn(PLAN_FADE_IVT * i);
        }
        this._frmSub.btnWeek.useFree = !StoreModel.inst.hasSubscribe;
        this._frmSub.btnWeek.lblFreeTips.text = string.Format(GameText.TIPS_24, prices[0]);
        // Both texts number the prices from {1}, so a blank goes first.
        string dec = Application.platform == RuntimePlatform.IPhonePlayer ? GameText.TIPS_37 : GameText.TIPS_19;
        this._frmSub.comDec.lblDec.text = string.Format(dec, string.Empty, prices[0], prices[1], prices[2]);

        bool vip = StoreModel.inst.subscribed;
        this._frmSub.ctrlState.selectedIndex = vip ? 1 : 0;
        if (vip) {
            this._frmSub.lblVipTitle.text = GameText.TIPS_20;
            this._frmSub.lblExpire.text = string.Format(GameText.STORE_TEXT_3, StoreModel.inst.subscriptionExpireDate.ToString("yyyy-MM-dd"));
        }
    }

    private void InitControl() {
        foreach (UISubscprtionBtn btn in this._arrPlan) {
            UISubscprtionBtn plan = btn;
            plan.onClick.Add(() => this.OnPlanClick(plan));
        }
        this._frmSub.btnClose.onClick.Add(this.OnCloseClick);
    }

    private void OnPlanClick(UISubscprtionBtn btn) {
        AnalysticsUtil.OnSubOp(OP_SUBSCRIBE, this._opType);
        ThirdSDK.inst.Purchase(UISubscprtionBtn.arrIapId[btn.ctrlIap.selectedIndex]);
    }

    private void OnCloseClick(EventContext context) {
        AnalysticsUtil.OnSubOp(OP_CLOSE, this._opType);
        this.Close();
    }
}
