/*
 * Guards against auto-clickers by counting taps reported through CheckTap in four windows of 1
 * second, 1 minute, 5 minutes and 10 minutes. A coroutine started in Start checks each counter at
 * the end of its window, opens DDAutoMouseQuestionPanel when the count reaches its limit, then
 * zeroes the counter. While the quiz panel is active, CheckTap zeroes every counter instead of
 * counting. The windows are fixed blocks aligned to the coroutine's start, not sliding windows.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class DDAutoMouseDetector : MonoBehaviour
{
    #region public properties

    public static DDAutoMouseDetector Instance;

    /// <summary>
    /// The 1-minute limit of 4800 averages 80 taps per second, slightly below this per-second
    /// limit.
    /// </summary>
    [SerializeField]
    private int m_limitTapCountPerSec = 85;

    private int m_tappedCountForSec;

    [SerializeField]
    private int m_limitTapCountPerMin = 4800;

    private int m_tappedCountForMin;

    [SerializeField]
    private int m_limitTapCountPer5Min = 21000;

    private int m_tappedCountFor5Min;

    [SerializeField]
    private int m_limitTapCountPer10Min = 36000;

    private int m_tappedCountFor10Min;

    #endregion

    #region methods

    private void Awake()
    {
        Instance = this;
    }


    
    private void Start()
    {
        StartCoroutine(CoOneMinuteChecker());
    }

    public void CheckTap()
    {
        // 퀴즈 패널이 활성화 상태일 경우
        if (DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled)
        {
            // 1초 단위 체크
            m_tappedCountForSec = 0;

            // 1분 단위 체크
            m_tappedCountForMin = 0;

            // 5분 단위 체크
            m_tappedCountFor5Min = 0;

            // 10분 단위 체크
            m_tappedCountFor10Min = 0;
        }
        else
        {
            // 1초 단위 체크
            m_tappedCountForSec++;

            // 1분 단위 체크
            m_tappedCountForMin++;

            // 5분 단위 체크
            m_tappedCountFor5Min++;

            // 10분 단위 체크
            m_tappedCountFor10Min++;
        }


    }

    /// <summary>
    /// The nested loops build the windows out of seconds: 60 one-second steps make a minute, 5
    /// minutes make the 5-minute window, and 2 of those make the 10-minute window.
    /// </summary>
    private IEnumerator CoOneMinuteChecker()
    {
        // 무한 반복!
        while (true)
        {
            // 10분 체크
            for (int idxFor10Min = 0; idxFor10Min < 2; idxFor10Min++)
            {
                // 5분 체크
                for (int idxFor5Min = 0; idxFor5Min < 5; idxFor5Min++)
                {
                    // 1분 체크
                    for (int idxForMin = 0; idxForMin < 60; idxForMin++)
                    {
                        yield return new WaitForSeconds(1);

                        // 1초 체크
                        if (m_tappedCountForSec >= m_limitTapCountPerSec)
                        {
                            // 퀴즈 패널 Open!
                            DDAutoMouseQuestionPanel.Instance.Activate();
                        }

                        m_tappedCountForSec = 0;
                    }

                    if (m_tappedCountForMin >= m_limitTapCountPerMin)
                    {
                        // 퀴즈 패널 Open!
                        DDAutoMouseQuestionPanel.Instance.Activate();
                    }

                    m_tappedCountForMin = 0;
                }

                if (m_tappedCountFor5Min >= m_limitTapCountPer5Min)
                {
                    // 퀴즈 패널 Open!
                    DDAutoMouseQuestionPanel.Instance.Activate();
                }

                m_tappedCountFor5Min = 0;
            }

            if (m_tappedCountFor10Min >= m_limitTapCountPer10Min)
            {
                // 퀴즈 패널 Open!
                DDAutoMouseQuestionPanel.Instance.Activate();
            }

            m_tappedCountFor10Min = 0;
        }
    }

    #endregion
}
