/*
 * Keeps one ad unit for each AdSceneName named in the remote ad config and moves it through
 * states. A unit in INIT, ERROR or CLOSED goes to LOADING and then LOADED; Show sets SHOWUP, the
 * SDK's show success sets IMPRESSION and a close sets CLOSED, while a failed load or show sets
 * ERROR. Callers use Load, IsAvaiable, Show and ShowNative, and the SDK answers through the static
 * events attached in InitControl, which find the unit by the id before any '|'. Most handlers
 * check the unit's state, so late or repeated events are dropped. Show's callback runs once, from
 * Finish, on a close or a failed show.
 */
using System;
using System.Collections.Generic;
using Ad;
using LitJson;
using UnityEngine;
using WMAdNative;
using WMAdSdk;

/// <summary>
/// One ad unit per AdSceneName, loaded and shown through the WM ad SDK. The SDK answers through
/// WMAdEventTracker's static events, carrying the unit id ("id|reason" for failures).
/// </summary>
public sealed class ADTrader
{
    #region Singleton
    private static readonly ADTrader _inst = new ADTrader();
    private ADTrader() { }
    public static ADTrader inst { get { return _inst; } }
    #endregion

    /// <summary>
    /// Channel name sent with every analytics event.
    /// </summary>
    private static readonly string SOURCE = AD_CHANNEL.WMAD.ToString();

    private class AdUnit
    {
        public AdSceneName scene;
        public AD_TYPE type;
        public string id;
        public AD_UNIT_STATE state = AD_UNIT_STATE.INIT;
        public WMAdRewardVideo video;
        public WMAdFullScreenVideo itst;
        public NativeAd native;
        /// <summary>
        /// realtimeSinceStartup when the last load began; OnDidLoad and OnLoadFail report the time
        /// since then.
        /// </summary>
        public float loadAt;
        /// <summary>
        /// Set by the reward event during this showing; Show resets it and Finish passes it to
        /// onClose. Interstitials get no reward event, so theirs stays false.
        /// </summary>
        public bool rewarded;
        public Action<bool> onClose;
    }

    private readonly Dictionary<AdSceneName, AdUnit> _units = new Dictionary<AdSceneName, AdUnit>();

    /// <summary>
    /// Starts the SDK with the ad config's app id, makes each scene's unit and preloads the videos.
    /// </summary>
    public void Init()
    {
        // The config maps "appId" to the SDK app id and each AdSceneName's name to its unit id.
        JsonData cfg = JsonMapper.ToObject(RmtCfg.inst.AdCfg);
        WMAdManager.initSDK((string)cfg["appId"]);
        foreach (AdSceneName scene in Enum.GetValues(typeof(AdSceneName)))
        {
            // A scene missing from the config gets no unit, so Fetch returns null for it: Load
            // does nothing and Show answers false at once.
            if (!cfg.ContainsKey(scene.ToString()))
            {
                Debug.LogWarning("No ad unit for " + scene);
                continue;
            }
            AdUnit unit = new AdUnit { scene = scene, type = TypeOf(scene), id = (string)cfg[scene.ToString()] };
            // Native units get no SDK object here; their ad is requested in Load.
            if (unit.type == AD_TYPE.VIDEO) unit.video = new WMAdRewardVideo(unit.id);
            else if (unit.type == AD_TYPE.INTERSTITIAL) unit.itst = new WMAdFullScreenVideo(unit.id);
            _units[scene] = unit;
        }
        // The handlers are attached before the first loadAd below. Each call attaches them again;
        // AdLabor.Init runs Init only once.
        InitControl();
        foreach (AdUnit unit in _units.Values)
        {
            // Native ads are requested only on demand.
            if (unit.type != AD_TYPE.NATIVE) Load(unit.scene);
        }
    }

    private void InitControl()
    {
        // Reward videos and full-screen videos share these handlers and are told apart by unit id.
        WMAdEventTracker.onRewardVideoDidLoadEvent += OnDidLoad;
        WMAdEventTracker.onRewardVideoLoadFailEvent += OnLoadFail;
        WMAdEventTracker.onRewardVideoShowSuccessEvent += OnShowSuccess;
        WMAdEventTracker.onRewardVideoShowFailEvent += OnShowFail;
        WMAdEventTracker.onRewardVideoRewardSucceedEvent += OnRewardSucceed;
        WMAdEventTracker.onRewardVideoRewardFailEvent += OnRewardFail;
        WMAdEventTracker.onRewardVideoDidCloseEvent += OnDidClose;
        WMAdEventTracker.onFullScreenVideoDidLoadEvent += OnDidLoad;
        WMAdEventTracker.onFullScreenVideoLoadFailEvent += OnLoadFail;
        WMAdEventTracker.onFullScreenVideoShowSuccessEvent += OnShowSuccess;
        WMAdEventTracker.onFullScreenVideoShowFailEvent += OnShowFail;
        WMAdEventTracker.onFullScreenVideoDidCloseEvent += OnDidClose;
    }

