/*
 * Modal that unlocks a daily pack in exchange for a rewarded video. ctrlState is set to 0 when the
 * video is available. Otherwise it is set to 2, a load starts, ad state changes are listened for,
 * and a 10 s timeout moves it to 1 if it is still at 2. Confirm plays the video, and on its close
 * the pack is added only when the ad reports a reward.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using UI.Lobby;
using UnityEngine;

public class DailyPackUnlockWindow : WindowExtend {
    private int _dailyPackId = 0;

    private UIDailyPackUnlockFrame _frmVideo;

    public DailyPackUnlockWindow(int packId) : base() {
        this.useModal = true;
        this.closeWhenClickModal = false;
        this._dailyPackId = packId;
    }

    public override void Dispose() {
        Timers.inst.Remove(this.OnLoadTimeout);
        // Removed unconditionally, although the listener is only added when the ad was not ready
        // at open.
        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, this.OnVideoStateChange);
        base.Dispose();
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmVideo = this.contentPane as UIDailyPackUnlockFrame;
        AnalysticsUtil.CollectEvent("UNLOCK_DAILY_AD");
        this.InitView();
        this.InitControl();
    }

    private void InitView() {
        if (ADTrader.inst.IsAvaiable(AdSceneName.SCN_VIDEO_UNLOCK)) {
            this._frmVideo.ctrlState.selectedIndex = 0;
        }
        else {
            this._frmVideo.ctrlState.selectedIndex = 2;
            ADTrader.inst.Load(AdSceneName.SCN_VIDEO_UNLOCK);
            Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, this.OnVideoStateChange);
            Timers.inst.Add(10f, 1, this.OnLoadTimeout);
        }
    }

    private void InitControl() {
        this._frmVideo.btnClose.onClick.Add(this.OnCloseClick);
        this._frmVideo.btnConfirm.onClick.Add(this.OnConfirmClick);
    }

    private void OnCloseClick() {
        this.Close();
    }

    private void OnConfirmClick() {
        AnalysticsUtil.OnVideoBtnClick(VIDEO_BTN_CLICK.UNLOCK);
        ADTrader.inst.Show(AdSceneName.SCN_VIDEO_UNLOCK, this.OnVideoClose);
    }

    private void OnVideoClose(bool canBeReward) {
        this.Close();
        // The window closes and another load starts whatever the outcome.
        ADTrader.inst.Load(AdSceneName.SCN_VIDEO_UNLOCK);
        if (canBeReward) {
            GameModel.inst.AddNewPack2Daily(this._dailyPackId);
            AnalysticsUtil.CollectBuyJigsaw(this._dailyPackId, 0, true);
        }
    }

    private void OnVideoStateChange(object obj) {
        if (ADTrader.inst.IsAvaiable(AdSceneName.SCN_VIDEO_UNLOCK)) {
            // Every ad state change is checked again, and the view moves to 0 only once the video
            // is available, including after the timeout has set 1.
            this._frmVideo.ctrlState.SetSelectedIndex(0);
        }
    }

    private void OnLoadTimeout(object param) {
        // Only a view still at 2 moves to 1; one already switched to 0 is left alone.
        if (this._frmVideo.ctrlState.selectedIndex == 2) {
            this._frmVideo.ctrlState.selectedIndex = 1;
        }
    }
}
