using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the supporter list. A supporter opens when the one before it has
/// NextSupporterUnlockLevel levels (the rule of CalculateSupporters); hiring is level 0.
/// </summary>
public class DDSupporterScrollItem : DDScrollItem
{
	SupporterTypes m_supporterType;

	[SerializeField] Text m_titleText;
	[SerializeField] Text m_levelText;
	[SerializeField] Text m_descText;
	[SerializeField] Image m_lockIcon;
	[SerializeField] Button m_levelUpButton;
	[SerializeField] Text m_levelUpButtonText;

	[SerializeField] AudioClip m_successFx;

	void Update()
	{
		// Refresh runs every frame, so the button follows TotalMoney.
		Refresh();
	}

	bool IsUnlocked()
	{
		int idx = (int)m_supporterType;
		return idx == 0 || DDPlayerData.IsSupporterBought(m_supporterType)
			|| DDPlayerData.GetSupporterLevel((SupporterTypes)(idx - 1)) >= DDGameManager.Instance.NextSupporterUnlockLevel;
	}

	public override void SetInfo(int idx)
	{
		m_supporterType = (SupporterTypes)idx;
	}

	public override void RefreshAll()
	{
		int idx = (int)m_supporterType;
		m_titleText.text = DDLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name");

		// 해금된 경우
		if (IsUnlocked())
		{
			m_levelText.text = DDPlayerData.IsSupporterBought(m_supporterType) ? "Lv." + (DDPlayerData.GetSupporterLevel(m_supporterType) + 1).ToString() : string.Empty;
			m_descText.text = string.Format(DDLocalizationManager.GetText("SupporterPanel.Earning"),
				DDUtil.GetKoreanAmountString(DDPlayerData.SupporterEarningPerSecList[idx]),
				DDUtil.GetKoreanAmountString(DDPlayerData.SupporterNextLevelEarningPerSecList[idx]));
			m_lockIcon.enabled = false;

			if (DDPlayerData.IsSupporterMaxLevel(m_supporterType))
				m_levelUpButtonText.text = DDLocalizationManager.GetText("Common.Max");
			else
				m_levelUpButtonText.text = DDUtil.GetKoreanAmountString(DDPlayerData.SupporterLevelUpPriceList[idx]) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_levelUpButton.gameObject.SetActive(true);
		}
		// 잠긴 경우
		else
		{
			m_levelText.text = string.Empty;
			m_descText.text = string.Format(DDLocalizationManager.GetText("SupporterPanel.UnlockNeeded"),
				DDLocalizationManager.GetText("Supporter." + ((SupporterTypes)(idx - 1)).ToString() + ".Name"),
				DDGameManager.Instance.NextSupporterUnlockLevel + 1);
			m_lockIcon.enabled = true;

			m_levelUpButtonText.text = string.Empty;
			m_levelUpButton.gameObject.SetActive(false);
		}

		Refresh();
	}

	public override void Refresh()
	{
		bool available = IsUnlocked() && !DDPlayerData.IsSupporterMaxLevel(m_supporterType)
			&& DDPlayerData.TotalMoney >= DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType];

		m_levelUpButton.interactable = available;
		m_availableFrameImage.enabled = available;
		m_gotFrameImage.enabled = DDPlayerData.IsSupporterBought(m_supporterType);
	}

	/// <summary>
	/// No balance check of its own, as in the other rows: Refresh keeps the button off when money
	/// is short or the supporter is maxed.
	/// </summary>
	public void OnLevelUpButtonClicked()
	{
		bool isHire = !DDPlayerData.IsSupporterBought(m_supporterType);

		DDPlayerData.ReduceMoney(DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType]);
		DDPlayerData.LevelUpSupporter(m_supporterType);
		DDPlayerData.SaveToPrefs();

		if (isHire)
			DDMainScene.Instance.ShowSupporterDeployEffect(m_supporterType);

		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}
}
