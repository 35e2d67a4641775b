/*
 * Shows a list of picture ids, either a package's or a given list with a title, in a paging
 * component, keeps the selected picture in GameSltInfo and routes a picture click to the story
 * view, the join-game view, a free unlock or the unlock view. A package's details may be fetched
 * asynchronously on show before the page is filled, and the last selection per package is
 * remembered. Unlock purchases arrive as messages; they charge coins, register the picture, play
 * an unlock effect and, after a timer, run the click routing again. A static cached id makes the
 * window highlight that picture when it becomes visible again through an occlusion update, then
 * either a rating popup appears or the page scrolls to the next unowned picture.
 */
using System.Collections.Generic;
using FairyGUI;
using UI.Common;
using UI.Lobby;
/// <summary>
/// 图片操作界面，用于图片墙
/// 不涉及切分，因为可以选择切分数量，如果直接从story界面过来才可以直接走完这个流程
/// </summary>
public class PictureSltOpWindow : WindowExtend, IOcclusionFullWin, IGuideTgt{

	/// <summary>
	/// 图片墙中选中图片，并跳转至splict界面，在wall显示时，播放闪光
	/// </summary>
	public static void Cache4PlayNewrecordEffect(int pictureId){
		// Static, so it is shared by all instances; ProcessNewrecordEffect consumes it only when
		// the id is in the shown list, and Dispose resets it to -1.
		_opCachedId = pictureId;
	}

	/// <summary>
	/// Only this constructor sets _curPackInfo, which enables the asynchronous detail fetch and the
	/// per-package last-selection cache.
	/// </summary>
	public PictureSltOpWindow(int packId){
		_curPackInfo = GameModel.inst.FetchPackageInfo(packId);
		Init(_curPackInfo.arrPictureId, -1, _curPackInfo.name);
	}

	public PictureSltOpWindow(IList<int> lstPictures, string title){
		Init(lstPictures, -1, title);
	}

	/// <summary>
	/// defPicture is honoured by FetchSuitDefPictureId only when it is greater than zero; the other
	/// constructors pass -1.
	/// </summary>
	public PictureSltOpWindow(IList<int> lstPictures, int defPicture, string title){
		Init(lstPictures, defPicture, title);
	}

	public override void Dispose(){
		UIUnlockEffectCom.CloseEffect();
		GuideUtil.FinishPictureGuide();
		// Clearing the static id here keeps a pending highlight from carrying over to the next
		// instance.
		_opCachedId = -1;

		UIStacker.OcclusionFullWinUpdate(false);
		Timers.inst.Remove(OnDelayAfterSettle);
		ReleaseControl();
		ReleaseView();
		_frmPictureOp = null;
		_model = null;
		base.Dispose();
	}

	/// <summary>
	/// Shared by all constructors; it only stores data, because the view does not exist until
	/// OnInit.
	/// </summary>
	private void Init(IList<int> lstPictures, int defPicture, string title){
		useModal = true;
		fitType = FitScreen.FullScreen;
		_model = GameModel.inst;

		_lstPictures = lstPictures;
		_defSltPicture = defPicture;
		_strTitle = title;
	}

	// ============== override 
	protected override void OnInit(){
		UIStacker.OcclusionFullWinUpdate(false);
		base.OnInit();
		_frmPictureOp = contentPane as UIPictureOpFrame;
		InitView();
		InitControl();
	}

	protected override void OnShown(){
		base.OnShown();
		// Pictures are filled on show rather than in OnInit, so the page is built only once the
		// window is displayed.
		AsyncShowPictures();
	}

	private void AsyncShowPictures(){
		if(_curPackInfo != null){
			if(GameDataUtil.HasFullPackDetails(_curPackInfo.id)){
				OnPictureDetailFetched();
			}
			else{
				AsyncGameDataUtil.AsyncFetchPictureSet(_curPackInfo.id, OnPackDetailCached);
			}
		}
		else{
			OnPictureDetailFetched();
		}
	}

	/// <summary>
	/// The callback can arrive after Dispose (when _model is null) or for a different package, so
	/// both are ignored, as is a failed fetch, which leaves the page empty. Package info is fetched
	/// again because the cached details supply the full arrPictureId.
	/// </summary>
	private void OnPackDetailCached(int id, bool cached){
		if(cached && _model != null && _curPackInfo != null && _curPackInfo.id == id){
			_curPackInfo = _model.FetchPackageInfo(id);
			_lstPictures = _curPackInfo.arrPictureId;
			OnPictureDetailFetched();
		}
	}

	// ============== public 
	public GObject objGuidePos{
		get {
			// Returns null once the window is disposed, so guide code must handle a missing
			// target.
			return _frmPictureOp == null ? null : _frmPictureOp.gpGuidePos;
		}
	}

