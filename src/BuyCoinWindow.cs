/*
 * Full-screen modal coin shop that fills seven button slots with staggered delays and keeps a
 * sparkle effect cycling over them. OnInit builds two parallel arrays, one of slot wrappers and
 * one of coin types, and ApplyBuyCoinBtn pairs them by index when each slot creates its button.
 * OnShown wires handlers and schedules InitBuyItems, which staggers the slots and starts the
 * repeating sparkle timer. Closing fades every created button and the frame, closes after a fixed
 * delay and passes the unlock flag to the ad helper. Dispose removes every timer and the back
 * handler.
 */
using DG.Tweening;
using FairyGUI;
using System;
using System.Collections.Generic;
using ThirdSdk;
using UI.Lobby;
using UnityEngine;

public class BuyCoinWindow : WindowExtend, IOcclusionFullWin {
    /// <summary>
    /// Seconds between sparkles; InitBuyItems passes it as the interval of a repeating timer.
    /// </summary>
    private const float SHING_IVT = 3f;

    private UIBuyCoinFrame _frmBuyCoin;

    private bool _fromUnlock;
    private UIItemWrapper[] _arrBuyItemWrapper;
    private BuyCoinType[] _arrBuyType;

    /// <summary>
    /// Index of the last slot that sparkled, or -1 before the first one, so OnPlayItemShing can
    /// avoid picking the same slot twice in a row.
    /// </summary>
    private int _lastShingIdx = -1;

    public BuyCoinWindow(bool fromUnlock) {
        this.useModal = true;
        this.fitType = FitScreen.FullScreen;
        this.UseStandScaleFadeAnm();
        this._fromUnlock = fromUnlock;
        this.modalAlpha = 0.8f;
    }

	public override void Dispose () {
        this._arrBuyType = null;
        this._arrBuyItemWrapper = null;
        this.ReleaseControl();
        base.Dispose();
        UIStacker.OcclusionFullWinUpdate(false);
    }

    public void OnOcclusUpdate(bool show) {
        this.visible = show;
    }

    protected override void OnInit () {
        UIStacker.OcclusionFullWinUpdate(false);
		base.OnInit ();
        this._frmBuyCoin = this.contentPane as UIBuyCoinFrame;
        this._frmBuyCoin.btnRecover.visible = false;
        // Slot order must match _arrBuyType below entry for entry, because ApplyBuyCoinBtn looks
        // up the coin type by the slot's array index; the free slot sits at index 4 in both
        // arrays.
        this._arrBuyItemWrapper = new UIItemWrapper[] {
            this._frmBuyCoin.btnCoin1,
            this._frmBuyCoin.btnCoin2,
            this._frmBuyCoin.btnCoin3,
            this._frmBuyCoin.btnCoin4,
            this._frmBuyCoin.btnFreeCoin,
            this._frmBuyCoin.btnCoin5,
            this._frmBuyCoin.btnCoin6,
        };
        this._arrBuyType = new BuyCoinType[] {
            BuyCoinType.COIN_500,
            BuyCoinType.COIN_1000,
            BuyCoinType.COIN_5000,
            BuyCoinType.COIN_10000,
            BuyCoinType.FREE,
            BuyCoinType.COIN_20000,
            BuyCoinType.COIN_100000
        };
    }

    protected override void OnShown () {
        base.OnShown ();
        this.InitControl();
        this._frmBuyCoin.FadeIn.Play();
        Timers.inst.Add(0.3f, 1, this.InitBuyItems);
    }

    private void InitBuyItems(object param) {
        float interval = 0.36f;
        float delay = 0f;
        for (int i = 0; i < this._arrBuyItemWrapper.Length; i++) {
            // Each slot's delay is 0.36 s scaled by a sine-in ease of its index over the slot
            // count, so the stagger follows that curve rather than a fixed step.
            delay = interval * FairyEaseManager.Evaluate(EaseType.SineIn, i, this._arrBuyItemWrapper.Length);
            this._arrBuyItemWrapper[i].DelayWrap(delay, new UIItemWrapper.calleeFetchItemInst(this.ApplyBuyCoinBtn));
        }
        // A repeat count of 0 keeps the sparkle timer running until ReleaseControl removes it.
        Timers.inst.Add(SHING_IVT, 0, this.OnPlayItemShing);
    }

