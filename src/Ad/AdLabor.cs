/// <summary>
/// The ad chores around the game: starts ADTrader, tells whether a return to the app came from an
/// ad, shows the interstitial on return and offers coins for a video when the shop closes.
/// </summary>
public static class AdLabor
{
    public static bool hasInit { get; private set; }

    /// <summary>
    /// A shown ad has not closed yet: the app was left for it and comes back from it.
    /// </summary>
    public static bool BackFromAd { get; private set; }

    private static bool _showSinceBack;
    private static bool _skipNextItst;

    public static void Init()
    {
        if (hasInit) return;
        ADTrader.inst.Init();
        hasInit = true;
    }

    internal static void OnAdShow()
    {
        BackFromAd = true;
        _showSinceBack = true;
    }

    internal static void OnAdClose()
    {
        BackFromAd = false;
    }

    /// <summary>
    /// True once, for the first return to the app after an ad was shown.
    /// </summary>
    public static bool CheckCauseGameBack()
    {
        bool cause = _showSinceBack;
        _showSinceBack = false;
        return cause;
    }

    /// <summary>
    /// An interstitial on return, never for subscribers nor over a shown ad (ADTrader holds none for
    /// no-ads buyers); one not ready is loaded for the next return.
    /// </summary>
    public static void ItstFromBack()
    {
        if (BackFromAd || StoreModel.inst.subscribed) return;
        if (_skipNextItst)
        {
            _skipNextItst = false;
            return;
        }
        if (ADTrader.inst.IsAvaiable(AdSceneName.SCN_INTERSTITIAL_BACK))
            ADTrader.inst.Show(AdSceneName.SCN_INTERSTITIAL_BACK, OnItstClose);
        else
            ADTrader.inst.Load(AdSceneName.SCN_INTERSTITIAL_BACK);
    }

    private static void OnItstClose(bool rewarded)
    {
        ADTrader.inst.Load(AdSceneName.SCN_INTERSTITIAL_BACK);
    }

    /// <summary>
    /// The player has just watched a whole video to continue a game: the next return brings no
    /// interstitial.
    /// </summary>
    public static void OnContinueVideoReward()
    {
        _skipNextItst = true;
    }

    /// <summary>
    /// When the shop closes, coins for a video are offered if one is ready; otherwise one is loaded
    /// for the next time.
    /// </summary>
    public static void TryPopAutoVideoCoinOnShopClose(bool fromUnlock)
    {
        if (!ADTrader.inst.IsAvaiable(AdSceneName.SCN_VIDEO_COIN))
        {
            ADTrader.inst.Load(AdSceneName.SCN_VIDEO_COIN);
            return;
        }
        WindowManager.Open(WindowId.AUTO_POP_VIDEO_COIN, fromUnlock);
    }
}
