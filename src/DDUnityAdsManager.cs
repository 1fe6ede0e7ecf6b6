using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 유니티 광고 매니저
/// </summary>
public class DDUnityAdsManager : DDAdManager
{
    public static DDUnityAdsManager Instance;

    [SerializeField]
    private string m_gameId;

    private new void Awake()
    {
        base.Awake();

        Instance = this;

        Advertisement.Initialize(m_gameId);
    }

    public bool IsReadyRewardVideoAd()
    {
        return Time.time - m_lastRewardAdShownTime > m_rewardAdMinIntervalTime && Advertisement.IsReady();
    }

    public void ShowRewardVideoAd(AdCallback finishedCallback, AdCallback skippedCallback, AdCallback failedCallback)
    {
        if (!Advertisement.IsReady())
        {
            return;
        }

        m_lastRewardAdShownTime = Time.time;

        OnRewardVideoAdFinished = finishedCallback;
        OnRewardVideoAdSkipped = skippedCallback;
        OnRewardVideoAdFailed = failedCallback;

        ShowOptions options = new ShowOptions();
        options.resultCallback = OnRewardVideoAdResult;
        Advertisement.Show(options);
    }

    private void OnRewardVideoAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (OnRewardVideoAdFinished != null) OnRewardVideoAdFinished();
                break;
            case ShowResult.Skipped:
                if (OnRewardVideoAdSkipped != null) OnRewardVideoAdSkipped();
                break;
            default:
                if (OnRewardVideoAdFailed != null) OnRewardVideoAdFailed();
                break;
        }
    }
}
