// Stand-in for the AdMob plug-in (namespace admob), an ad service that is not rebuilt. A requested
// video is ready LoadSeconds of game time later; showing it raises "onRewarded" then "onAdClosed" on
// the game's loop. No ad is real.
using UnityEngine;

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdPosition
    {
        public static readonly int BOTTOM_CENTER = 8;
    }

    public class AdmobEvent
    {
        public static readonly string onAdLoaded = "onAdLoaded";
        public static readonly string onAdClosed = "onAdClosed";
        public static readonly string onRewarded = "onRewarded";
    }

    public class Admob
    {
        public delegate void AdmobEventHandler(string eventName, string msg);

        static Admob s_instance = new Admob();

        /// <summary>A new start of the player: the plug-in starts fresh.</summary>
        internal static void Reset() { s_instance = new Admob(); }
        public static float LoadSeconds = 3f;
        bool m_videoRequested, m_interstitialReady;
        float m_videoReadyAt;

        public event AdmobEventHandler bannerEventHandler;
        public event AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance() { return s_instance; }

        public void initAdmob(string bannerID, string fullID) { }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Engine.Defer(() => bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName));
        }

        public void removeBanner(string instanceName) { }

        public bool isInterstitialReady() { return m_interstitialReady; }
        public void loadInterstitial() { }
        public void showInterstitial() { m_interstitialReady = false; }

        public void loadRewardedVideo(string id)
        {
            if (m_videoRequested) return;
            m_videoRequested = true;
            m_videoReadyAt = Time.time + LoadSeconds;
        }

        public bool isRewardedVideoReady() { return m_videoRequested && Time.time >= m_videoReadyAt; }

        public void showRewardedVideo()
        {
            if (!isRewardedVideoReady()) return;
            m_videoRequested = false;
            Engine.Defer(() =>
            {
                rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, "");
                rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
            });
        }
    }
}
