/*
 * Quit confirmation popup. Awake fills whichever title, content and button texts are assigned with
 * localized strings. Open fills each screenshot and name slot from DDOtherAppsManager's app list,
 * matched by index. The quit button exits the application. A download button opens the install URL
 * of the app at its index, using the game's market and sales country.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDQuitPanel : DDPopUpPanel
{
    public static DDQuitPanel Instance;

    [SerializeField]
    private Image[] m_otherAppScreenshotList;

	[SerializeField]
	private Text[] m_otherAppNameTextList;

	private string m_selectedOtherAppId;

    [SerializeField]
    private Text m_titleText;

    [SerializeField]
    private Text m_contentText;

    [SerializeField]
    private Text m_resumeButtonText;

    [SerializeField]
    private Text m_quitButtonText;

	#region methods

	protected void Awake()
	{
        // The popup base setup runs before Instance is set and the texts are localized.
        base.Awake();

        Instance = this;

        if (m_titleText != null)
        {
            m_titleText.text = DDLocalizationManager.GetText("QuitPanel.Title");
        }

        if (m_contentText != null)
        {
            m_contentText.text = DDLocalizationManager.GetText("QuitPanel.Content");
        }

		if (m_resumeButtonText != null)
		{
			m_resumeButtonText.text = DDLocalizationManager.GetText("QuitPanel.Resume");
		}

		if (m_quitButtonText != null)
		{
			m_quitButtonText.text = DDLocalizationManager.GetText("QuitPanel.Quit");
		}
	}

    protected void Start()
    {
        base.Start();
    }

    public override void Open()
    {
        base.Open();

        // The loop runs over the screenshot array's length, so the name text array and the
        // other-app list need at least that many entries.
        for (int i = 0; i < m_otherAppScreenshotList.Length; i++)
        {
            m_otherAppScreenshotList[i].sprite = DDOtherAppsManager.Instance.OtherAppInfoList[i].IconSprite;
            // The key is built as "OtherApps." plus the app Id plus ".Name".
            m_otherAppNameTextList[i].text = DDLocalizationManager.GetText("OtherApps." + DDOtherAppsManager.Instance.OtherAppInfoList[i].Id + ".Name");
        }
    }

    public void OnQuitButtonClicked()
    {
        // Application.Quit is ignored in the Unity editor.
        Application.Quit();
    }

	public void OnOtherAppDownloadButtonClicked(int idx)
	{
		string id = DDOtherAppsManager.Instance.OtherAppInfoList[idx].Id.ToString();

		Application.OpenURL(DDOtherAppsDataManager.GetInstallUrl(id, DDGameManager.Instance.MarketType, DDGameManager.Instance.SalesCountryType));
	}

	#endregion
}
