/*
 * Modal that converts stored daily pack data into coins. The "my_daily" preference holds
 * comma-separated ids, and each entry is worth 10 coins, shown as "+N". Delete removes the key
 * and, when N is positive, opens the coin fly-in, logs the coin source and sends an update
 * message. The close button leaves the data untouched.
 */
using DG.Tweening;
using FairyGUI;
using System;
using System.Collections.Generic;
using UI.Lobby;
using UnityEngine;
using System.Linq;

public class DailyPackDataCvtWindow : WindowExtend {

    private UIDailyPackCvtFrame     _frmDataCvt;

    private List<int>               _lstDailyPackages;
    private int _coinCnt = 0;

    public DailyPackDataCvtWindow()  {
        this.useModal = true;
    }

	public override void Dispose () {
		base.Dispose ();
	}

    protected override void OnInit(){
        base.OnInit ();
        this._frmDataCvt = this.contentPane as UIDailyPackCvtFrame;
        this.InitDailyPack();
        this.InitControl();
    }

    private void InitControl() {
        this._frmDataCvt.btnClose.onClick.Add(this.OnCloseClick);
        this._frmDataCvt.btnDelete.onClick.Add(this.OnDeleteClick);
    }

    private void InitDailyPack() {
        string dpInfo = PlayerPrefs.GetString("my_daily", string.Empty);
        if (false == string.IsNullOrEmpty(dpInfo)) {
                // Every comma-separated part must parse as an int, or int.Parse throws; "4,9,15"
                // gives three entries and 30 coins.
                this._lstDailyPackages = dpInfo.Split(',').Select(int.Parse).ToList();
        }
        // A missing or empty key leaves the list null, which gives 0 coins.
        if (null == this._lstDailyPackages) {
            this._coinCnt = 0;
        }
        else {
            this._coinCnt = this._lstDailyPackages.Count * 10;
        }
        this._frmDataCvt.lblCoinCnt.text = "+" + this._coinCnt;
    }

    private void OnDeleteClick(EventContext context) {
        PlayerPrefs.DeleteKey("my_daily");
        // The key is deleted even when there were no coins.
        if (this._coinCnt > 0) {
            WindowManager.Open(WindowId.COIN_FLY_IN, this._coinCnt);
            AnalysticsUtil.CollectCoinIn(this._coinCnt, COIN_IN.OLD_DAILY);
            Message.Send(MsgType.LOBBY_DAILY_CVT_UPDATE);
        }
        this.Close();
    }

    private void OnCloseClick(EventContext context) {
        this.Close();
    }

    public override void Close() {
        base.Close();
    }

}
