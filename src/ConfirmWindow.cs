using UI.Lobby;

/// <summary>
/// Shows a message with an OK button that closes it (WinTool.ShowConfirm).
/// </summary>
public class ConfirmWindow : WindowExtend {
    private UIConfirmFrame _frmConfirm;
    private string _msg;

    public ConfirmWindow(string msg) {
        this.useModal = true;
        this.fitType = FitScreen.Center;
        this.modalAlpha = 0.65f;
        this._msg = msg;
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmConfirm = this.contentPane as UIConfirmFrame;
        this._frmConfirm.lblMsg.text = this._msg;
        this._frmConfirm.btnConfirm.onClick.Add(this.Close);
    }
}
