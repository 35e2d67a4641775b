/*
 * Shows a theme's packs in a virtual list titled with the theme's name. On show it plays the
 * fade-in. When every pack id of the theme already has pack info, it fills the list at once.
 * Otherwise it opens the full loading window and asks AsyncGameDataUtil to cache the theme
 * details, after which OnThemeCached closes the loader, reads the theme again and sets numItems.
 * UIAnmCfg.packItemAnm is switched on before the list fills and off by a one-shot timer two
 * seconds later.
 */
using FairyGUI;
using UI.Lobby;

/// <summary>
/// All packs of a theme as fly-in pack tiles, titled with the theme's name. Packs not yet known
/// are fetched with the theme's details first.
/// </summary>
public class PackWindow : WindowExtend, IOcclusionFullWin {
    private UIPackFrame _frmPack;
    private int _themeId;
    private ThemeInfo _info;

    public PackWindow(int themeId) {
        this.useModal = true;
        this.fitType = FitScreen.FullScreen;
        this._themeId = themeId;
    }

    /// <summary>
    /// Removes the pending stop timer so it cannot fire after disposal. _frmPack is cleared so that
    /// a late OnThemeCached finds null and returns.
    /// </summary>
    public override void Dispose() {
        Timers.inst.Remove(this.OnDelayStopAnm);
        base.Dispose();
        this._frmPack = null;
        UIStacker.OcclusionFullWinUpdate(false);
    }

    public void OnOcclusUpdate(bool show) {
        this.visible = show;
        if (show) {
            UIStacker.UpdateUIState(UI_STATE.PACK);
        }
    }

    protected override void OnInit() {
        base.OnInit();
        this._frmPack = this.contentPane as UIPackFrame;
        this._info = GameModel.inst.FetchThemeInfo(this._themeId);
        this._frmPack.comTitleBar.adaptTitle.lblSltTitle.text = this._info == null ? string.Empty : this._info.name;
        // In a virtual list only the visible cells exist, and OnPackRender is called again as
        // cells are reused, so it must handle a cell that already holds a tile.
        this._frmPack.comPackList.lstPack.SetVirtual();
        this._frmPack.comPackList.lstPack.itemRenderer = this.OnPackRender;
        this._frmPack.comTitleBar.adaptTitle.btnBack.onClick.Add(this.OnBackClick);
        UIStacker.UpdateUIState(UI_STATE.PACK);
    }

    protected override void OnShown() {
        base.OnShown();
        this._frmPack.tlFadeIn.Play();
        if (this.HasAllPacks()) {
            this.OnThemeCached(true);
        }
        else {
            // OnThemeCached closes the loader whether caching succeeds or fails.
            WindowManager.Open(WindowId.FULL_LOADING, 10f);
            AsyncGameDataUtil.AsyncCacheThemeDetails(this._themeId, this.OnThemeCached);
        }
    }

    private bool HasAllPacks() {
        if (this._info == null || this._info.arrPackId == null) return false;
        foreach (int packId in this._info.arrPackId) {
            if (!GameModel.inst.HasPackageInfo(packId)) return false;
        }
        return true;
    }

    private void OnThemeCached(bool cached) {
        WindowManager.Close(WindowId.FULL_LOADING, false);
        // A null frame means the window was disposed while loading. A failed fetch sets no items.
        if (this._frmPack == null || !cached) return;
        // Read again because _info from OnInit may be null or lack packs until the details are
        // cached.
        this._info = GameModel.inst.FetchThemeInfo(this._themeId);
        UIAnmCfg.packItemAnm = true;
        this._frmPack.comPackList.lstPack.numItems = this._info.arrPackId.Length;
        // One call after 2 seconds sets packItemAnm back to false.
        Timers.inst.Add(2, 1, this.OnDelayStopAnm);
    }

    private void OnDelayStopAnm(object param) {
        UIAnmCfg.packItemAnm = false;
    }

    private void OnBackClick() {
        // Unhooked first so that a second tap during the fade-out cannot start another fade.
        this._frmPack.comTitleBar.adaptTitle.btnBack.onClick.Remove(this.OnBackClick);
        this._frmPack.tlFadeOut.Play(this.Close);
    }

    /// <summary>
    /// New cells get their tile after a SineIn stagger over the first nine; reused cells are
    /// pointed at their new pack.
    /// </summary>
    private void OnPackRender(int index, GObject item) {
        UIItemWrapper wrapper = item as UIItemWrapper;
        wrapper.SetSize(UIPackItemAnm.STAND_SIZE.x, UIPackItemAnm.STAND_SIZE.y);
        wrapper.index = index;
        UIPackItemAnm anm = wrapper.GetItem<UIPackItemAnm>();
        if (anm == null) {
            // For example, index 4 waits SineIn evaluated at 4 of 9, while index 9 and later cells
            // get no delay.
            float delay = index < 9 ? FairyEaseManager.Evaluate(EaseType.SineIn, index, 9f) : 0f;
            wrapper.DelayWrap(delay, this.FetchPackItem);
        }
        else {
            anm.Init(this._info.arrPackId[index], this._themeId, index, index);
        }
    }

    /// <summary>
    /// Called by the wrapper once its delay ends. It reads wrapper.index rather than a captured
    /// index, so a cell re-rendered in the meantime builds the pack it now shows.
    /// </summary>
    private IWrapperItem FetchPackItem(UIItemWrapper wrapper) {
        UIPackItemAnm anm = UIPackItemAnm.CreateInstance();
        anm.Init(this._info.arrPackId[wrapper.index], this._themeId, wrapper.index, wrapper.index);
        return anm;
    }
}
