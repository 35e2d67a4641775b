/*
 * Thin wrappers over the WMAdNative VideoAd and WMAdSDK. The full-screen and reward classes differ
 * only in the bool they pass to VideoAd, and their constructor, loadAd and showAd all skip work in
 * the macOS editor. The SDK should be initialized through initSDK, then an ad loaded before it is
 * shown.
 */
using UnityEngine;
using WMAdNative;

namespace WMAdSdk {

    public class WMAdFullScreenVideo
    {
        private VideoAd _native;


        public WMAdFullScreenVideo(string slotId)
        {
            // In OSXEditor _native stays null; loadAd and showAd repeat the same platform test, so
            // they never dereference it there.
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                _native = new VideoAd(slotId, false);
            }
        }


        public void loadAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                _native.Load();
            }
        }

        public void showAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                _native.Show();
            }
        }

    }

    public class WMAdRewardVideo
    {
        private VideoAd _native;

        public WMAdRewardVideo(string slotId)
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                // Passing true here instead of false, as WMAdFullScreenVideo does, is the only
                // difference between the two wrapper classes.
                _native = new VideoAd(slotId, true);
            }
        }

        public void loadAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                _native.Load();
            }
        }

        public void showAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                _native.Show();
            }
        }

    }

    public class WMAdManager
    {
        /// <summary>
        /// Passes appId straight to WMAdSDK.Init, without the platform test the video wrappers use.
        /// </summary>
        public static void initSDK(string appId)
        {
            WMAdSDK.Init(appId);
        }
    }
}
