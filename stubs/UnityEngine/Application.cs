// Stand-in for Unity's Application, Screen, Input, SystemInfo, Random and Debug: this machine's values, a portrait phone screen, console logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }
    public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum DeviceType { Desktop }

    public static class Application
    {
        // Urls passed to OpenURL, in order (stand-in record for tests).
        public static readonly List<string> openedUrls = new List<string>();
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string productName => "Jigsaw";
        public static string version => "1.0.0";
        // Offline when set by a test's own call (stand-in switch) or when this machine has no network up.
        public static bool offline;
        public static NetworkReachability internetReachability =>
            !offline && NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static string streamingAssetsPath => Path.Combine(Engine.rootPath, "Assets", "StreamingAssets");

        // env GAME_DATA_DIR, else <root>/.data; created if missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Engine.rootPath, ".data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // From env LANG: zh* is ChineseSimplified, anything else English.
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.ChineseSimplified : SystemLanguage.English;

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Console.WriteLine("[url] " + url);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 640;
        public static int height { get; private set; } = 1136;
        public static float dpi => 326;
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;

        // This machine's id, else its name.
        public static string deviceUniqueIdentifier =>
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public static class Random
    {
        static readonly System.Random _rnd = new System.Random(0);
        // max excluded; min when max <= min.
        public static int Range(int min, int max) => max <= min ? min : _rnd.Next(min, max);
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[warn] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
        public static void LogException(Exception exception) => LogError(exception);
    }
}