	public GUIDE_TYPE guideType{
		get {
			return GUIDE_TYPE.PICTURE_CLICK;
		}
	}

	/// <summary>
	/// The stacker drives visibility; each time the window is shown again it restores the UI state
	/// and screen name and runs any pending highlight.
	/// </summary>
	public void OnOcclusUpdate(bool show){
		visible = show;
		if(show){
			UIStacker.UpdateUIState(UI_STATE.FLIP);
			LobbyUtil.UpdateScreenName(GameSltInfo.CurSltThemeId, GameSltInfo.CurSltPackId, string.Empty);
			ProcessNewrecordEffect();
		}
	}

	// ============ view
	private void InitView(){
		_filterShadow = new FairyGUI.BlurFilter();
		_filterShadow.blurSize = 0.01002f;
		_frmPictureOp.imgLstShadow.filter = _filterShadow;
		_frmPictureOp.comTitleBar.adaptTitle.lblSltTitle.text = _strTitle;
	}

	private void ReleaseView(){
		_filterShadow = null;
	}

	private void InitControl(){
		_frmPictureOp.comTitleBar.adaptTitle.btnBack.onClick.Add(OnCloseClick);

		_frmPictureOp.comPicturePage.OnSltChanged = OnPictureSltChanged;
		_frmPictureOp.comPicturePage.OnShadowTexUpdate = OnShadowTexUpdate;
		_frmPictureOp.comPicturePage.OnPictureClick = OnSltPictureClick;

		Message.AddListener(MsgType.LOBBY_UNLOCK_COIN_FLY_IN, OnUnlockCoinFlyIn);
		Message.AddListener(MsgType.LOBBY_UNLOCK_USE_COIN, OnUnlockWithCoin);
		Message.AddListener(MsgType.LOBBY_START_JIGSAW_FROM_STORY, OnStartJigsawFromStory); //图片打开后，从描述界面点击开始游戏进入
	}

	private void ReleaseControl(){
		Timers.inst.Remove(OnDelayGuide);
		Timers.inst.Remove(OnDelayAutoJoin);
		Message.RemoveListener(MsgType.LOBBY_START_JIGSAW_FROM_STORY, OnStartJigsawFromStory);
		Message.RemoveListener(MsgType.LOBBY_UNLOCK_USE_COIN, OnUnlockWithCoin);
		Message.RemoveListener(MsgType.LOBBY_UNLOCK_COIN_FLY_IN, OnUnlockCoinFlyIn);
	}

	private void OnUnlockCoinFlyIn(object obj){
		// The flown-in coins are already in the balance, so it buys only when the balance covers
		// the price.
		if(GameModel.inst.coin >= GameSltInfo.CurSltPictureInfo.coin){
			OnComfirmBuy(true);
		}
	}

	private void OnUnlockWithCoin(object obj){
		OnComfirmBuy(false);
	}

	/// <summary>
	/// Entering from the story view goes straight to the play routing, skipping the story check in
	/// OnSltPictureClick.
	/// </summary>
	private void OnStartJigsawFromStory(object obj){
		OnSltPictureOp(GameSltInfo.CurSltPictureId);
	}

	//event
	private void OnShadowTexUpdate(){
		_frmPictureOp.imgLstShadow.texture = _frmPictureOp.comPicturePage.texCached;
		var dpl = _frmPictureOp.imgLstShadow.displayObject;
		dpl.perspective = true;
	}

	private void OnPictureSltChanged(int pictureId){
		GameSltInfo.CurSltPictureInfo = GameModel.inst.FetchPictureInfo(pictureId);
		// IndexOf gives -1 if the id is not in the list, and that -1 is passed on to the probe as
		// the index.
		_frmPictureOp.comProbe.ResetPicture(GameSltInfo.CurSltPictureInfo, GameSltInfo.CurSltPackId, GameSltInfo.CurSltThemeId, _lstPictures.IndexOf(pictureId), 0);
		if(_curPackInfo != null){
			PictureWallLastSlt.CacheLastSlt(_curPackInfo.id, pictureId);
		}
		UpdateSltInfo();
	}

	private void OnSltPictureClick(int pictureId){
		if(GameSltInfo.CurSltPictureInfo == null) OnPictureSltChanged(pictureId); //动画导致慢于 OnPictureSltChanged
		if(GameSltInfo.CurSltPictureInfo == null) {
			AnalysticsUtil.OnCodeException("null inst while OnSltPictureClick with Id " + pictureId);
			return;
		}

		GuideUtil.FinishPictureGuide();
		// The story opens only when the picture has a description and is either owned or the
		// player is subscribed; every other case goes to the play routing.
		if(GameSltInfo.CurSltPictureInfo.hasDesc && (GameDataUtil.HasAchievePicture(pictureId) || StoreModel.inst.subscribed)){
			WindowManager.Open(WindowId.STORY);
		}
		else{
			OnSltPictureOp(pictureId);
		}
		// * 这里需要记录下，构造专场时，需要在story中保持原位置
		GlobalDef.RectPictureInMiddle = _frmPictureOp.comPicturePage.CalPictureRect(pictureId);
		
	}

