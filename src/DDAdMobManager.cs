/*
 * Sets up AdMob in Awake with the Android banner, interstitial and reward-video ids, and
 * subscribes to the banner and rewarded-video events. From Start, a coroutine loads a reward video
 * whenever one does not report ready. Showing a reward video records the show time, replaces the
 * three stored callbacks and locks the screen with the loading panel. The rewarded-video event
 * handler unlocks the screen on close or reward and runs only the finished callback, on reward.
 * Banner display and interstitial precaching do nothing when DDPlayerData.IsRemoveAds is set.
 */
using System;

using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using admob;

// AdMob 광고 매니저
public class DDAdMobManager : DDAdManager
{
    public static DDAdMobManager Instance;

    public string m_androidBannerId;

    public string m_iosBannerId;

    public string m_androidInterstitialAdId;

    public string m_iosInterstitialAdId;

    public string m_androidRewardVideoAdId;

    public string m_iosRewardVideoAdId;

    // 리워드 비디오 광고를 로드하는 간격 시간.
    [SerializeField]
    private float m_videoAdLoadingIntervalTime = 30;


    public bool IsDuringInterstitialAd;

    public bool IsBannerLoaded;

    private string m_bannerIdToUse;

    private string m_interstitialAdIdToUse;

    private string m_rewardVideoAdIdToUse;

    private void Awake()
    {
        Instance = this;
                
        m_bannerIdToUse = m_androidBannerId;

        m_interstitialAdIdToUse = m_androidInterstitialAdId;

        m_rewardVideoAdIdToUse = m_androidRewardVideoAdId;

        // Only the banner and interstitial ids are given at init; the reward-video id is passed on
        // each loadRewardedVideo call instead.
        Admob.Instance().initAdmob(m_bannerIdToUse, m_interstitialAdIdToUse);

        Admob.Instance().bannerEventHandler += OnBannerEvent;

        Admob.Instance().rewardedVideoEventHandler += OnRewardVideoAdEvent;
    }

    private void Start()
    {
        StartCoroutine(CoIntervalVideoAdLoad());
    }

    private IEnumerator CoIntervalVideoAdLoad()
    {
        while (true)
        {
            // With the default of 30, a load check happens every 30 seconds. The first check comes
            // 30 seconds after Start, not at once.
            yield return new WaitForSeconds(m_videoAdLoadingIntervalTime);

            // 비디오 광고가 로드 되어있지 않을 경우에만 로드
            if (IsReadyRewardVideoAd() == false)
            {
                LoadRewardVideoAd();
            }
        }
    }

 #region call

    public void ShowBanner(int adPosition)
    {
        // Players who removed ads get no banner. RemoveBanner has no such check.
        if (DDPlayerData.IsRemoveAds)
        {
            return;
        }

        // The "defaultBanner" name must match the one in RemoveBanner, or that call removes
        // nothing.
        Admob.Instance().showBannerRelative(AdSize.Banner, adPosition, 0, "defaultBanner");
    }

    public void RemoveBanner()
    {
        Admob.Instance().removeBanner("defaultBanner");
	}

    public bool IsInterstitialAdLoaded()
    {
        return Admob.Instance().isInterstitialReady();
    }

    public void PrecacheInterstitialAd()
    {
        if (DDPlayerData.IsRemoveAds)
        {
            return;
        }

        Admob.Instance().loadInterstitial();
    }

    public void ShowInterstitialAd()
    {
        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
        }
    }

    public void OnInterstitialAdClose(object sender, System.EventArgs args)
    {
        print("OnInterstitalAd event received.");

        IsDuringInterstitialAd = false;
    }

    private void OnBannerEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onAdLoaded)
        {
            IsBannerLoaded = true;
        }
    }

    public void LoadRewardVideoAd()
    {
        Admob.Instance().loadRewardedVideo(m_rewardVideoAdIdToUse);
    }

    public bool IsReadyRewardVideoAd()
    {
        // Within the minimum interval this returns false even when a video is loaded, so the
        // loading coroutine may request another load. Example with an interval of 10: a video
        // shown at 100 s gives false at 105 s; at 111 s, 11 > 10, so the plugin is asked.
        if (Time.time - m_lastRewardAdShownTime > m_rewardAdMinIntervalTime)
        {
            return Admob.Instance().isRewardedVideoReady();
        }

        return false;
    }

    public void ShowRewardVideoAd(AdCallback finishedCallback, AdCallback skippedCallback, AdCallback failedCallback)
	{
		if (Admob.Instance().isRewardedVideoReady())
        {
            m_lastRewardAdShownTime = Time.time;

            // Setting each delegate to null before adding makes the passed callback the only one,
            // so callbacks from an earlier show never fire.
            OnRewardVideoAdFinished = null;
            OnRewardVideoAdFinished += finishedCallback;

            OnRewardVideoAdSkipped = null;
            OnRewardVideoAdSkipped += skippedCallback;

            OnRewardVideoAdFailed = null;
            OnRewardVideoAdFailed += failedCallback;

            Admob.Instance().showRewardedVideo();

            // If no video is ready, nothing is shown, no lock is activated and none of the
            // callbacks is called.
            DDLoadingLockPanel.Instance.Activate();
        }
	}

	private void OnRewardVideoAdEvent(string eventName, string msg)
	{
		if (eventName == AdmobEvent.onAdClosed)
		{
            DDLoadingLockPanel.Instance.Deactivate();
		}

        else if (eventName == AdmobEvent.onRewarded)
		{
            DDLoadingLockPanel.Instance.Deactivate();

            // Skipped and failed callbacks are not invoked by this handler.
            if (OnRewardVideoAdFinished != null)
            {
                OnRewardVideoAdFinished();
            }
		}

		// 그 외에는 의도대로라면 리워드를 건네주지 못한 상황!
	}

	#endregion
}
