/*
 * Shows one gear entry in a scrolling shop list and lets the player buy it with money. SetInfo
 * binds the entry to a gear index. RefreshAll sets the title, description, icons and buy button.
 * Refresh, which Update also calls every frame, sets button interactivity and frame highlights.
 * Both sort the entry by comparing the player's gear level with this index: bought, next to buy
 * (index 0, or a level exactly one below), or locked. A bought gear keeps its button visible,
 * labelled as bought and disabled by Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DDGearScrollItem : DDScrollItem
{
	GearTypes m_gearType;
	DDGearInfo m_info;

	[SerializeField] Text m_titleText;
	[SerializeField] Text m_descText;
	[SerializeField] Image m_lockIcon;
	[SerializeField] Image m_icon;
	[SerializeField] Button m_buyButton;
	[SerializeField] Text m_buyButtonText;

	[SerializeField] AudioClip m_successFx;


	void Update()
	{
		Refresh();
	}

	/// <summary>
	/// Must run before the refresh methods, which read m_gearType and m_info. idx also indexes the
	/// gear icon list.
	/// </summary>
	public override void SetInfo(int idx)
	{
		m_gearType = (GearTypes)idx;
		m_info = DDUpgradeDataManager.GetGearInfo(m_gearType);
		m_icon.sprite = DDIconManager.Instance.IconGearList[idx];
	}

	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("Gear." + m_gearType.ToString() + ".Name");

		// 이미 구매한 경우
		if ((int)DDPlayerData.CurrentGearLevel >= (int)m_gearType)
		{
			m_titleText.enabled = true;
			// The effect rate is a fraction shown as a percentage, so 0.05 becomes 5 in the
			// localized text.
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageTapEarning"), m_info.EffectRate * 100);
			m_lockIcon.enabled = false;
			m_icon.enabled = true;

			m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
			m_buyButton.gameObject.SetActive(true);
		}
		// 최초 도전 또는 바로 이전 아이템이 획득한 경우
		else if (m_gearType == 0 || (int)DDPlayerData.CurrentGearLevel == (int)m_gearType - 1)
		{
			m_titleText.enabled = true;
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageTapEarning"), m_info.EffectRate * 100);
			m_lockIcon.enabled = false;
			m_icon.enabled = true;

			m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_buyButton.gameObject.SetActive(true);
		}
		// 그 외
		else
		{
			m_titleText.enabled = false;
			// A locked gear's description names the gear one index below it as the requirement,
			// and the buy button is hidden.
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"), DDLocalizationManager.GetText("Gear." + (m_gearType - 1).ToString() + ".Name"));
			m_lockIcon.enabled = true;
			m_icon.enabled = false;

			m_buyButtonText.text = string.Empty;
			m_buyButton.gameObject.SetActive(false);
		}

		Refresh();
	}

	public override void Refresh()
	{
		// 이미 구매한 경우
		if ((int)DDPlayerData.CurrentGearLevel >= (int)m_gearType)
		{
			m_buyButton.interactable = false;

			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = true;
		}
		// 최초 도전 또는 바로 이전 아이템이 획득한 경우
		else if (m_gearType == 0 || (int)DDPlayerData.CurrentGearLevel == (int)m_gearType - 1)
		{
			// Buying is enabled and highlighted only while total money reaches the base price.
			if (DDPlayerData.TotalMoney >= m_info.BasePrice)
			{
				m_buyButton.interactable = true;

				m_availableFrameImage.enabled = true;
				m_gotFrameImage.enabled = false;
			}
			else
			{
				m_buyButton.interactable = false;

				m_availableFrameImage.enabled = false;
				m_gotFrameImage.enabled = false;
			}
		}
		// 그 외
		else
		{
			m_buyButton.interactable = false;

			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = false;
		}
	}

	public void OnBuyButtonClicked()
	{
		// Money is taken and the gear recorded and saved before the deploy effect and the full
		// refresh run, so both see the new gear level.
		DDPlayerData.ReduceMoney(m_info.BasePrice);
		DDPlayerData.BuyGear(m_gearType);
		DDPlayerData.SaveToPrefs();

		DDGearManager.Instance.ShowGearDeployEffect(m_gearType);

		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);

		// Buying the last gear of a set opens that set's dialog. Index GearCountPerSet × k − 1
		// closes set k, so with 10 per set gear 9 closes set 1 and gear 19 closes set 2, up to set
		// 5.
		if (m_gearType == (GearTypes)(DDGameManager.GearCountPerSet - 1))
		{
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("GearPanel.GearSet01Opened"), DDLocalizationManager.GetText("Common.OK"));
		}
		else if (m_gearType == (GearTypes)(DDGameManager.GearCountPerSet * 2 - 1))
		{
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("GearPanel.GearSet02Opened"), DDLocalizationManager.GetText("Common.OK"));
		}
		else if (m_gearType == (GearTypes)(DDGameManager.GearCountPerSet * 3 - 1))
		{
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("GearPanel.GearSet03Opened"), DDLocalizationManager.GetText("Common.OK"));
		}
		else if (m_gearType == (GearTypes)(DDGameManager.GearCountPerSet * 4 - 1))
		{
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("GearPanel.GearSet04Opened"), DDLocalizationManager.GetText("Common.OK"));
		}
		else if (m_gearType == (GearTypes)(DDGameManager.GearCountPerSet * 5 - 1))
		{
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("GearPanel.GearSet05Opened"), DDLocalizationManager.GetText("Common.OK"));
		}
	}
}
