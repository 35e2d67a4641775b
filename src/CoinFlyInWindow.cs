/*
 * Full-screen modal overlay with a transparent backdrop that plays a coin-flight animation, shows
 * the gained count and credits the coins to the game model. OnInit waits 0.1 s before
 * DelayPlayFly, and the end of the animation closes the window. With the unlock flag the coins are
 * added at once and an unlock message is sent on close; otherwise a 1.75 s timer adds them
 * part-way through the flight.
 */
using DG.Tweening;
using FairyGUI;
using System.Collections.Generic;
using UI.Lobby;
using UnityEngine;

public class CoinFlyInWindow : WindowExtend {
    private int                 _achieveCnt = 0;
    private static GameObject _objFlyInTmp = null;
    private uint _delayId = 0;
    private bool _tipsUnlock = false;

    private UICoinFlyInFrame    _frmFlyIn;

    public CoinFlyInWindow( int cnt ) {
        this.InitWin(cnt, false);
    }

    /// <summary>
    /// The one-argument constructor runs first and initialises with the flag off, then this call
    /// initialises again with the flag on.
    /// </summary>
    public CoinFlyInWindow( int cnt, bool tipsUnlock ) : this(cnt) {
        this.InitWin(cnt, true);
    }

    private void InitWin( int cnt, bool tipsUnlock = false ) {
        this.useModal = true;
        this._achieveCnt = cnt;
        this.closeWhenClickModal = false;
        this.modalAlpha = 0;
        this.fitType = FitScreen.FullScreen;
        this._tipsUnlock = tipsUnlock;
        // Copies the flag into a static field on the frame class, shared by every frame instance.
        UICoinFlyInFrame._tipsUnlock = this._tipsUnlock;
    }

    public override void Dispose() {
        TimeManager.Remove(this.DelayPlayFly,true);
        // Cancels the delayed coin credit if it is still pending.
        TimeManager.Remove(this._delayId);
        base.Dispose();
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmFlyIn = this.contentPane as UICoinFlyInFrame;
        TimeManager.Add(0.1f, this.DelayPlayFly);
    }

    private void DelayPlayFly() {
        this._frmFlyIn.InitAdaptPos();
        if (this._tipsUnlock) {
            this._frmFlyIn.t2.Play(this.OnFlyEnd);
            GameModel.inst.AddCoin(this._achieveCnt);
        }
        else {
            this._frmFlyIn.t2.Play(this.OnFlyEnd);
            this.DelaySetCoin();
        }
        this._frmFlyIn.txtCoinCont.text = "+" + this._achieveCnt.ToString();
        SoundTool.inst.PlaySoundEffect("Sound/coin_move");
    }

    private void DelaySetCoin() {
        this._delayId = TimeManager.Add(1.75f,
            () => {
                GameModel.inst.AddCoin(this._achieveCnt);
            }
        );
    }

    private void OnFlyEnd() {
        this.Close();
        if (this._tipsUnlock) {
            Message.Send(MsgType.LOBBY_UNLOCK_COIN_FLY_IN);
        }
    }
}
