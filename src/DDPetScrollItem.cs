using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the pet list: bought / next / locked, keyed on CurrentPetLevel, as the gear row.
/// </summary>
public class DDPetScrollItem : DDScrollItem
{
	PetTypes m_petType;
	DDPetInfo m_info;

	[SerializeField] Text m_titleText;
	[SerializeField] Text m_descText;
	[SerializeField] Image m_lockIcon;
	[SerializeField] Button m_buyButton;
	[SerializeField] Text m_buyButtonText;

	[SerializeField] AudioClip m_successFx;

	void Update()
	{
		Refresh();
	}

	public override void SetInfo(int idx)
	{
		m_petType = (PetTypes)idx;
		m_info = DDUpgradeDataManager.GetPetInfo(m_petType);
	}

	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("Pet." + m_petType.ToString() + ".Name");

		// 이미 구매했거나 바로 다음 펫인 경우
		if ((int)DDPlayerData.CurrentPetLevel >= (int)m_petType - 1)
		{
			m_descText.text = string.Format(DDLocalizationManager.GetText("CyberCafePanel.ItemDesc"), DDUtil.GetKoreanAmountString(m_info.BaseEarningPerSec));
			m_lockIcon.enabled = false;
			m_buyButtonText.text = DDPlayerData.IsPetBought(m_petType) ? DDLocalizationManager.GetText("Common.Bought")
				: DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_buyButton.gameObject.SetActive(true);
		}
		else
		{
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"), DDLocalizationManager.GetText("Pet." + (m_petType - 1).ToString() + ".Name"));
			m_lockIcon.enabled = true;
			m_buyButtonText.text = string.Empty;
			m_buyButton.gameObject.SetActive(false);
		}

		Refresh();
	}

	public override void Refresh()
	{
		bool bought = DDPlayerData.IsPetBought(m_petType);
		bool available = !bought && (int)DDPlayerData.CurrentPetLevel == (int)m_petType - 1 && DDPlayerData.TotalMoney >= m_info.BasePrice;

		m_buyButton.interactable = available;
		m_availableFrameImage.enabled = available;
		m_gotFrameImage.enabled = bought;
	}

	public void OnBuyButtonClicked()
	{
		DDPlayerData.ReduceMoney(m_info.BasePrice);
		DDPlayerData.BuyPet(m_petType);
		DDPlayerData.SaveToPrefs();

		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}
}
