// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): session and level calls, written to the log when logging is on.
using UnityEngine;

namespace Umeng
{
    /// <summary>The analytics session: started with an app key, paused and resumed with the app, closed on quit.</summary>
    public class Analytics
    {
        static bool logEnabled;

        /// <summary>Starts the session.</summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Report("start app key " + appKey + ", channel " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            logEnabled = value;
        }

        public static void onPause()
        {
            Report("pause");
        }

        public static void onResume()
        {
            Report("resume");
        }

        public static void onKillProcess()
        {
            Report("end");
        }

        /// <summary>Nothing is sent from this machine; with logging on each call is written to the log.</summary>
        protected static void Report(string call)
        {
            if (logEnabled) Debug.Log("Umeng: " + call);
        }
    }

    /// <summary>Game analytics: level start and finish events, paired by level name.</summary>
    public class GA : Analytics
    {
        public static void StartLevel(string level)
        {
            Report("start level " + level);
        }

        public static void FinishLevel(string level)
        {
            Report("finish level " + level);
        }
    }
}
