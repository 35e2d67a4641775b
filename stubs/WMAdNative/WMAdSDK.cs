// Stand-in for the ad network's native SDK: it loads and shows test units on request and calls the WMAdEventTracker object back by GameObject.SendMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WMAdNative
{
    public static class WMAdSDK
    {
        static string _appId;

        /// <summary>Stand-in switch a test may set: every request then answers "no fill".</summary>
        public static bool noFill;

        /// <summary>Slot ids of the ads put on screen, in order (stand-in record).</summary>
        public static readonly List<string> shown = new List<string>();

        static readonly List<Action> _later = new List<Action>();
        static bool _hooked;

        public static void Init(string id)
        {
            _appId = id;
        }

        /// <summary>Why a request can't be served now, or null.</summary>
        internal static string Unserved
        {
            get { return _appId == null ? "sdk not initialised" : noFill ? "no fill" : null; }
        }

        /// <summary>The native side answers from its own thread: the answer arrives on a later frame.</summary>
        internal static void Later(Action answer)
        {
            if (!_hooked)
            {
                _hooked = true;
                Engine.onFrame += Flush;
            }
            _later.Add(answer);
        }

        static void Flush()
        {
            Action[] due = _later.ToArray();
            _later.Clear();
            foreach (Action a in due) a();
        }

        internal static void Callback(string method, string param)
        {
            GameObject tracker = GameObject.Find("WMAdEventTracker");
            if (tracker) tracker.SendMessage(method, param);
            else Debug.LogWarning("[ad] no WMAdEventTracker for " + method);
        }
    }

    /// <summary>
    /// A full-screen video slot (rewarded or not). Callbacks carry the slot id, failures "slotId|reason".
    /// A shown ad takes the app's focus until it closes; a test video always plays to its end.
    /// </summary>
    public class VideoAd
    {
        readonly string _slotId;
        readonly string _prefix;
        readonly bool _rewarded;
        bool _ready;

        public VideoAd(string slotId, bool rewarded)
        {
            _slotId = slotId;
            _rewarded = rewarded;
            _prefix = rewarded ? "onRewardVideo" : "onFullScreenVideo";
        }

        public void Load()
        {
            WMAdSDK.Later(() =>
            {
                string error = WMAdSDK.Unserved;
                _ready = error == null;
                if (_ready) WMAdSDK.Callback(_prefix + "DidLoad", _slotId);
                else WMAdSDK.Callback(_prefix + "LoadFail", _slotId + "|" + error);
            });
        }

        public void Show()
        {
            if (!_ready)
            {
                WMAdSDK.Later(() => WMAdSDK.Callback(_prefix + "ShowFail", _slotId + "|not loaded"));
                return;
            }
            _ready = false;
            WMAdSDK.shown.Add(_slotId);
            Debug.Log("[ad] show " + _slotId);
            WMAdSDK.Later(() =>
            {
                Engine.Broadcast("OnApplicationFocus", false);
                WMAdSDK.Callback(_prefix + "ShowSuccess", _slotId);
                WMAdSDK.Later(() =>
                {
                    if (_rewarded) WMAdSDK.Callback(_prefix + "RewardSucceed", _slotId);
                    WMAdSDK.Callback(_prefix + "DidClose", _slotId);
                    Engine.Broadcast("OnApplicationFocus", true);
                });
            });
        }
    }

    /// <summary>
    /// A native unit: drawn by the SDK in a rectangle (express), or in the game's own view.
    /// </summary>
    public class NativeAd
    {
        readonly string _slotId;

        /// <summary>The slot's render setting on the network.</summary>
        public bool isExpress = true;

        NativeAd(string slotId) { _slotId = slotId; }

        /// <summary>A loaded unit, or null when the request can't be served.</summary>
        public static NativeAd Request(string slotId)
        {
            string error = WMAdSDK.Unserved;
            if (error == null) return new NativeAd(slotId);
            Debug.Log("[ad] native " + slotId + " failed: " + error);
            return null;
        }

        public void ShowAt(int x, int y, int width, int height, int style)
        {
            WMAdSDK.shown.Add(_slotId);
            Debug.Log(string.Format("[ad] native {0} at {1},{2} {3}x{4} style {5}", _slotId, x, y, width, height, style));
        }

        public void RegisterView(GameObject go)
        {
            WMAdSDK.shown.Add(_slotId);
            Debug.Log("[ad] native " + _slotId + " in " + go.name);
        }

        /// <summary>The native side frees the unit; nothing is held here.</summary>
        public void Destroy() { }
    }
}
