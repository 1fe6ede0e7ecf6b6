using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 플레이어 관리 (씬이 바뀌어도 유지): 시작할 때 게임 데이터와 저장된 진행을 읽는다.
/// </summary>
public class DDPlayerManager : MonoBehaviour
{
    public static DDPlayerManager Instance;

    /// <summary>
    /// 업그레이드 데이터 리소스 경로
    /// </summary>
    [SerializeField]
    private string m_upgradeDataPath = "Data/upgrade_data";

    /// <summary>
    /// 업그레이드 데이터는 프로세스당 한 번만 읽는다 (LoadData는 목록에 덧붙인다)
    /// </summary>
    private static bool m_isUpgradeDataLoaded;

    private void Awake()
    {
        Instance = this;

        if (DDGameManager.Instance.DeletePreviousPlayerDataForTest)
        {
            DDPlayerData.DeleteAll();
        }

        if (!m_isUpgradeDataLoaded)
        {
            DDUpgradeDataManager.LoadDataFile(m_upgradeDataPath);
            m_isUpgradeDataLoaded = true;
        }

        DDPlayerData.LoadFromPrefs();
        DDPlayerData.CalculateAll();

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// 씬을 불러올 때마다 가격과 수입을 다시 계산 (테스트 데이터 로드 후 포함)
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        DDPlayerData.CalculateAll();
    }

    /// <summary>
    /// 현재 장비 세트
    /// </summary>
    public int CurrentGearSet
    {
        get { return PlayerPrefs.GetInt("CurrentGearSet", 0); }
        set { PlayerPrefs.SetInt("CurrentGearSet", value); }
    }

    public void SetIntroPlayed()
    {
        PlayerPrefs.SetInt("IntroPlayed", 1);
    }

    /// <summary>
    /// 저장된 게임 선택 화면
    /// </summary>
    public void ShowSelectUI()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowSelectSavedGameUI();
    }
}
