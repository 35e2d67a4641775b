// Stand-in for the Umeng analytics SDK: records (and prints) each app lifecycle call it receives.
using System;
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> calls = new List<string>();

        public static void onPause() { Record("onPause"); }

        public static void onResume() { Record("onResume"); }

        public static void onKillProcess() { Record("onKillProcess"); }

        static void Record(string call)
        {
            calls.Add(call);
            Console.WriteLine("[umeng] " + call);
        }
    }
}
