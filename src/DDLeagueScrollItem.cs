/*
 * One row per league, in a chain where each league unlocks the next. SetInfo caches the league
 * type, its info and its icon. RefreshAll sets the texts and which buttons show for three states:
 * owned, next to buy, or locked. Refresh sets button interactability, frame highlights and the
 * accumulated earning text; it runs at the end of RefreshAll and every frame. Buying a league or
 * collecting its earning changes player data, saves, and refreshes the whole main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDLeagueScrollItem : DDScrollItem {
	
	LeagueTypes m_leagueType;
	DDLeagueInfo m_info;

	[SerializeField] Text m_titleText;
	[SerializeField] Text m_orgPriceText;
	[SerializeField] Text m_earningText;
	[SerializeField] Text m_lockedText;

	[SerializeField] float m_earningRefreshTime = 1f;

	[SerializeField] Image m_lockIcon;
	[SerializeField] Image m_icon;

	[SerializeField] Button m_buyButton;
	[SerializeField] Button m_receiveEarningButton;

	[SerializeField] Text m_buyButtonText;
	[SerializeField] Text m_receiveEarningButtonText;

	[SerializeField] AudioClip m_successFx;

	float m_remainEarningRefreshTime;
	string m_moneyUnit;

	protected void Awake()
	{
		m_moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");
		m_receiveEarningButtonText.text = DDLocalizationManager.GetText("LeaguePanel.ReceiveEarning");
	}

	void Update()
	{
		m_remainEarningRefreshTime -= Time.deltaTime;
		if ( m_remainEarningRefreshTime < 0 )
		{
			m_remainEarningRefreshTime = m_earningRefreshTime;
		}
		// Refresh runs on every frame, outside the countdown check, so the earning text and the
		// money-dependent buy button follow changes right away.
		Refresh();
	}

	/// <summary>
	/// The index serves both as the LeagueTypes value and as the index into IconLeagueList, so the
	/// list order must match the enum order.
	/// </summary>
	public override void SetInfo(int idx)
	{
		m_leagueType = (LeagueTypes)idx;
		m_info = DDUpgradeDataManager.GetLeagueInfo(m_leagueType);

		m_icon.sprite = DDIconManager.Instance.IconLeagueList[idx];
	}

	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("League." + m_leagueType.ToString() + ".Name");
		m_orgPriceText.text = DDUtil.GetKoreanAmountString(DDUpgradeDataManager.GetLeagueInfo(m_leagueType).BasePrice) + m_moneyUnit;

		// A league counts as owned when the current league level is at or above it. For example,
		// at level 2, leagues 0 to 2 are owned, 3 is buyable and 4 and above are locked.
		if ( (int)DDPlayerData.CurrentLeagueLevel >= (int)m_leagueType )
		{
			m_lockIcon.enabled = false;
			m_lockedText.text = string.Empty;
			m_titleText.enabled = true;
			m_orgPriceText.enabled = true;
			m_earningText.enabled = true;
			m_icon.enabled = true;
			m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
			m_buyButton.gameObject.SetActive(false);
			m_receiveEarningButton.gameObject.SetActive(true);
		}
		else
		{
			// Only the first league, or the league directly after the current level, is offered
			// for purchase.
			if ( m_leagueType == 0 || ((int)DDPlayerData.CurrentLeagueLevel == (int)m_leagueType - 1) )
			{
				m_lockedText.text = string.Empty;
				m_lockedText.text = string.Empty;
				m_titleText.enabled = true;
				m_orgPriceText.enabled = false;
				m_earningText.enabled = false;
				m_lockIcon.enabled = false;
				m_icon.enabled = true;
				m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
				m_buyButton.gameObject.SetActive(true);
				m_receiveEarningButton.gameObject.SetActive(false);
			}
			else
			{
				m_lockedText.text = string.Empty;
				// Subtracting one from the enum gives the previous league, whose localized name
				// fills the "previous item needed" message.
				m_lockedText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"), DDLocalizationManager.GetText("League." + (m_leagueType - 1).ToString() + ".Name"));
				m_titleText.enabled = false;
				m_orgPriceText.enabled = false;
				m_earningText.enabled = false;
				m_lockIcon.enabled = true;
				m_icon.enabled = false;
				m_buyButtonText.text = string.Empty;
				m_buyButton.gameObject.SetActive(false);
				m_receiveEarningButton.gameObject.SetActive(false);
			}
		}

		Refresh ();
	}

	public override void Refresh()
	{
		if ( (int)DDPlayerData.CurrentLeagueLevel >= (int)m_leagueType )
		{
			m_buyButton.interactable = false;
			m_receiveEarningButton.interactable = true;
			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = true;
			
			// Because Refresh runs every frame, this text tracks the stored earning for this
			// league as it builds up.
			m_earningText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyUnit"), DDUtil.GetKoreanAmountString(DDPlayerData.LeagueEarningList[(int)m_leagueType]));
		}
		else
		{
			if ( m_leagueType == 0 || ((int)DDPlayerData.CurrentLeagueLevel == (int)m_leagueType - 1) )
			{
				// Equal money is enough to enable buying.
				if ( DDPlayerData.TotalMoney >= m_info.BasePrice )
				{
					m_buyButton.interactable = true;
					m_receiveEarningButton.interactable = false;
					m_availableFrameImage.enabled = true;
					m_gotFrameImage.enabled = false;
				}
				else
				{
					m_buyButton.interactable = false;
					m_receiveEarningButton.interactable = false;
					m_availableFrameImage.enabled = false;
					m_gotFrameImage.enabled = false;
				}
			}
			else
			{
				m_buyButton.interactable = false;
				m_receiveEarningButton.interactable = false;
				m_availableFrameImage.enabled = false;
				m_gotFrameImage.enabled = false;
			}
		}
	}

	public void OnBuyButtonClicked()
	{
		// There is no money check here; the button is interactable only when Refresh saw enough
		// money. The whole main scene is refreshed so that the next league's row unlocks too.
		DDPlayerData.ReduceMoney(m_info.BasePrice);
		DDPlayerData.BuyLeague(m_leagueType);
		DDPlayerData.SaveToPrefs();
		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}

	public void OnReceiveEarningButtonClicked()
	{
		// The earning is added to money and cleared before saving, so both changes are saved
		// together.
		DDPlayerData.AddMoney(DDPlayerData.LeagueEarningList[(int)m_leagueType]);
		DDPlayerData.LeagueEarningList[(int)m_leagueType] = 0;
		DDPlayerData.SaveToPrefs();
		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}

}
