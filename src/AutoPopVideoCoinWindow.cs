/*
 * Opened with a flag saying whether the shop came from an unlock. OnInit shows the first
 * BUY_COIN_VALUE as the coin count and wires the buttons. Confirm plays the coin video; when the
 * video closes, the window closes and the next video is loaded. Only a rewarded view opens the
 * coin fly-in and records the coin income.
 */
using UI.Lobby;

/// <summary>
/// Offers the rewarded-video coins after the shop closes; a rewarded view flies the coins in, as
/// the unlock variant when the shop was opened from an unlock.
/// </summary>
public class AutoPopVideoCoinWindow : WindowExtend {
    private bool _fromUnlock;

    private UIAutoVideoCoinFrame _frmVideoCoin;

    public AutoPopVideoCoinWindow(bool fromUnlock) : base() {
        this.useModal = true;
        // Clicking the modal backdrop does not close the window.
        this.closeWhenClickModal = false;
        this.fitType = FitScreen.Center;
        this._fromUnlock = fromUnlock;
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmVideoCoin = this.contentPane as UIAutoVideoCoinFrame;
        this._frmVideoCoin.lblCoinCnt.text = GameOutputUtil.BUY_COIN_VALUE[0].ToString();
        this._frmVideoCoin.btnClose.onClick.Add(this.OnCloseClick);
        this._frmVideoCoin.btnConfirm.onClick.Add(this.OnConfirmClick);
    }

    private void OnCloseClick() {
        this.Close();
    }

    private void OnConfirmClick() {
        AnalysticsUtil.OnVideoBtnClick(VIDEO_BTN_CLICK.SHOP_CLOSE);
        ADTrader.inst.Show(AdSceneName.SCN_VIDEO_COIN, this.OnVideoClose);
    }

    private void OnVideoClose(bool canBeReward) {
        this.Close();
        // Loads the next video, whether or not this view was rewarded, so the offer can appear
        // again.
        ADTrader.inst.Load(AdSceneName.SCN_VIDEO_COIN);
        if (!canBeReward) {
            return;
        }
        int cnt = GameOutputUtil.BUY_COIN_VALUE[0];
        if (this._fromUnlock) {
            // The extra true opens the unlock variant of the fly-in.
            WindowManager.Open(WindowId.COIN_FLY_IN, cnt, true);
        }
        else {
            WindowManager.Open(WindowId.COIN_FLY_IN, cnt);
        }
        AnalysticsUtil.CollectCoinIn(cnt, this._fromUnlock ? COIN_IN.UNLOCK_VIDEO : COIN_IN.COIN);
    }
}
