// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No ads can be shown here: a show
// request is logged and reported as watched to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public enum DebugLevel
        {
            NONE = 0,
            ERROR = 1,
            WARNING = 2,
            INFO = 4,
            DEBUG = 8
        }

        internal static bool initialized;

        public static DebugLevel debugLevel;

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            Debug.Log("Ads: initialised for " + appId);
        }

        /// <summary>
        /// A zone is ready once the service is initialised.
        /// </summary>
        public static bool isReady(string zoneId)
        {
            return initialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Ads: show " + zoneId + (options.pause ? " (game paused)" : ""));
            if (options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
