/*
 * Drives the hero panel. RefreshAll fills the title, earnings, price, trophy icons and sound
 * toggles. Refresh, called every frame from Update, only re-checks whether the level-up button can
 * be pressed. Leveling up spends money, may open the grade-up popup, saves, and refreshes this
 * panel and the main panel. Each sound toggle maps on to volume level 5 and off to 0, and saves at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDHeroPanel : DDPanel
{
	public static DDHeroPanel Instance;
	
	[SerializeField]
	private Text m_titleText;
	
	[SerializeField]
	private Text m_currentDetailText;
	
	[SerializeField]
	private Text m_priceText;
	
	[SerializeField]
	private Image[] m_trophyIconList;
	
	[SerializeField]
	private Button m_levelUpButton;
	
	[SerializeField]
	private Toggle m_bgmToggleButton;
	
	[SerializeField]
	private Toggle m_fxToggleButton;
	
	protected void Awake()
	{
		base.Awake();
		Instance = this;
	}
	
	/// <summary>
	/// Runs each frame so the level-up button turns on as soon as money reaches the price, without
	/// waiting for a full refresh.
	/// </summary>
	protected void Update()
	{
		Refresh();
	}
	
	public void RefreshAll()
	{
		base.RefreshAll();
		
		// The stored level is shown plus one, so level 0 is displayed as 1.
		m_titleText.text = string.Format(DDLocalizationManager.GetText("HeroPanel.Title"), DDPlayerData.CurrentHeroLevel + 1);
		m_currentDetailText.text = string.Format(DDLocalizationManager.GetText("HeroPanel.Earning"), DDPlayerData.HeroEarningPerTap);
		
		if (DDPlayerData.IsHeroMaxLevel())
		{
			m_priceText.text = DDLocalizationManager.GetText("Common.Max");
		}
		else
		{
			m_priceText.text = DDUtil.GetKoreanAmountString(DDPlayerData.NextHeroLevelUpPrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
		}
		
		// Icons up to and including the cyber cafe level are shown, e.g. level 2 shows icons 0, 1
		// and 2 and hides the rest.
		for (int i = 0; i < m_trophyIconList.Length; ++i)
		{
			if (i <= (int)DDPlayerData.CurrentCyberCafeLevel)
				m_trophyIconList[i].enabled = true;
			else
				m_trophyIconList[i].enabled = false;
		}
		
		RefreshSound();
		
		Refresh();
	}
	
	public override void Refresh()
	{
		if (!DDPlayerData.IsHeroMaxLevel() && DDPlayerData.TotalMoney >= DDPlayerData.NextHeroLevelUpPrice)
			m_levelUpButton.interactable = true;
		else
			m_levelUpButton.interactable = false;
	}
	
	public void OnLevelUpButtonClicked()
	{
		// Read before LevelUpHero, so the check below compares the new hero level with the
		// threshold that applied to this purchase.
		long nextGradeUpLevel = DDPlayerData.NextGradeUpLevel;
		
		DDPlayerData.ReduceMoney(DDPlayerData.NextHeroLevelUpPrice);
		DDPlayerData.LevelUpHero();

		// At max grade (before this purchase) there is no grade-up check and no score report.
		if (nextGradeUpLevel > 0L)
		{
			if ((int)DDPlayerData.CurrentHeroLevel == nextGradeUpLevel)
			{
				// Runs before the popup opens, since the popup reads CurrentGrade and
				// GradeBoosterRate as it shows.
				DDPlayerData.CalculateAll();
				DDGradeUpPanel.Instance.Open();
			}
			
			DDSocialManager.Instance.ReportScore(DDPlayerData.GetMainScore());
		}
		
		DDPlayerData.SaveToPrefs();
		
		RefreshAll();
		DDMainPanel.Instance.RefreshAll();	
	}
	
	public void RefreshSound()
	{
		// Each toggle is optional, so it is only synced when assigned.
		if (m_bgmToggleButton != null)
		{
			if (DDSoundManager.Instance.BGMVolumeLevel > 0)
				m_bgmToggleButton.isOn = true;
			else
				m_bgmToggleButton.isOn = false;
		}
		
		if (m_fxToggleButton != null)
		{
			if (DDSoundManager.Instance.FXVolumeLevel > 0)
				m_fxToggleButton.isOn = true;
			else
				m_fxToggleButton.isOn = false;
		}
	}
	
	public void OnBgmToggleButtonClicked()
	{
		if (m_bgmToggleButton.isOn)
			DDSoundManager.Instance.BGMVolumeLevel = 5;
		else
			DDSoundManager.Instance.BGMVolumeLevel = 0;
		
		DDSoundManager.Instance.SaveVolumeLevels();
	}
	
	public void OnFxToggleButtonClicked()
	{
		if (m_fxToggleButton.isOn)
			DDSoundManager.Instance.FXVolumeLevel = 5;
		else
			DDSoundManager.Instance.FXVolumeLevel = 0;

		DDSoundManager.Instance.SaveVolumeLevels();
	}
}
