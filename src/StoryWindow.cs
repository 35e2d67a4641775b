using UI.Lobby;

/// <summary>
/// The selected picture with its story text (fetched from the story server); start sends
/// LOBBY_START_JIGSAW_FROM_STORY for the picture window to go on with the join.
/// </summary>
public class StoryWindow : WindowExtend {
    private UIStoryFrame _frmStory;

    public StoryWindow() {
        this.useModal = true;
        this.fitType = FitScreen.FullScreen;
        this.modalAlpha = 0.8f;
    }

    public override void Dispose() {
        this._frmStory = null;
        base.Dispose();
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmStory = this.contentPane as UIStoryFrame;
        PictureInfo info = GameSltInfo.CurSltPictureInfo;
        this._frmStory.comPicture.Init(info);
        this._frmStory.ctrlState.selectedIndex = 0;
        this._frmStory.btnClose.onClick.Add(this.Close);
        this._frmStory.btnStartJigsaw.onClick.Add(this.OnStartClick);
        LoaderCluster.inst.Load(GamePath.STORY_TXT_ROOT_URL + info.id + ".txt", this.OnStoryLoaded);
    }

    /// <summary>
    /// Page 1 of ctrlState shows the text once it is in; a late answer after closing is dropped.
    /// </summary>
    private void OnStoryLoaded(string text, byte[] bytes) {
        if (this._frmStory == null || text == null) return;
        this._frmStory.lblStory.text = text;
        this._frmStory.ctrlState.selectedIndex = 1;
    }

    private void OnStartClick() {
        Message.Send(MsgType.LOBBY_START_JIGSAW_FROM_STORY);
        this.Close();
    }
}
