using UnityEngine;

// 광고 매니저 공통 기반
public class DDAdManager : MonoBehaviour
{
    /// <summary>
    /// Callbacks are public fields, replaced on each reward video show.
    /// </summary>
    public delegate void AdCallback();

    public AdCallback OnRewardVideoAdFinished;

    public AdCallback OnRewardVideoAdSkipped;

    public AdCallback OnRewardVideoAdFailed;

    // 리워드 광고가 마지막으로 보여진 시점.
    protected float m_lastRewardAdShownTime;

    // 리워드 광고를 다시 보여주기까지의 최소 간격 시간.
    [SerializeField]
    protected float m_rewardAdMinIntervalTime = 10;

    protected void Awake()
    {
    }

    protected void Start()
    {
    }
}