    private void InitControl() {
        this._frmBuyCoin.btnCoin6.onItemAdded = this.OnTopItemAdded;
        this._frmBuyCoin.btnFreeCoin.onItemAdded = this.OnFreeCoinAdded;
        this._frmBuyCoin.btnRecover.onClick.Add(this.OnRecoverClick);
        this._frmBuyCoin.comTitleBar.adaptTitle.btnBack.onClick.Add(this.OnCloseClick);
    }

    private void OnTopItemAdded() {
        this._frmBuyCoin.btnCoin6.GetItem<UIBuyCoinBtn>().PlayTopEffect();
    }

    private void OnFreeCoinAdded() {
        // Tells the free-coin button whether the window was opened with the unlock flag.
        this._frmBuyCoin.btnFreeCoin.GetItem<UIBuyCoinBtn>().CheckUnlockPicture = this._fromUnlock;
    }

    private void ReleaseControl() {
        Timers.inst.Remove(this.OnPlayItemShing);
        Timers.inst.Remove(this.InitBuyItems);
        Timers.inst.Remove(this.OnDelayClose);
        this._frmBuyCoin.comTitleBar.adaptTitle.btnBack.onClick.Remove(this.OnCloseClick);
    }

    private void OnCloseClick(EventContext context = null) {
        // Unhooking first means a second back tap during the fade-out cannot start another close
        // sequence.
        this._frmBuyCoin.comTitleBar.adaptTitle.btnBack.onClick.Remove(this.OnCloseClick);
        this.OnCloseTrigger();
    }

    private void OnRecoverClick(EventContext context) {
        ThirdSDK.inst.Restore();
    }

    private IWrapperItem ApplyBuyCoinBtn(UIItemWrapper wrapper ) {
        UIBuyCoinBtn comBtn = UIBuyCoinBtn.CreateInstance();
        // The wrapper must be one of the seven slots; IndexOf returns -1 otherwise and the type
        // lookup throws.
        int wrapperIdx = Array.IndexOf(_arrBuyItemWrapper, wrapper);
        BuyCoinType bct = this._arrBuyType[wrapperIdx];
        comBtn.InitBuyItem(bct);
        return comBtn;
    }

    private void OnCloseTrigger() {
        float fadeOutTDiff = 0.4f;
        float delay = 0.2f;
        // 0.4 + 0.2 gives 0.6 s between starting the fade-outs and the actual Close.
        float vDelay = fadeOutTDiff + delay;
        UIBuyCoinBtn comBtn;
        for (int i = 0; i < this._arrBuyItemWrapper.Length; i++) {
            comBtn = this._arrBuyItemWrapper[i].GetItem<UIBuyCoinBtn>();
            // A slot whose delayed creation has not run yet has no button and is skipped.
            if (null != comBtn) {
                comBtn.FadeOut.Play();
            }
        }
        Timers.inst.Add(vDelay, 1, this.OnDelayClose);
        this._frmBuyCoin.FadeOut.Play();
    }

    private void OnDelayClose(object param) {
        this.Close();
        AdLabor.TryPopAutoVideoCoinOnShopClose(this._fromUnlock);
    }

    private void OnPlayItemShing(object param) {
        // The integer Random.Range excludes its upper bound, so seven slots give 0 to 6; a repeat
        // of the last index gets one reroll, which can still land on the same slot.
        int vIdx = UnityEngine.Random.Range(0, this._arrBuyItemWrapper.Length);
        if (this._lastShingIdx == vIdx) {
            vIdx = UnityEngine.Random.Range(0, this._arrBuyItemWrapper.Length);
        }
        this._lastShingIdx = vIdx;
        UIBuyCoinBtn btnCoin = this._arrBuyItemWrapper[vIdx].GetItem<UIBuyCoinBtn>();
        if (null != btnCoin) {
            btnCoin.Shing();
        }
    }

}
