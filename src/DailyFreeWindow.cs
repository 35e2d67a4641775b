/*
 * Centered modal that offers a daily free picture. Confirming adds it to the player's collection
 * and, after a 0.5 s fade, opens the picture operation window on it; closing only fades and
 * closes. Each step reports to analytics with the picture id and its own code: 1 on construction,
 * 2 on get, 3 on close.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using UI.Lobby;
using UnityEngine;

public class DailyFreeWindow : WindowExtend, IWinPriority {
    private UIDailyFreeFrame _frmDailyFree;

    private PictureInfo _info;

    public DailyFreeWindow( PictureInfo info ) {
        this.useModal = true;
        this.fitType = FitScreen.Center;
        this.modalAlpha = 0.65f;
        this._info = info;

        AnalysticsUtil.OnDailyFreePicture(this._info.id, 1);
    }

    public override void Dispose() {
        // Removes the pending close timer so it cannot fire on a disposed window; _info is cleared
        // only after base disposal.
        Timers.inst.Remove(this.OnDelayClose);
        base.Dispose();
        this._info = null;
    }

    protected override void OnInit() {
        UIStacker.OcclusionFullWinUpdate(false);
        base.OnInit();
        this._frmDailyFree = this.contentPane as UIDailyFreeFrame;
        this.InitView();
        this.InitControl();
    }

    protected override void OnShown() {
        base.OnShown();
        this._frmDailyFree.tlFadeIn.Play();
    }

    private void InitView() {
        this._frmDailyFree.comIcon.icon = GameDataUtil.IconPicker(this._info, true);
    }

    private void InitControl() {
        this._frmDailyFree.btnConfirm.onClick.Add(this.OnGetClick);
        this._frmDailyFree.btnClose.onClick.Add(this.OnCloseClick);
    }

    private void OnCloseClick(EventContext context) {
        AnalysticsUtil.OnDailyFreePicture(this._info.id, 3);
        this._frmDailyFree.tlFadeOut.Play();
        // The 0.5 s delay lets the fade-out play before Close.
        Timers.inst.Add(0.5f, 1, this.OnDelayClose);
    }

    private void OnGetClick() {
        GameModel.inst.AddPicture2Mine(this._info, ACHIEVE_TYPE.DAILY, -103);
        AnalysticsUtil.OnDailyFreePicture(this._info.id, 2);
        this._frmDailyFree.tlFadeOut.Play();
        Timers.inst.Add(0.5f, 1, this.OnDelayJoinClose);
    }

    private void OnDelayJoinClose(object param) {
        // Clears the current theme selection before opening the picture window with the
        // in-progress pictures and this picture's id.
        GameSltInfo.CurSltThemeInfo = null;
        WindowManager.Open(WindowId.PICTURE_OP, GameModel.inst.FetchGoingPictures(), this._info.id, GameText.TIPS_25);
        this.Close();
    }

    private void OnDelayClose(object param) {
        this.Close();
    }
}
