using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Schedules return-reminder notifications at the hour the player most often opens the app.
/// </summary>
public class DDComeBackManager : MonoBehaviour
{
    #region public properties

    public static DDComeBackManager Instance;

    // 등록된 로컬 푸시 중 마지막 푸시의 ID
    private int m_lastPushId;

    // 로컬 푸시는 총 몇 개 등록할 것인가?
    private int m_notificationCount = 3;

    // 푸시가 시작되는 간격은 어느 정도인가? (일수)
    [SerializeField]
    private int notificationIntervalDay = 2;

    // 아직 게임 플레이 데이터가 충분하지 않으면 몇 시에 푸시를 발송할 것인가?
    [SerializeField]
    private int m_defaultNotificationHour = 19;

    // 몇 시 이전에는 이 게임을 플레이하는 타겟 유저에서 제외할까?
    [SerializeField]
    private int m_minNotificationHour = 12;

    // 몇 시 이후에는 이 게임을 플레이하는 타겟 유저에서 제외할까?
    [SerializeField]
    private int m_maxNotificationHour = 21;

    // 시간별 애플리케이션 실행 횟수 데이터 리스트
    private int[] m_appExecutionCountPerHourList = new int[24];

    #endregion

    private void Awake()
    {
        Instance = this;

        // 마지막 푸시 ID
        m_lastPushId = PlayerPrefs.GetInt("last_push_id", 0);

        // 앱 실행 데이터 리스트 로드
        for (int i = 0; i < 24; i++)
        {
            // Keys use two-digit hours, for example execute_hour_07; RegisterComeBackNotifications
            // reads these counts.
            m_appExecutionCountPerHourList[i] = PlayerPrefs.GetInt("execute_hour_" + i.ToString().PadLeft(2, '0'), 0);
        }
    }

    private IEnumerator Start()
    {
        // Waits one frame before counting this launch.
        yield return null;

        // 앱 실행 횟수를 +1 증가시킴.
        IncreaseExecutionCount();
    }


    public void IncreaseExecutionCount()
    {
        m_appExecutionCountPerHourList[DateTime.Now.Hour]++;

        PlayerPrefs.SetInt("execute_hour_" + DateTime.Now.Hour.ToString().PadLeft(2, '0'), m_appExecutionCountPerHourList[DateTime.Now.Hour]);
    }

    /// <summary>
    /// The ids are taken to be consecutive, ending at the last id, which matches the three ++ ids
    /// given out in Register.
    /// </summary>
    public void CancelPreviousNotifications()
    {
        for (int i = 0; i < m_notificationCount; i++)
        {
            if (m_lastPushId > 0)
            {
                LocalNotification.CancelNotification(m_lastPushId - i);
            }
        }
    }

    public void RegisterComeBackNotifications()
    {
        // 타겟 유저의 가장 활발하게 앱을 실행하는 시각을 찾음.
        int notificationHour = m_defaultNotificationHour;

        // Only hours in the allowed range can win; on a tie the earlier hour is kept. The default
        // hour is the starting point even if it is out of range.
        for (int i = 0; i < 24; i++)
        {
            // 푸시가 발송될 범위 시간대 내에서,
            if (i >= m_minNotificationHour && i <= m_maxNotificationHour)
            {
                // 가장 활발하게 실행된 시각 찾기
                if (m_appExecutionCountPerHourList[i] > m_appExecutionCountPerHourList[notificationHour])
                {
                    notificationHour = i;
                }
            }
        }

        // 만약에 애플리케이션을 실행한 전체 횟수가 너무 적다면,
        if (m_appExecutionCountPerHourList[notificationHour] < 2)
        {
            notificationHour = m_defaultNotificationHour;
        }

        // 로컬 푸시 등록!
		Color fontColor = new Color32(0xB3, 0x58, 0xF4, 0xFF);

        // 첫번째 푸시
        DateTime firstNotificationTime = DateTime.Now.AddDays(notificationIntervalDay);

        // Keeps the date and minute of now plus the interval but replaces the hour. With 2 days
        // and hour 19 at 10:15 on day D, the first is D+2 at 19:15.
        DateTime firstValidNotificationTime = new DateTime(firstNotificationTime.Year,
            firstNotificationTime.Month, firstNotificationTime.Day, notificationHour, firstNotificationTime.Minute, firstNotificationTime.Second);


        // The delay is in seconds from now. Each send uses the next id, so the saved last id is
        // the third one.
        LocalNotification.SendNotification(++m_lastPushId, (long) (firstValidNotificationTime - DateTime.Now).TotalSeconds,
            DDLocalizationManager.GetText("AppName"), DDLocalizationManager.GetText("ComeBackNotification.FirstMsg"), fontColor,
            true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);

        // 두번째 푸시
        DateTime secondValidNotificationTime = firstValidNotificationTime.AddDays(notificationIntervalDay);

        LocalNotification.SendNotification(++m_lastPushId, (long) (secondValidNotificationTime - DateTime.Now).TotalSeconds,
            DDLocalizationManager.GetText("AppName"), DDLocalizationManager.GetText("ComeBackNotification.SecondMsg"), fontColor,
            true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);


        // 세번째 푸시
        DateTime thirdValidNotificationTime = secondValidNotificationTime.AddDays(notificationIntervalDay);

        LocalNotification.SendNotification(++m_lastPushId, (long) (thirdValidNotificationTime - DateTime.Now).TotalSeconds,
            DDLocalizationManager.GetText("AppName"), DDLocalizationManager.GetText("ComeBackNotification.ThirdMsg"), fontColor,
            true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);

        // 마지막 푸시 ID 저장
        PlayerPrefs.SetInt("last_push_id", m_lastPushId);
    }

    #region methods

    /// <summary>
    /// 백그라운드로 갈 때와 종료할 때, 이전 알림을 지우고 새로 등록한다.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            OnApplicationQuit();
        }
    }

    private void OnApplicationQuit()
    {
        CancelPreviousNotifications();
        RegisterComeBackNotifications();
    }

    #endregion
}
