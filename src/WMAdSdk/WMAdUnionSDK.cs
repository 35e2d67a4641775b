using UnityEngine;

namespace WMAdSdk {

    /// <summary>
    /// Full-screen video handle for one slot id. Each guarded block is skipped when running in the
    /// macOS editor.
    /// </summary>
    public class WMAdFullScreenVideo
    {


        public WMAdFullScreenVideo(string slotId)
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
            }
        }


        public void loadAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
            }
        }

        public void showAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
            }
        }

    }

    /// <summary>
    /// Rewarded video handle with the same shape as WMAdFullScreenVideo. The slot id is given at
    /// construction.
    /// </summary>
    public class WMAdRewardVideo
    {

        public WMAdRewardVideo(string slotId)
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
            }
        }

        public void loadAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
            }
        }

        public void showAd()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
            }
        }

    }

    /// <summary>
    /// Static entry point that takes the app id.
    /// </summary>
    public class WMAdManager
    {
        public static void initSDK(string appId)
        {
        }
    }
}
