/*
 * Pause pop-up that localizes its title once in Awake and closes itself when resume is clicked;
 * other code reaches it through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 일시 정지 팝업
/// </summary>
public class DDPausePanel : DDPopUpPanel
{
    public static DDPausePanel Instance;

    [SerializeField]
    private Text m_titleText;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;

        m_titleText.text = DDLocalizationManager.GetText("PausePanel.Title");
    }

    public void OnResumeButtonClicked()
    {
        Close();
    }
}