    #region Interface
    public bool IsAvaiable(AdSceneName scene)
    {
        AdUnit unit = Fetch(scene);
        // Only LOADED counts. An interstitial is never available to no-ads buyers, because Fetch
        // hides it.
        return unit != null && unit.state == AD_UNIT_STATE.LOADED;
    }

    /// <summary>
    /// Requests the scene's ad unless one is loading, loaded or (for a video) on screen.
    /// </summary>
    public void Load(AdSceneName scene)
    {
        AdUnit unit = Fetch(scene);
        if (unit == null || unit.state == AD_UNIT_STATE.LOADING || unit.state == AD_UNIT_STATE.LOADED)
            return;
        // A shown native ad lives on in its wrapper, so its scene may load the next one.
        if (unit.type != AD_TYPE.NATIVE && (unit.state == AD_UNIT_STATE.SHOWUP || unit.state == AD_UNIT_STATE.IMPRESSION))
            return;
        // The start time gives the load duration reported by the load handlers.
        unit.loadAt = Time.realtimeSinceStartup;
        SetState(unit, AD_UNIT_STATE.LOADING);
        if (unit.video != null)
            unit.video.loadAd();
        else if (unit.itst != null)
            unit.itst.loadAd();
        else
        {
            // The native request answers at once. A null result is reported as a load failure with
            // the reason "no ad", through the same handlers as the SDK events.
            unit.native = NativeAd.Request(unit.id);
            if (unit.native != null) OnDidLoad(unit.id);
            else OnLoadFail(unit.id + "|no ad");
        }
    }

    /// <summary>
    /// Shows the scene's video; onClose gets whether the reward was earned, false at once when none
    /// is ready.
    /// </summary>
    public void Show(AdSceneName scene, Action<bool> onClose)
    {
        AdUnit unit = Fetch(scene);
        // Native ads are shown only through ShowNative.
        if (unit == null || unit.type == AD_TYPE.NATIVE || unit.state != AD_UNIT_STATE.LOADED)
        {
            if (unit != null) Collect("AD_SHOW_FAIL", unit, "not ready");
            if (onClose != null) onClose(false);
            return;
        }
        // The callback is kept until Finish runs.
        unit.onClose = onClose;
        unit.rewarded = false;
        SetState(unit, AD_UNIT_STATE.SHOWUP);
        // Marks the app as left for an ad before the SDK takes the screen, so AdLabor can
        // recognise the return.
        AdLabor.OnAdShow();
        if (unit.video != null) unit.video.showAd();
        else unit.itst.showAd();
    }

    /// <summary>
    /// Hands the loaded native ad to the caller (null when none is ready).
    /// </summary>
    public void ShowNative(AdSceneName scene, Action<INativeWrapper> onShow)
    {
        AdUnit unit = Fetch(scene);
        if (unit == null || unit.native == null || unit.state != AD_UNIT_STATE.LOADED)
        {
            onShow(null);
            return;
        }
        // The caller owns the wrapper and disposes it, and the unit drops its reference. Because
        // SHOWUP does not block native loads, the scene can load its next ad at once.
        INativeWrapper wrapper = new NativeWrapper(unit.native);
        unit.native = null;
        SetState(unit, AD_UNIT_STATE.SHOWUP);
        // A native ad counts as shown here, with no SDK show event.
        Collect("AD_SHOW", unit);
        onShow(wrapper);
    }
    #endregion

    #region SDK callbacks
    private void OnDidLoad(string param)
    {
        AdUnit unit = Match(param);
        if (unit == null || unit.state != AD_UNIT_STATE.LOADING) return;
        SetState(unit, AD_UNIT_STATE.LOADED);
        // For example, loadAt 10.0 and an answer at 12.5 report 2.5 seconds.
        Collect("AD_LOAD_SUCCESS", unit, "", Time.realtimeSinceStartup - unit.loadAt);
    }

    private void OnLoadFail(string error)
    {
        AdUnit unit = Match(error);
        if (unit == null || unit.state != AD_UNIT_STATE.LOADING) return;
        SetState(unit, AD_UNIT_STATE.ERROR);
        Collect("AD_LOAD_FAIL", unit, Reason(error), Time.realtimeSinceStartup - unit.loadAt);
    }

    private void OnShowSuccess(string param)
    {
        AdUnit unit = Match(param);
        // A show success counts only after Show has set SHOWUP.
        if (unit == null || unit.state != AD_UNIT_STATE.SHOWUP) return;
        SetState(unit, AD_UNIT_STATE.IMPRESSION);
        Collect("AD_SHOW", unit);
    }

