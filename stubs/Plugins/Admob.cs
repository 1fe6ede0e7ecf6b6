// Stand-in for the AdMob plug-in (namespace admob), an ad service that is not rebuilt. A requested
// video is not delivered by itself: the host (as the network would) calls DeliverRewardedVideo.
// Showing a ready video raises "onRewarded" then "onAdClosed" on the game's loop.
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

        static readonly Admob s_instance = new Admob();
        bool m_videoRequested, m_videoReady, m_interstitialReady;

        public event AdmobEventHandler bannerEventHandler;
        public event AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance() { return s_instance; }

        public string BannerId { get; private set; }
        public string BannerShown { get; private set; }

        public void initAdmob(string bannerID, string fullID) { BannerId = bannerID; }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            BannerShown = instanceName;
            Engine.Defer(() => bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName));
        }

        public void removeBanner(string instanceName) { BannerShown = null; }

        public bool isInterstitialReady() { return m_interstitialReady; }
        public void loadInterstitial() { }
        public void showInterstitial() { m_interstitialReady = false; }

        public void loadRewardedVideo(string id) { m_videoRequested = true; }

        /// <summary>The network answering a pending request with a video.</summary>
        public void DeliverRewardedVideo() { if (m_videoRequested) m_videoReady = true; }

        public bool isRewardedVideoReady() { return m_videoReady; }

        public void showRewardedVideo()
        {
            if (!m_videoReady) return;
            m_videoReady = m_videoRequested = false;
            Engine.Defer(() =>
            {
                rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, "");
                rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
            });
        }
    }
}
