/*
 * Shows one selected picture's details (author info, tags, like button and a piece-count
 * splitter), loads its image asynchronously, and switches between a locked view with a coin price
 * and an unlocked view that can start the puzzle. The picture is read from
 * GameSltInfo.CurSltPictureInfo in OnInit, and whether it is owned comes from the constructor. Two
 * flags, _loaded and _hasAchieve, together gate the piece-count mask in UpdateMask. A purchase
 * sets _hasAchieve, refreshes the state and reapplies the last chosen count.
 */
using FairyGUI;
using UI.Common;
using UI.Lobby;
/// <summary>
/// 图片操作界面
/// 显示时，区分图片是否已经解锁
/// </summary>
public class PictureOpInfoWindow : WindowExtend{
	public PictureOpInfoWindow(bool achieved){
		useModal = true;
		fitType = FitScreen.FullScreen;
		_model = GameModel.inst;

		modalAlpha = 0.8f;
		_hasAchieve = achieved;
	}

	public override void Dispose(){
		GuideUtil.FinishStartGuide();
		Message.RemoveListener(MsgType.GAME_CLOSE_SETTLE_NATIVE, OnCloseNative);
		if(_proxyLike != null) _proxyLike.Clean();
		_proxyLike = null;
		_frmPictureOp = null;
		_model = null;
		base.Dispose();
	}

	protected override void OnInit(){
		base.OnInit();
		_frmPictureOp = contentPane as UIPictureOpInfoFrame;
		_info = GameSltInfo.CurSltPictureInfo;
		InitView();
		InitControl();
	}

	private void InitView(){
		// The splitter calls UpdateMask whenever the piece count changes, so the mask follows both
		// the count and the load and ownership flags.
		_frmPictureOp.comSplit.Init(UpdateMask);
		_frmPictureOp.comSplit.isVip = StoreModel.inst.subscribed;
		_frmPictureOp.comSplit.OnPictureSltChange();
		_frmPictureOp.comAuthInfo.Init(_info);
		_frmPictureOp.comTags.comTg.strTags = _info.tags;
		LoadPicture();
		UpdateState();
	}

	private void InitControl(){
		_frmPictureOp.btnClose.onClick.Add(OnCloseClick);
		_frmPictureOp.comUnlock._calleeCloseHolder = Close;
		_frmPictureOp.comUnlock._calleeConfirmBuy = OnComfirmBuy;
		_frmPictureOp.comSplit.calleeConfirm = OnJoinGameClose;
		_frmPictureOp.comSplit.calleeCachePicture = LoadPicture;
		_proxyLike = new LikePictureProxy();
		_proxyLike.InitLikeBtn(_frmPictureOp.comAuthInfo.btnLike, GameSltInfo.CurSltPictureInfo);
		Message.AddListener(MsgType.GAME_CLOSE_SETTLE_NATIVE, OnCloseNative);
	}

	private void LoadPicture(){
		// Cleared on every load, including reloads requested through calleeCachePicture, so the
		// mask stays hidden until OnPictureLoaded fires for the new image.
		_loaded = false;
		(_frmPictureOp.imgPicture as UIPictureLoadingCom).AsyncShow(_info.file, _info.id, !_hasAchieve, OnPictureLoaded);
	}

	/// <summary>
	/// ctrlState index 1 is the owned view and index 0 is the locked view showing the coin price.
	/// </summary>
	private void UpdateState(){
		if(_hasAchieve){
			_frmPictureOp.comUnlock.RemoveAd();
			_frmPictureOp.ctrlState.SetSelectedIndex(1);
			GuideUtil.TryGuideStart(_frmPictureOp.comSplit.btnJoinPuzzle);
		}
		else{
			_frmPictureOp.ctrlState.SetSelectedIndex(0);
			_frmPictureOp.comUnlock.SetCost(GameSltInfo.CurSltPictureInfo.coin);
		}
	}

	//--event handler
	private void OnCloseClick(EventContext context){
		// The close is forwarded to whichever sub-component matches the current view before the
		// window itself closes.
		if(_hasAchieve){
			_frmPictureOp.comSplit.OnCloseClick();
		}
		else{
			_frmPictureOp.comUnlock.OnCloseClick();
		}
		Close();
	}

	private void OnComfirmBuy(bool fromAd){
		// The coin cost is zero whenever a free offer is active, and analytics records the cost
		// actually spent.
		int cost = GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.NONE ? _info.coin : 0;
		_model.ConsumeCoin(cost);
		AnalysticsUtil.CollectCoinOut(cost, COIN_OUT.UNLOCK);
		// Daily unlock tracking counts only paid unlocks; the free-offer counters are consumed
		// after _hasAchieve is set.
		if(GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.NONE){
			DailyResetModel.inst.OnUnlockPicture();
		}
		_model.AddPicture2Mine(_info, ACHIEVE_TYPE.COIN, GameSltInfo.CurSltPackId, false, GameSltInfo.CurPictureScreenPos, GameSltInfo.pictureIdx, true, GameSltInfo.CurFreeType, false);
		AnalysticsUtil.OnPictureSelect(GameSltInfo.CurSltPictureId, GameSltInfo.CurSltThemeId,
			GameSltInfo.CurSltPackId, GameSltInfo.pictureIdx, GameDataUtil.IsFreePicture(GameSltInfo.CurSltPictureId), true,
			PICTURE_SLT_DES.UNLOCK, true);
		AnalysticsUtil.CollectBuyJigsaw(_info.id, cost, false);

		_hasAchieve = true;
		if(GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.GUESS){
			_model.GetGuessFreeOnce();
		}
		else if(GameSltInfo.CurFreeType == FREE_PICTURE_TYPE.SUB){
			DailyResetModel.inst.OnVipFreeUseOnce();
		}
		UpdateState();
		// Reapplying the stored count makes the mask appear right after purchase if the image has
		// already loaded.
		UpdateMask(_curCnt);
	}

	//--split
	private void UpdateMask(PIECE_CNT cnt){
		_curCnt = cnt;
		if(!_loaded || !_hasAchieve){
			_frmPictureOp.ctrlCnt.SetSelectedIndex(0);
		}
		else{
			_frmPictureOp.ctrlCnt.SetSelectedIndex((int)cnt + 1);
		}
	}

	private void OnPictureLoaded(){
		_loaded = true;
		UpdateMask(_curCnt);
	}

	// ========= splict && ads
	private void OnCloseNative(object obj){
		_frmPictureOp.comUnlock.RemoveAd();
	}

	/// <summary>
	/// Closing to join the game skips the fade-out.
	/// </summary>
	private void OnJoinGameClose(){
		fadeOutType = FadeOutType.None;
		Close();
	}

	//data
	private bool _loaded;
	private UIPictureOpInfoFrame _frmPictureOp;
	private LikePictureProxy _proxyLike;
	private GameModel _model;

	private bool _hasAchieve;
	private PictureInfo _info = null;
	/// <summary>
	/// Last count reported by the splitter; it keeps the enum default until the first callback.
	/// </summary>
	private PIECE_CNT _curCnt;
}
