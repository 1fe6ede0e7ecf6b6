using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 씬 공통 기반
/// </summary>
public class DDScene : MonoBehaviour
{
    /// <summary>
    /// 현재 씬
    /// </summary>
    public static DDScene CurrentScene;

    protected void Awake()
    {
        CurrentScene = this;
    }

    protected void Start()
    {
    }

    protected void Update()
    {
        // 뒤로 가기 키: 맨 위 팝업을 닫고, 팝업이 없으면 종료를 묻는다
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DDPopUpPanel topPopUp = DDPopUpPanel.TopPopUp;
            if (topPopUp == null)
            {
                AskExit();
            }
            else if (topPopUp.IsEscapable)
            {
                topPopUp.Close();
            }
        }
    }

    /// <summary>
    /// 전체 객체 갱신
    /// </summary>
    public virtual void RefreshAll()
    {
        RefreshAllUI();
    }

    /// <summary>
    /// UI 갱신
    /// </summary>
    public virtual void RefreshAllUI()
    {
    }

    /// <summary>
    /// 종료 확인
    /// </summary>
    protected virtual void AskExit()
    {
        Application.Quit();
    }

    /// <summary>
    /// 씬 변경
    /// </summary>
    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// 현재 씬 다시 시작
    /// </summary>
    public void RestartScene()
    {
        ChangeScene(SceneManager.GetActiveScene().name);
    }
}
