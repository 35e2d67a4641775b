using UI.Lobby;

/// <summary>
/// Full-screen loading cover. With a picture id it downloads that picture's illustration and
/// closes (TIPS_31 on failure); with a timeout it waits to be closed by WindowManager.Close and
/// gives up with TIPS_30 when the time runs out.
/// </summary>
public class FullLoadingWindow : WindowExtend {
    private UIFullLoadingFrame _frmLoading;
    private PictureInfo _info;
    private float _timeout;
    private uint _timeoutId;

    public FullLoadingWindow(int pictureId) {
        this.InitWin();
        this._info = GameModel.inst.FetchPictureInfo(pictureId);
    }

    public FullLoadingWindow(float timeoutSec) {
        this.InitWin();
        this._timeout = timeoutSec;
    }

    private void InitWin() {
        this.useModal = true;
        this.modalAlpha = 0f;
        this.closeWhenClickModal = false;
        this.fitType = FitScreen.FullScreen;
    }

    public override void Dispose() {
        TimeManager.Remove(this._timeoutId);
        this._frmLoading = null;
        base.Dispose();
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmLoading = this.contentPane as UIFullLoadingFrame;
    }

    protected override void OnShown() {
        base.OnShown();
        this._frmLoading.tlLoading.Play(-1, 0, null);
        if (this._timeout > 0) {
            this._timeoutId = TimeManager.Add(this._timeout, this.OnTimeout);
        }
        else if (this._info == null) {
            this.OnFail(GameText.TIPS_31);
        }
        else {
            JigsawAssetUtil.DownloadFile(this._info.file, (bool ok) => this.OnDownloaded(ok));
        }
    }

    private void OnDownloaded(bool ok) {
        if (this._frmLoading == null) return;
        if (!ok) {
            this.OnFail(GameText.TIPS_31);
            return;
        }
        GameModel.inst.MarkFileLoaded(this._info.file);
        this.Close();
    }

    private void OnTimeout() {
        this.OnFail(GameText.TIPS_30);
    }

    private void OnFail(string tips) {
        this.Close();
        WinTool.ShowConfirm(tips);
    }
}
