/*
 * Shows one of the player's picture walls, chosen by a MINE_THEME_ITEM, in a virtual list. For
 * GOING and FINISHED the ids come synchronously from the model; for NEW and EDITOR they come from
 * package -101 or -102, cached behind a loading window if needed. OnDataReady sets the item count
 * and turns on the item animation flag for two seconds, while each item's content is created
 * lazily with a staggered delay. Clicking an item opens the picture operation window with the
 * whole list, and the back button plays a staggered fly-out before closing.
 */
using System.Collections.Generic;
using FairyGUI;
using UI.Lobby;

public class PictureWallWindow : WindowExtend, IOcclusionFullWin{

	public PictureWallWindow(MINE_THEME_ITEM type){
		useModal = true;
		fitType = FitScreen.FullScreen;
		_myWallType = type;
	}

	public override void Dispose(){
		ReleaseControl();
		base.Dispose();
		_frmPictureWall = null;
		UIStacker.OcclusionFullWinUpdate(false);
	}

	public void OnOcclusUpdate(bool show){
		// Returning on an unchanged state keeps repeated show notifications from re-running the
		// daily-free popup and the state update.
		if(visible == show) return;
		visible = show;
		if(show){
			UIStacker.UpdateUIState(UI_STATE.PICTURE);
			DailyFreeUtil.TryPopDailyFree();
			LobbyUtil.UpdateScreenName(GameSltInfo.CurSltThemeId, GameSltInfo.CurSltPackId, string.Empty);
		}
	}

	protected override void OnInit(){
		UIStacker.OcclusionFullWinUpdate(false);
		base.OnInit();
		_frmPictureWall = contentPane as UIPictureFrame;
		InitView();
		InitControl();
	}

	protected override void OnShown(){
		base.OnShown();
		_frmPictureWall.tlFadeIn.Play();
	}

	private void ShowPictures(){
		// Types without a branch leave _lstPictures null and never reach OnDataReady, so the list
		// stays empty.
		switch(_myWallType)
		{
			case MINE_THEME_ITEM.GOING:
				_lstPictures = GameModel.inst.FetchGoingPictures();
				OnDataReady();
				break;
			case MINE_THEME_ITEM.NEW:
				ShowNewPictures();
				break;
			case MINE_THEME_ITEM.EDITOR:
				ShowEditorPictures();
				break;
			case MINE_THEME_ITEM.FINISHED:
				_lstPictures = GameDataUtil.FetchFinishedPicture();
				OnDataReady();
				break;
			default:
				break;
		}
	}

	private void ShowNewPictures(){
		if(GameModel.inst.HasPackageInfo(-101)){
			OnVirtualNewCached(true);
		}
		else{
			WindowManager.Open(WindowId.FULL_LOADING, 10f);
			AsyncGameDataUtil.AsyncCacheVitrualPackDetail(-101, OnVirtualNewCached);
		}
	}

	private void OnVirtualNewCached(bool cached){
		// The loading window is closed even on the synchronous path where it was never opened; the
		// callback then bails out if the window was disposed, or if the fetch failed.
		WindowManager.Close(WindowId.FULL_LOADING, false);
		if(_frmPictureWall == null) return;
		if(_myWallType == MINE_THEME_ITEM.NEW && cached){
			var pack = GameModel.inst.FetchPackageInfo(-101);
			// Today's pictures are filtered from the package, then the array is sorted before it
			// is shown.
			var lst = GameDataUtil.FetchTodayNewPicture(pack, true);
			int[] arrRst = lst.ToArray();
			GameDataUtil.SortPictures(arrRst);
			_lstPictures = arrRst;
			OnDataReady();		
		}
	}

	private void ShowEditorPictures(){
		if(GameModel.inst.HasPackageInfo(-102)){
			OnVirtualEditorCached(true);
		}
		else{
			WindowManager.Open(WindowId.FULL_LOADING, 10f);
			AsyncGameDataUtil.AsyncCacheVitrualPackDetail(-102, OnVirtualEditorCached);
		}
	}

	private void OnVirtualEditorCached(bool cached){
		WindowManager.Close(WindowId.FULL_LOADING, false);
		if(_frmPictureWall == null) return;
		if(_myWallType == MINE_THEME_ITEM.EDITOR && cached){
			var pack = GameModel.inst.FetchPackageInfo(-102);
			int[] arrRst = pack.arrPictureId;
			GameDataUtil.SortPictures(arrRst);
			_lstPictures = arrRst;
			OnDataReady();
		}
	}

	private void InitView(){
		_frmPictureWall.comPackList.lstPack.SetVirtual();
		_frmPictureWall.comPackList.lstPack.itemRenderer = OnPictureRender;
		InitTitle();
		// The title is set before the data is loaded, because item clicks pass _title on to the
		// next window.
		ShowPictures();
	}

	private void OnDataReady(){
		if(_frmPictureWall == null) return;
		// The animation flag stays on for the initial render only; a one-shot two-second timer
		// clears it, and ReleaseControl removes that timer on Dispose.
		UIAnmCfg.pictureItemAnm = true;
		_frmPictureWall.comPackList.lstPack.numItems = _lstPictures.Count;
		Timers.inst.Add(2, 1, OnDelayStopAnm);
	}