	/// <summary>
	/// Branches are checked in priority order: a subscriber always reaches the join-game view, then
	/// directly playable pictures, then a free initial picture, which is registered as owned and
	/// unlocked with the effect, and otherwise the unlock view opens.
	/// </summary>
	private void OnSltPictureOp(int pictureId){
		SoundCache.Play(SoundCache.click);
		if(StoreModel.inst.subscribed){
			WindowManager.Open(WindowId.JOIN_GAME_SLT, true);
		}
		else if(GameDataUtil.CanPlayDirectly(pictureId)){
			WindowManager.Open(WindowId.JOIN_GAME_SLT);
		}
		else if(_model.InFreeInit(pictureId)){
			var info = _model.FetchPictureInfo(pictureId);
			_model.AddPicture2Mine(info, ACHIEVE_TYPE.INIT, -105, false, 0, -1, true, FREE_PICTURE_TYPE.NONE, true);
			PlayUnlockEffectAndAutoJoin(pictureId);
		}
		else{
			WindowManager.Open(WindowId.PICTURE_UNLOCK);
		}
	}

	// ============= show pictures
	private void OnPictureDetailFetched(){
		// With an empty list the page is not filled and no guide is scheduled.
		if(_lstPictures == null || _lstPictures.Count == 0) return;
		int sltId = FetchSuitDefPictureId();
		GameSltInfo.CurSltPictureInfo = _model.FetchPictureInfo(sltId);
		_frmPictureOp.comPicturePage.SetPictures(_lstPictures, sltId);
		InitGuide();
	}

	private void LoadPicture(){
		WindowManager.Open(WindowId.FULL_LOADING, GameSltInfo.CurSltPictureInfo.id);
	}

	private void UpdateSltInfo(){
		// ctrlState index 0 is the empty-list view and index 1 the normal view.
		if(_lstPictures == null || _lstPictures.Count < 1){
			_frmPictureOp.ctrlState.SetSelectedIndex(0);
		}
		else{
			_frmPictureOp.ctrlState.SetSelectedIndex(1);
		}
		if(GameSltInfo.CurSltPictureInfo != null){
			_frmPictureOp.lblPictureName.text = GameSltInfo.CurSltPictureInfo.name;
		}
		else{
			_frmPictureOp.lblPictureName.text = string.Empty;
		}
	}

	// ============= confirm buy
	private void OnCloseClick(EventContext context){
		Close();
	}

	/// <summary>
	/// The cost is zero while a free offer is active; unlike the info window, the unlock here ends
	/// with the effect and the automatic routing.
	/// </summary>
	private void OnComfirmBuy(bool fromAd){
		int cost = GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.NONE ? GameSltInfo.CurSltPictureInfo.coin : 0;
		_model.ConsumeCoin(cost);
		AnalysticsUtil.CollectCoinOut(cost, COIN_OUT.UNLOCK);
		if(GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.NONE){
			DailyResetModel.inst.OnUnlockPicture();
		}
		_model.AddPicture2Mine(GameSltInfo.CurSltPictureInfo, ACHIEVE_TYPE.COIN, GameSltInfo.CurSltPackId, false, GameSltInfo.CurPictureScreenPos, GameSltInfo.pictureIdx, true, GameSltInfo.CurFreeType, false);
		AnalysticsUtil.OnPictureSelect(GameSltInfo.CurSltPictureId, GameSltInfo.CurSltThemeId,
			GameSltInfo.CurSltPackId, GameSltInfo.pictureIdx, GameDataUtil.IsFreePicture(GameSltInfo.CurSltPictureId), true,
			PICTURE_SLT_DES.UNLOCK, true);
		AnalysticsUtil.CollectBuyJigsaw(GameSltInfo.CurSltPictureInfo.id, cost, false);
		if(GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.GUESS){
			_model.GetGuessFreeOnce();
		}
		else if(GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.SUB){
			DailyResetModel.inst.OnVipFreeUseOnce();
		}

		PlayUnlockEffectAndAutoJoin(GameSltInfo.CurSltPictureId);
	}

