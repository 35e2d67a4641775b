/*
 * Enums naming ad channels, ad formats and the states an ad unit passes through, from INIT to
 * CLOSED.
 */
using UnityEngine;

namespace Ad
{
    /// <summary>
    /// NONE sits last here and in AD_TYPE, not at zero, so a default-initialized field reads GOOGLE
    /// or BANNER rather than NONE.
    /// </summary>
    public enum AD_CHANNEL
    {
        GOOGLE = 0,
        FACEBOOK = 1,
        UNITYADS = 2,
        MINTEGRAL = 3,
        WMAD = 4,
        NONE = 5,
    }

    public enum AD_TYPE
    {
        BANNER = 0,
        INTERSTITIAL = 1,
        VIDEO = 2,
        NATIVE = 3,
        NATIVE_INTERSTITIAL = 4,
        NATIVE_BANNER = 5,
        NONE = 6,
    }

    //广告加载状态 
    internal enum AD_UNIT_STATE
    {
        INIT = 0,       //准备加载
        LOADING = 1,     //正在加载
        LOADED = 2,      //已成功加载
        ERROR = 3,
        SHOWUP = 4,    //已成功展示
        IMPRESSION = 5,
        CLOSED = 6    //已被关闭
    }
}