    private void OnShowFail(string error)
    {
        AdUnit unit = Match(error);
        if (unit == null || unit.state != AD_UNIT_STATE.SHOWUP) return;
        // A failed show ends the showing like a close. The callback gets false, because Show reset
        // rewarded.
        SetState(unit, AD_UNIT_STATE.ERROR);
        Collect("AD_SHOW_FAIL", unit, Reason(error));
        Finish(unit);
    }

    private void OnRewardSucceed(string param)
    {
        AdUnit unit = Match(param);
        // A reward that arrives before the show success event is ignored.
        if (unit == null || unit.state != AD_UNIT_STATE.IMPRESSION) return;
        unit.rewarded = true;
        Collect("AD_REWARD", unit);
    }

    private void OnRewardFail(string error)
    {
        AdUnit unit = Match(error);
        // The failure is only recorded; the unit's state and reward flag are left unchanged.
        if (unit != null) Collect("AD_REWARD_FAIL", unit, Reason(error));
    }

    private void OnDidClose(string param)
    {
        AdUnit unit = Match(param);
        // A close is accepted whether or not a show success came before it.
        if (unit == null || (unit.state != AD_UNIT_STATE.SHOWUP && unit.state != AD_UNIT_STATE.IMPRESSION)) return;
        SetState(unit, AD_UNIT_STATE.CLOSED);
        Finish(unit);
    }
    #endregion

    /// <summary>
    /// Interstitials are off once ads are bought off; the player asks for the videos, so those stay.
    /// </summary>
    private AdUnit Fetch(AdSceneName scene)
    {
        AdUnit unit;
        if (!_units.TryGetValue(scene, out unit)) return null;
        // Interstitials disappear for no-ads buyers in every public call, but Match still finds
        // them for SDK events.
        return unit.type == AD_TYPE.INTERSTITIAL && IAPManager.inst.isNoAd ? null : unit;
    }

    private AdUnit Match(string param)
    {
        // For example, "123|timeout" and "123" both match the unit whose id is "123".
        string id = param == null ? null : param.Split('|')[0];
        foreach (AdUnit unit in _units.Values)
        {
            if (unit.id == id) return unit;
        }
        return null;
    }

    private static string Reason(string error)
    {
        // Returns the text after the first '|': "123|timeout" gives "timeout", and a bare id gives
        // an empty reason.
        int i = error.IndexOf('|');
        return i < 0 ? string.Empty : error.Substring(i + 1);
    }

    private static AD_TYPE TypeOf(AdSceneName scene)
    {
        // Only the back interstitial and the camouflage native ad differ; every other scene is a
        // rewarded video.
        switch (scene)
        {
            case AdSceneName.SCN_INTERSTITIAL_BACK: return AD_TYPE.INTERSTITIAL;
            case AdSceneName.SCN_NATIVE_CAMOUFLAGE: return AD_TYPE.NATIVE;
            default: return AD_TYPE.VIDEO;
        }
    }

    private static void SetState(AdUnit unit, AD_UNIT_STATE state)
    {
        unit.state = state;
        // State changes of native units send no message.
        if (unit.type != AD_TYPE.NATIVE) Message.Send(MsgType.AD_VIDEO_STATE_CHANGE, unit.scene);
    }

    private static void Finish(AdUnit unit)
    {
        // Clears AdLabor.BackFromAd, balancing the OnAdShow call made in Show.
        AdLabor.OnAdClose();
        Action<bool> onClose = unit.onClose;
        // Cleared before the call, so a later close or failure for the same showing has no
        // callback to run again.
        unit.onClose = null;
        if (onClose != null) onClose(unit.rewarded);
    }

    private static void Collect(string evt, AdUnit unit, string reason = "", double loadSec = -1)
    {
        // loadSec stays -1 for events that measured no load.
        AnalysticsUtil.CollectAD(evt, SOURCE, unit.id, reason, loadSec, scene: unit.scene.ToString());
    }

    /// <summary>
    /// A native ad of the WM SDK: express units are drawn by the SDK, the others in the game's view.
    /// </summary>
    private class NativeWrapper : INativeWrapper
    {
        private readonly NativeAd _ad;

        public NativeWrapper(NativeAd ad) { _ad = ad; }

        /// <summary>
        /// Express ads are drawn by the SDK through Show; the others are bound to a game view.
        /// </summary>
        public bool UseCustomUI() { return !_ad.isExpress; }

        public void Show(int x, int y, int width, int height, NATIVE_STYLE style) { _ad.ShowAt(x, y, width, height, (int)style); }

        public void Bind(GameObject view) { _ad.RegisterView(view); }

        public void Dispose() { _ad.Destroy(); }
    }
}
