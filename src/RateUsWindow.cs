using FairyGUI;
using UI.Lobby;
using UnityEngine;

/// <summary>
/// Asks for a rating of one to five stars. Rating records the stars and marks the player as
/// scored, so GameUtil.Try2PopRate asks no more; later only closes.
/// </summary>
public class RateUsWindow : WindowExtend {
    private UIRateUsFrame _frmRate;

    public RateUsWindow() {
        this.useModal = true;
        this.fitType = FitScreen.Center;
        this.modalAlpha = 0.65f;
        this.closeWhenClickModal = false;
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmRate = this.contentPane as UIRateUsFrame;
        GButton[] arrStar = { _frmRate.btnStar1, _frmRate.btnStar2, _frmRate.btnStar3, _frmRate.btnStar4, _frmRate.btnStar5 };
        for (int i = 0; i < arrStar.Length; i++) {
            int star = i + 1;
            arrStar[i].onClick.Add(() => this._frmRate.ctrlStar.selectedIndex = star);
        }
        this._frmRate.btnRate.onClick.Add(this.OnRateClick);
        this._frmRate.btnLater.onClick.Add(this.Close);
    }

    /// <summary>
    /// Nothing happens until a star is chosen.
    /// </summary>
    private void OnRateClick() {
        int star = this._frmRate.ctrlStar.selectedIndex;
        if (star == 0) return;
        PlayerPrefs.SetInt(PrefsDef.IS_SCORED, 1);
        AnalysticsUtil.OnRate(star);
        this.Close();
    }
}