	private void InitControl(){
		_frmPictureWall.comTitleBar.adaptTitle.btnBack.onClick.Add(OnBackClick);
		_frmPictureWall.comPackList.lstPack.onClickItem.Add(OnItemClick);

		_finger = new VListFinger();
		_finger.InitGesture(_frmPictureWall.comPackList.lstPack);
	}

	private void ReleaseControl(){
		Timers.inst.Remove(OnDelayStopAnm);

		_finger.Dispose();
		_finger = null;
	}

	// event handler
	private void OnItemClick(EventContext context){
		SoundCache.Play(SoundCache.click);
		var item = context.data as UIItemWrapper;
		if(item == null) return;
		int pictureIdx = item.index;
		// The wrapper's index, set in OnPictureRender, maps the clicked item back to its id in
		// _lstPictures.
		WindowManager.Open(WindowId.PICTURE_OP, _lstPictures, _lstPictures[pictureIdx], _title);
	}

	private void OnBackClick(){
		// The handler is removed at once so a second tap cannot start the close animation twice.
		_frmPictureWall.comTitleBar.adaptTitle.btnBack.onClick.Remove(OnBackClick);
		OnCloseTrigger();
	}

	private void OnDelayStopAnm(object param){
		UIAnmCfg.pictureItemAnm = false;
	}

	private void OnCloseTrigger(){
		// * 顺序更新，本质上时倒序播放，从top往bot
		GObject[] children = _frmPictureWall.comPackList.lstPack.GetChildren();
		const float DUR_TOTAL = 0.4f;
		const float DUR_WRAP_FAN = 0.4f;
		float durTotal = DUR_WRAP_FAN + DUR_TOTAL;
		UIPictureItemAnm itemAnm;
		int itemCnt = children.Length;
		float delayFly = 0;
		for(int i = children.Length - 1; i >= 0; i --){
			itemAnm = (children[i] as UIItemWrapper).GetItem<UIPictureItemAnm>();
			if(itemAnm != null){
				delayFly = DUR_WRAP_FAN * FairyEaseManager.Evaluate(EaseType.SineIn, itemCnt - i, itemCnt);
				itemAnm.DelayFlyOut(delayFly);
			}
		}
		Timers.inst.Add(durTotal, 1, OnDelayClose);
		_frmPictureWall.tlFadeOut.Play();
	}

	private void OnDelayClose(object param){
		Close();
	}

	// ======== wrapper
	private void OnPictureRender(int index, GObject item){
		UIItemWrapper wrapper = item as UIItemWrapper;
		// 保证wrapper和内部的anm一样大
		wrapper.SetSize(UI.Lobby.UIPictureItemAnm.STAND_SIZE.x, UI.Lobby.UIPictureItemAnm.STAND_SIZE.y);
		wrapper.index = index;
		var anm = wrapper.GetItem<UIPictureItemAnm>();
		float delayT = 0;
		if(anm == null){
			if(index < 9){
				delayT = 1f * FairyEaseManager.Evaluate(EaseType.SineIn, index, 9f);
			}
			else{
				delayT = 0;
			}
			wrapper.DelayWrap(delayT, FetchPictureItem);
		}
		else{
			UpdatePictureItem(index, anm);
		}
	}

	/// <summary>
	/// Called back by DelayWrap; it relies on wrapper.index having been set in OnPictureRender.
	/// </summary>
	private IWrapperItem FetchPictureItem(UIItemWrapper wrapper){
		var item = UIPictureItemAnm.CreateInstance();
		UpdatePictureItem(wrapper.index, item);
		return item;
	}

	private void UpdatePictureItem(int idx, UIPictureItemAnm item){
		// Marks are chosen by the wall type, with separate flags for the NEW and EDITOR walls.
		item.comPicture.comPictureMark.InitUIIgnore(_myWallType == MINE_THEME_ITEM.NEW, _myWallType == MINE_THEME_ITEM.EDITOR);
		item.Init(_lstPictures[idx]);
		item.comProbe.ResetPicture(GameModel.inst.FetchPictureInfo(_lstPictures[idx]), GameSltInfo.CurSltPackId, GameSltInfo.CurSltThemeId, idx, idx);
	}

	private void InitTitle(){
		switch(_myWallType)
		{
			case MINE_THEME_ITEM.GOING:
				_title = GameText.TIPS_25;
				break;
			case MINE_THEME_ITEM.FREE:
				_title = GameText.TIPS_26;
				break;
			case MINE_THEME_ITEM.NEW:
				_title = GameText.TIPS_27;
				break;
			case MINE_THEME_ITEM.EDITOR:
				_title = GameText.TIPS_28;
				break;
			case MINE_THEME_ITEM.FINISHED:
				_title = GameText.TIPS_29;
				break;
			default:
				_title = string.Empty;
				break;
		}

		_frmPictureWall.comTitleBar.adaptTitle.lblSltTitle.text = _title;
	}
	//data
	private UIPictureFrame _frmPictureWall;
	private MINE_THEME_ITEM _myWallType;

	private IList<int> _lstPictures;

	// ========== finger
	private VListFinger _finger;

	private int _cntOneline = 3;
	
	private string _title = string.Empty;
}
