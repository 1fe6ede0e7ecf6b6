using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 로딩 잠금 패널: 켜져 있는 동안 화면 입력을 막는다.
/// </summary>
public class DDLoadingLockPanel : DDPanel
{
    public static DDLoadingLockPanel Instance;

    [SerializeField]
    private Text m_loadingText;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;

        Deactivate();
    }

    public override void Deactivate()
    {
        m_loadingText.text = string.Empty;

        base.Deactivate();
    }

    public void ShowLoadingText(string text)
    {
        m_loadingText.text = text;
    }
}
