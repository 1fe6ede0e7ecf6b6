using UnityEngine;

/// <summary>
/// 소셜 (로그인, 리더보드)
/// </summary>
public class DDSocialManager : MonoBehaviour
{
    public static DDSocialManager Instance;

    /// <summary>
    /// 리더보드 아이디
    /// </summary>
    [SerializeField]
    private string m_leaderboardId = "main";

    private void Awake()
    {
        Instance = this;
    }

    public bool IsLoggedIn
    {
        get { return Social.localUser.authenticated; }
    }

    public string UserId
    {
        get { return Social.localUser.id; }
    }

    public void LogIn()
    {
        Social.localUser.Authenticate(null);
    }

    /// <summary>
    /// 점수 등록 (로그인한 경우에만)
    /// </summary>
    public void ReportScore(long score)
    {
        if (IsLoggedIn)
        {
            Social.ReportScore(score, m_leaderboardId, null);
        }
    }
}