	// 第一个动画会播放小球爆开&查看图片，导致图片仅被部分遮挡，需要再播放一段时间lit
	private void PlayUnlockEffectAndAutoJoin(int pictureId){
		// Touch is disabled so the effect cannot be interrupted; the one-shot 2.4 second timer
		// re-enables it and reruns the routing for the now-owned picture.
		_frmPictureOp.comPicturePage.PlayUnlock(pictureId);
		_frmPictureOp.comPicturePage.touchable = false;
		Timers.inst.Add(2.4f, 1, OnDelayAutoJoin);
	}

	private void OnDelayAutoJoin(object param){
		UIUnlockEffectCom.CloseEffect();
		_frmPictureOp.comPicturePage.touchable = true;
		OnSltPictureOp(GameSltInfo.CurSltPictureId);
		Timers.inst.Remove(OnDelayAutoJoin);
	}

	/// <summary>
	/// Nothing happens unless the cached id is set and present in this list; an id missing from the
	/// list stays cached until Dispose or a later match.
	/// </summary>
	private void ProcessNewrecordEffect(){
		var selIdx = _lstPictures.IndexOf(_opCachedId);
		if(_opCachedId == -1 || selIdx == -1) return;
		_frmPictureOp.comPicturePage.Scroll2Picture(_opCachedId);
		_frmPictureOp.comPicturePage.PlayLit(_opCachedId);
		_frmPictureOp.comPicturePage.touchable = false;
		// Touch stays disabled for the 5 second highlight, and Dispose removes this timer if the
		// window closes first.
		Timers.inst.Add(5f, 1, OnDelayAfterSettle);
		Message.Send(MsgType.LOBBY_UPDATE_PICTURE_STATE, _opCachedId);// 在最后一个
		_opCachedId = -1;
	}

	private void OnDelayAfterSettle(object param){
		_frmPictureOp.comPicturePage.touchable = true;
		// The auto-scroll is skipped whenever the rating popup is shown.
		var isPoped = GameUtil.Try2PopRate();// 弹出评价后，不再进行跳转
		if(!isPoped){
			AutoSltNext();
		}
	}

	/// <summary>
	/// Searches forward, then backward, for the nearest unowned picture: with the list [10, 11, 12,
	/// 13], current 12, 13 owned and 11 unowned, the forward pass finds nothing and the backward
	/// pass picks 11. If every other picture is owned, or the current one is not in the list,
	/// nothing scrolls.
	/// </summary>
	private void AutoSltNext(){
		int curIdx = _lstPictures.IndexOf(GameSltInfo.CurSltPictureId);
		if(curIdx == -1) return;
		int nextPictureId = -1;
		for(int i = curIdx + 1; i < _lstPictures.Count; i ++){
			if(!GameDataUtil.HasAchievePicture(_lstPictures[i])){
				nextPictureId = _lstPictures[i];
				break;
			}
		}
		if(nextPictureId == -1){
			for(int i = curIdx - 1; i >= 0; i --){
				if(!GameDataUtil.HasAchievePicture(_lstPictures[i])){
					nextPictureId = _lstPictures[i];
					break;
				}
			}
		}
		if(nextPictureId != -1){
			_frmPictureOp.comPicturePage.Scroll2Picture(nextPictureId);
		}
	}

	// guide
	private int FetchSuitDefPictureId(){
		if(_defSltPicture > 0) return _defSltPicture;
		if(_curPackInfo != null){
			if(PictureWallLastSlt.HasLastSlt(_curPackInfo.id)){
				return PictureWallLastSlt.FetchLastSlt(_curPackInfo.id);
			}
			foreach(int itemId in _lstPictures){
				PictureInfo info = _model.FetchPictureInfo(itemId);
				if(info != null && info.icon == _curPackInfo.icon){
					return info.id;
				}
			}
		}
		if(_lstPictures != null && _lstPictures.Count > 0){
			return _lstPictures[0];
		}
		return _defSltPicture;
	}
	
	private void InitGuide(){
		// The pending timer is removed first so repeated calls never stack guides; the one-second
		// delay rechecks NeedGuidePicture when it fires.
		Timers.inst.Remove(OnDelayGuide);
		if(GuideUtil.NeedGuidePicture){
			Timers.inst.Add(1, 1, OnDelayGuide);
		}
	}

	private void OnDelayGuide(object param){
		if(!GuideUtil.NeedGuidePicture) return;
		Message.Send(MsgType.LOBBY_SHOW_GUIDE, this);
	}
	//data
	private static int _opCachedId;
	private GameModel _model;
	private bool _hasAchieve;
	/// <summary>
	/// Replaced by the package's full id list once its details are cached.
	/// </summary>
	private IList<int> _lstPictures;

	private PackageInfo _curPackInfo;
	private int _defSltPicture;
	private string _strTitle;

	private UIPictureOpFrame _frmPictureOp;
	private FairyGUI.BlurFilter _filterShadow;
}
