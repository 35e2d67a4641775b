/*
 * Turns game events (ads, purchases, puzzle starts and completions, coins, picture and pack views,
 * subscriptions, UI clicks) into named analytics events and sends them through the third-party SDK
 * instance that Init stores. Each sender checks for the SDK, clears the one shared parameter
 * dictionary, fills it with keys and integer-coded values, then calls SendAnalyticsEvent. Booleans
 * become small integers and enums are cast to int, with the code for each flag chosen per method.
 * Until Init runs, events are dropped; only some methods write a console line first. Exceptions
 * inside the senders are caught and logged with Debug.LogError, so a failing send does not reach
 * the caller.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ThirdSdk;

public class AnalysticsUtil
{
    /// <summary>
    /// When true, PostBuyInfo returns without sending its HTTP request; analytics events are still
    /// sent.
    /// </summary>
    public static bool isTest;
    /// <summary>
    /// User id placed in the purchase log request; while null or empty, PostBuyInfo sends nothing.
    /// </summary>
    public static string uid;

    /// <summary>
    /// Null until Init. Every sender tests it first and returns, so events raised before Init are
    /// lost rather than queued.
    /// </summary>
    private static ThirdSDK _sdk;

	/// <summary>
	/// Stores whatever ThirdSDK.inst holds at call time, so the SDK singleton has to exist before
	/// this runs; if it is null, sending stays off.
	/// </summary>
	public static void Init()
	{
	    _sdk = ThirdSDK.inst;
	}

    /// <summary>
    /// Optional arguments use sentinel values that leave their key out: empty reason, loadSec or
    /// game of -1, fcnt or ftotal of 0, and a null or empty scene or group. Example: CollectAD("e",
    /// "s", "u", loadSec: 2.5) sends only source, unit and load_sec=2.5.
    /// </summary>
    public static void CollectAD( string strEvent, string source, string unit, string reason = "",double loadSec = -1, long game = -1, long fcnt = 0, long ftotal = 0, string scene = "",string group = "" )
    {
        // Logged before the SDK check, so ad activity shows in the console even when no SDK is
        // set.
        CLog.Log(string.Format("CollectAdInfo e : [{0}] source : [{1}] unit : [{2}] r : [{3}] loadSec : [{4}] game : [{5}] fcnt : [{6}] ftotal : [{7}] scene : [{8}] group : [{9}]",strEvent,source,unit,reason,loadSec,game,fcnt,ftotal,scene,group));
	    if (_sdk == null) return;
	    try
	    {
	        // The dictionary is shared by all senders and Add throws on a key that is already
	        // present, so without this Clear a second call would throw, be caught, and lose its
	        // event.
	        _dictParams.Clear();
	        _dictParams.Add("source",source);
	        _dictParams.Add("unit",unit);
            if( reason != string.Empty )  _dictParams.Add("reason",reason);
            if( loadSec != -1 )  _dictParams.Add("load_sec",loadSec);
            // The long game value is sent under the key game_name.
            if( game != -1 )  _dictParams.Add("game_name",game);
            if( fcnt != 0 )  _dictParams.Add("fcnt",fcnt);
            if( ftotal != 0 ) _dictParams.Add("ftotal",ftotal);
            if (!string.IsNullOrEmpty(scene)) _dictParams.Add("scene", scene);
            if (!string.IsNullOrEmpty(group)) _dictParams.Add("group", group);
	        _sdk.SendAnalyticsEvent(strEvent, _dictParams);
	    }
	    catch (Exception ex)
	    {
	        Debug.LogError(ex);
	    }
	}

    /// <summary>
    /// unlock_jigsawtype is 2 for the daily picture and 1 otherwise. Only non-daily purchases add
    /// the selection context and trigger PostBuyInfo.
    /// </summary>
    public static void CollectBuyJigsaw(int packId, int coin, bool isDaily)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("unlock_jigsawid",packId);
            _dictParams.Add("buy_coin", coin);
            _dictParams.Add("unlock_jigsawtype",isDaily ? 2 : 1);
            if (!isDaily)
            {
                // These values are read from GameSltInfo's current selection rather than from the
                // arguments, so the selection must still describe the bought picture when this
                // runs.
                _dictParams.Add("jigsaw_pack", GameSltInfo.CurSltPackId);
                _dictParams.Add("screen_name", GameSltInfo.CurScreenName);
                _dictParams.Add("screen_position", GameSltInfo.CurPictureScreenPos);
                _dictParams.Add("jigsaw_position", GameSltInfo.pictureIdx);
                _dictParams.Add("picture_freeornot", (int)GameDataUtil.FetchStaticSaleType(GameSltInfo.CurSltPictureInfo));
            }

            _sdk.SendAnalyticsEvent("BUY_JIGSAW",_dictParams);
            // Runs after the SDK event, inside the same try, so a failure here is logged and the
            // analytics event has already gone out.
            if(!isDaily) PostBuyInfo(packId);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
        
    }
    /// <summary>
    /// complete_rotate is 1 or 0 and complete_jigsawtype is 2 for daily, 1 otherwise; non-daily
    /// games also carry the current selection context from GameSltInfo.
    /// </summary>
    public static void CollectGameComplete(int pictureId, int piece, bool rotated, float totalSec, int coin, bool isDaily)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("complete_jigsawid", pictureId);
            _dictParams.Add("complete_piece", piece);
            _dictParams.Add("complete_rotate", rotated ? 1 : 0);
            _dictParams.Add("complete_time", totalSec);
            _dictParams.Add("complete_coin", coin);
            _dictParams.Add("complete_jigsawtype", isDaily ? 2 : 1);
            if (!isDaily)
            {
                _dictParams.Add("jigsaw_pack", GameSltInfo.CurSltPackId);
                _dictParams.Add("screen_name", GameSltInfo.CurScreenName);
                _dictParams.Add("screen_position", GameSltInfo.CurPictureScreenPos);
                _dictParams.Add("jigsaw_position", GameSltInfo.pictureIdx);
                _dictParams.Add("picture_freeornot", (int)GameDataUtil.FetchStaticSaleType(GameSltInfo.CurSltPictureInfo));
            }

            _sdk.SendAnalyticsEvent("COMPLETE_JIGSAW", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Sends the event name with a null parameter dictionary.
    /// </summary>
    public static void CollectEvent(string strEvent)
    {
        if (_sdk == null) return;
        try
        {
            _sdk.SendAnalyticsEvent(strEvent, null);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Sends the coins earned from the end-of-game ad under COMPLETE_AD_COIN.
    /// </summary>
    public static void CollectGameEndAd(int coin)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("complete_ad_money", coin);
            _sdk.SendAnalyticsEvent("COMPLETE_AD_COIN", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Same shape as CollectGameEndAd, but with its own event name and key.
    /// </summary>
    public static void CollectCoinAd(int coin)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("coinicon_ad_money", coin);
            _sdk.SendAnalyticsEvent("COINICON_AD_COIN", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// The channel enum is sent as its integer value, so reordering or renumbering COIN_IN changes
    /// the reported numbers.
    /// </summary>
    public static void CollectCoinIn(int cnt, COIN_IN ch)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("output_source",(int)ch);
            _dictParams.Add("output_coins", cnt);
            _sdk.SendAnalyticsEvent("COINS_OUTPUT", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Mirror of CollectCoinIn for spending, with COIN_OUT cast to int as consume_usage.
    /// </summary>
    public static void CollectCoinOut(int cnt, COIN_OUT ch)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("consume_usage", (int)ch);
            _dictParams.Add("consume_coins", cnt);
            _sdk.SendAnalyticsEvent("COINS_CONSUME", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// start_continue is 1 when a saved game is resumed and 0 for a new one. themeId defaults to 0
    /// and is always sent.
    /// </summary>
    public static void CollectStartJigsaw(int pictureId, int piece, bool rotated, bool isContinue, bool isDaily, int packId, int themeId = 0)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("start_jigsawtype", isDaily ? 2 : 1);
            _dictParams.Add("start_jigsawid", pictureId);
            _dictParams.Add("start_packid", packId);
            _dictParams.Add("start_themeid", themeId);
            _dictParams.Add("start_piece", piece);
            _dictParams.Add("start_rotate", rotated ? 1 : 0);
            _dictParams.Add("start_continue", isContinue ? 1 : 0);
            if (!isDaily)
            {
                _dictParams.Add("jigsaw_pack", GameSltInfo.CurSltPackId);
                _dictParams.Add("screen_name", GameSltInfo.CurScreenName);
                _dictParams.Add("screen_position", GameSltInfo.CurPictureScreenPos);
                _dictParams.Add("jigsaw_position", GameSltInfo.pictureIdx);
                _dictParams.Add("picture_freeornot",
                    (int)GameDataUtil.FetchStaticSaleType(GameSltInfo.CurSltPictureInfo));
            }
            _sdk.SendAnalyticsEvent("START_JIGSAW", _dictParams);
            // Logged only after a successful send, so this line does not appear when the SDK is
            // missing or the send throws.
            CLog.Log(string.Format("START_JIGSAW {0} {1} {2}", themeId, packId, pictureId));
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// download_status is 1 on success and 0 on failure; md5, bytes and time are sent as given.
    /// </summary>
    public static void CollectDownloadInfo(int pictureId, string md5, int bytes, float time, bool isOK)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("download_jigsawid", pictureId);
            _dictParams.Add("download_jigsawmd5", md5);
            _dictParams.Add("download_bytes", bytes);
            _dictParams.Add("download_time", time);
            _dictParams.Add("download_status", isOK ? 1 : 0);
            _sdk.SendAnalyticsEvent("DOWNLOAD_JIGSAW", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// picture_freeornot comes from GameSltInfo.CurSltPictureInfo, not from id, so the selection
    /// must be set first. The codes run opposite ways: picture_enoughmoney is 2 when enough and 1
    /// when not, while picture_isunlockwindow is 1 when true and 2 when false.
    /// </summary>
    public static void OnPictureSelect(int id, int theme = 0, int pack = 0, int pos = 0, bool isFree = false,bool isEnough = false, PICTURE_SLT_DES decision = PICTURE_SLT_DES.NONE,bool isunlockwin = false)
    {
        // Written before the SDK check, so selections are visible in the console even with no SDK.
        CLog.Log(string.Format("PICTURE_SELECT 图片 {0} 操作 {1} 主题： {2} 包：{3}", id, decision, theme, pack));
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("picture_id", id);
            // Keys are sent exactly as written, so Picture_theme and picture_theme (used in
            // CollectPictureImpression) are distinct parameters.
            _dictParams.Add("Picture_theme", theme);
            _dictParams.Add("Picture_pack", pack);
            _dictParams.Add("picture_position", pos);
            _dictParams.Add("picture_freeornot", (int)GameDataUtil.FetchStaticSaleType(GameSltInfo.CurSltPictureInfo));
            _dictParams.Add("picture_enoughmoney", isEnough?2:1);
            _dictParams.Add("picture_decision", (int)decision);
            _dictParams.Add("picture_isunlockwindow", isunlockwin ? 1 : 2);
            _dictParams.Add("screen_name", GameSltInfo.CurScreenName);
            _dictParams.Add("screen_position", GameSltInfo.CurPictureScreenPos);
            _sdk.SendAnalyticsEvent("PICTURE_SELECT", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Sends under the event name PUZZLE_LIKE, with the free flag again taken from the current
    /// selection in GameSltInfo.
    /// </summary>
    public static void OnPictureLike(int id, int theme = 0, int pack = 0, int pos = 0, bool isFree = false)
    {
        CLog.Log(string.Format("PICTURE_LIKE 图片 {0} 免费 {1} 主题： {2} 包：{3}", id, isFree, theme, pack));
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("picture_id", id);
            _dictParams.Add("Picture_theme", theme);
            _dictParams.Add("Picture_pack", pack);
            _dictParams.Add("picture_position", pos);
            _dictParams.Add("screen_name", GameSltInfo.CurScreenName);
            _dictParams.Add("screen_position", GameSltInfo.CurPictureScreenPos);
            _dictParams.Add("picture_freeornot", (int)GameDataUtil.FetchStaticSaleType(GameSltInfo.CurSltPictureInfo));
            _sdk.SendAnalyticsEvent("PUZZLE_LIKE", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// spin_type is 1 inside a game and 2 elsewhere; the piece-count enum is sent as int.
    /// </summary>
    public static void CollectSpinTG(bool isInGame, PIECE_CNT cnt)
    {
        CLog.Log(string.Format("LUCKY_SPIN_TRIGGER {0} {1}", isInGame, cnt));
        if( _sdk == null ) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("spin_type", isInGame ? 1 : 2);
            _dictParams.Add("spin_pieces", (int)cnt);
            _sdk.SendAnalyticsEvent("LUCKY_SPIN_TRIGGER",_dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// Same codes as CollectSpinTG, plus the reward value.
    /// </summary>
    public static void CollectSpinUse(bool isInGame, PIECE_CNT cnt,int rwd)
    {
        CLog.Log(string.Format("LUCKY_SPIN_USE {0} {1}",rwd,cnt));
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("spin_type", isInGame ? 1 : 2);
            _dictParams.Add("spin_pieces", (int)cnt);
            _dictParams.Add("spin_reward", rwd);
            _sdk.SendAnalyticsEvent("LUCKY_SPIN_USE", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Sends the same five parameters as CollectPackImpression; only the event name differs.
    /// </summary>
    public static void CollectPackSlt(int pack, int theme, int idxInPack, string sName, int sPos)
    {
        CLog.Log(string.Format("PACKAGE_SELECT {0} {1} {2} {3} {4}",pack,theme,idxInPack,sName,sPos));
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("package_id", pack);
            _dictParams.Add("package_theme", theme);
            _dictParams.Add("package_position", idxInPack);
            _dictParams.Add("screen_name",sName);
            _dictParams.Add("screen_position",sPos);
            _sdk.SendAnalyticsEvent("PACKAGE_SELECT",_dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// Raised when a pack is shown rather than chosen; keys match CollectPackSlt.
    /// </summary>
    public static void CollectPackImpression(int pack, int theme, int idxInPack, string sName, int sPos)
    {
        CLog.Log(string.Format("PACKAGE_IMPRESSION {0} {1} {2} {3} {4}", pack, theme, idxInPack, sName, sPos));
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("package_id", pack);
            _dictParams.Add("package_theme", theme);
            _dictParams.Add("package_position", idxInPack);
            _dictParams.Add("screen_name", sName);
            _dictParams.Add("screen_position", sPos);
            _sdk.SendAnalyticsEvent("PACKAGE_IMPRESSION", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// Uses the passed PictureInfo for picture_freeornot instead of the current selection, so it
    /// works for any picture on screen. purchased is 2 when GameDataUtil reports the picture as
    /// owned, 1 otherwise.
    /// </summary>
    public static void CollectPictureImpression(int picture, int theme, int pack, int idxInPack, string sName, int sPos, PictureInfo info)
    {
        CLog.Log(string.Format("PICTURE_IMPRESSION {0} {1} {2} {3} {4} {5}", picture, theme, pack, idxInPack, sName, sPos));
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("picture_id", picture);
            _dictParams.Add("picture_theme", theme);
            _dictParams.Add("picture_pack", pack);
            _dictParams.Add("picture_position", idxInPack);
            _dictParams.Add("screen_name", sName);
            _dictParams.Add("screen_position", sPos);
            _dictParams.Add("picture_freeornot", (int)GameDataUtil.FetchStaticSaleType(info));
            _dictParams.Add("purchased", GameDataUtil.HasAchievePicture(picture) ? 2 : 1);
            _sdk.SendAnalyticsEvent("PICTURE_IMPRESSION", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// The link is logged before the SDK check and sent whole as source.
    /// </summary>
    public static void CollectFbDeepLink(string url)
    {
        CLog.Log(string.Format("FROM_AD {0} ", url));
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("source", url);
            _sdk.SendAnalyticsEvent("FROM_AD", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Same as CollectFbDeepLink but with its own event name and no log line.
    /// </summary>
    public static void CollectAppsFlyerDeepLink(string url)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("source", url);
            _sdk.SendAnalyticsEvent("APPS_FLYER_TEST", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// The enum's name, not its number, is sent as ui_section. An id of -1, the default, leaves
    /// ui_section_id out.
    /// </summary>
    public static void OnUIClick(UI_CLICK_NAME name, int id = -1)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("ui_section", name.ToString());
            if(id != -1) _dictParams.Add("ui_section_id",id);
            _sdk.SendAnalyticsEvent("UI_CLICKS",_dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// The button type is sent as its enum integer.
    /// </summary>
    public static void OnVideoBtnClick(VIDEO_BTN_CLICK type)
    {
         if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("button_type", (int)type);
            _sdk.SendAnalyticsEvent("VIDEO_BUTTON_CLICK", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// opType is sent unchanged under type, next to the picture id.
    /// </summary>
    public static void OnDailyFreePicture(int pictureId, int opType)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("type", opType);
            _dictParams.Add("pictureId", pictureId);
            _sdk.SendAnalyticsEvent("DAILY_FREE_PICTURE", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Sends the given text as the clog parameter of a CODE_EXCEPTION event.
    /// </summary>
    public static void OnCodeException(string log)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("clog", log);
            _sdk.SendAnalyticsEvent("CODE_EXCEPTION", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// The star count is sent unchanged.
    /// </summary>
    public static void OnRate(int star)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("rate_star", star);
            _sdk.SendAnalyticsEvent("RATE", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }


    /// <summary>
    /// vip_freetrail is 1 for a free trial and 2 otherwise; OnSubRenew and OnSubExpired use the
    /// same code.
    /// </summary>
    public static void OnSubNew(int rank, bool isFree)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("vip_rank", rank);
            _dictParams.Add("vip_freetrail", isFree?1:2);

            _sdk.SendAnalyticsEvent("VIP_SUBSCRIPTION_NEW", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Same parameters as OnSubNew under the renewal event name.
    /// </summary>
    public static void OnSubRenew(int rank, bool isFree)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("vip_rank", rank);
            _dictParams.Add("vip_freetrail", isFree ? 1 : 2);
            _sdk.SendAnalyticsEvent("VIP_SUBSCRIPTION_RENEW", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Adds vip_is_cancel, 1 when cancelled and 2 otherwise.
    /// </summary>
    public static void OnSubExpired(int rank, bool isFree,bool isCancel)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("vip_rank", rank);
            _dictParams.Add("vip_freetrail", isFree ? 1 : 2);
            _dictParams.Add("vip_is_cancel", isCancel ? 1 : 2);
            _sdk.SendAnalyticsEvent("VIP_SUBSCRIPTION_EXPIRED", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// The purchase tier enum goes out as iap_rank, with the coin count beside it.
    /// </summary>
    public static void OnIapCoin(IAP_COIN_TYPE type, int coinCnt)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("iap_rank", (int)type);
            _dictParams.Add("iap_coins", coinCnt);
            _sdk.SendAnalyticsEvent("IAP_COINS", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// op is sent unchanged and the type enum as its integer.
    /// </summary>
    public static void OnSubOp(int op, SUB_OP_TYPE type)
    {
        if (_sdk == null) return;
        try
        {
            _dictParams.Clear();
            _dictParams.Add("operation", op);
            _dictParams.Add("type", (int)type);
            _sdk.SendAnalyticsEvent("VIP_SUBSCRIPTION_OPERATION", _dictParams);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Reads the token from ThirdSDK.inst directly, not from _sdk, and starts the request as a
    /// coroutine on Core.inst, so both must exist. It returns early while uid is empty or isTest is
    /// set.
    /// </summary>
    public static void PostBuyInfo(int pictureId)
    {
        if (string.IsNullOrEmpty(uid) || isTest) return;
        string at = ThirdSDK.inst.GetUserToken();
        // uid and token are escaped so characters such as & or = cannot break the query string; a
        // null token becomes empty. The int id needs no escaping.
        string url = String.Format("https://puzzle-log.example/log/buy_picture?uid={0}&pids={1}&access_token={2}", Uri.EscapeDataString(uid), pictureId, Uri.EscapeDataString(at ?? string.Empty));
        Core.inst.StartCoroutine(SendPost(url));
    }
    public static void PostLikeInfo(int pictureId)
    {
        string ua;
    }

    /// <summary>
    /// A WWW built from only a URL issues a GET. Yielding it suspends until the request ends, and
    /// the outcome is only logged, with no retry.
    /// </summary>
    static IEnumerator SendPost(string _url)
    {
        WWW postData = new WWW(_url);
        yield return postData;
        if (postData.error != null)
        {
            CLog.Log("SendPost fail " + postData.error);
        }
        else
        {
            CLog.Log("SendPost ok " + postData.text);
        }
    }

    /// <summary>
    /// One dictionary reused by every sender. Its contents last only until the next call clears it.
    /// </summary>
    private static readonly Dictionary<string, object> _dictParams = new Dictionary<string, object>();
}
