// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements), an ad service that is not rebuilt.
// A loaded video becomes ready; showing it reports the result on the game's loop. No ad is real:
// a video is loaded only when the host asks for one (Advertisement.Load).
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
        static bool s_loaded;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) { isInitialized = true; }

        /// <summary>The ad network delivering a video (called by the host, as a network would).</summary>
        public static void Load() { s_loaded = true; }

        public static bool IsReady() { return isInitialized && s_loaded; }

        public static void Show(ShowOptions options)
        {
            ShowResult result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
            s_loaded = false;
            Engine.Defer(() => options?.resultCallback?.Invoke(result));
        }
    }
}
