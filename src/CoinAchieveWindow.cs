/*
 * Modal popup that shows the gained coin count. Either button closes it, and Close runs the
 * optional callback. Dispose reports the coin source to analytics and opens the coin fly-in window
 * with the same count.
 */
using DG.Tweening;
using FairyGUI;
using System;
using UI.Lobby;
using UnityEngine;

public class CoinAchieveWindow : WindowExtend, IWinPriority {
    private UIAchieveCoinFrame  _frmAchieve;
    private int                 _cntAchieve     = 0;
    private System.Action       _closeCallback  = null;
    private COIN_IN _ch;

    public CoinAchieveWindow( int count, COIN_IN ch = COIN_IN.NONE ) {
        this.useModal = true;
        this._cntAchieve = count;
        this._ch = ch;
    }

    /// <summary>
    /// Chains to the two-argument constructor, then also stores the callback that runs after each
    /// Close.
    /// </summary>
    public CoinAchieveWindow( int count, COIN_IN ch, System.Action closeCallback ) : this(count,ch) {
        this.useModal = true;
        this._cntAchieve = count;
        this._ch = ch;
        this._closeCallback = closeCallback;
    }

	public override void Dispose ()	{
		base.Dispose ();
        // Runs after base disposal, so the analytics event and the fly-in happen however the
        // window was closed.
        AnalysticsUtil.CollectCoinIn(this._cntAchieve, this._ch);
        WindowManager.Open( WindowId.COIN_FLY_IN, this._cntAchieve );
    }

    protected override void OnInit()    {
        base.OnInit();
        this._frmAchieve = this.contentPane as UIAchieveCoinFrame;
        this.InitControl();
        this._frmAchieve.lblCoinCnt.text = "+" + this._cntAchieve;
    }

    private void InitControl()  {
        this._frmAchieve.btnClose.onClick.Add(this.Close);   
        this._frmAchieve.btnConfirm.onClick.Add(this.Close);   
        Debug.Log("Achieve On Init");
    }

    public override void Close() {
        Debug.Log("Achieve On Close");
        base.Close();
        // The callback fires after base.Close, once per Close call.
        if (null != this._closeCallback) {
            this._closeCallback();  
        }
    }
}
