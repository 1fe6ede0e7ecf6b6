// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements), an ad service that is not rebuilt.
// After Initialize, and again after each show, a video loads in LoadSeconds of game time; showing a
// ready video reports Finished on the game's loop. No ad is real.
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
        public static float LoadSeconds = 3f;
        static float s_readyAt;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            s_readyAt = Time.time + LoadSeconds;
        }

        public static bool IsReady() { return isInitialized && Time.time >= s_readyAt; }

        public static void Show(ShowOptions options)
        {
            ShowResult result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
            s_readyAt = Time.time + LoadSeconds;
            Engine.Defer(() => options?.resultCallback?.Invoke(result));
        }
    }
}
