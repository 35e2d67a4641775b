/// <summary>
/// Where an ad is shown; each scene has its own unit id in the ad config (keyed by these names).
/// </summary>
public enum AdSceneName
{
    SCN_VIDEO_UNLOCK,
    SCN_VIDEO_CONTINUE,
    SCN_VIDEO_COIN,
    SCN_INTERSTITIAL_BACK,
    SCN_NATIVE_CAMOUFLAGE,
}
