// Stand-in for the Unity Ads service: supported, initialized on request, and ready once
// initialized. Show prints what it would show; a rewarded video reports its result in the next
// frame, as the service does once the video closes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>The result the next videos report: Finished unless a test sets another.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady(string placementId) => isInitialized;
        public static void Show() => Console.WriteLine("ad: video");

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: " + placementId);
            ShowResult shown = result;
            Engine.Later(() => options.resultCallback(shown));
        }
    }
}
