/*
 * Shows one costume in a scrollable shop list and lets the player buy or equip it. SetInfo binds
 * the item to a costume index. RefreshAll then sets the texts and which button is shown. Refresh,
 * which Update also runs every frame, keeps the frames and the buy button in step with the
 * player's money. Costumes unlock in order: every costume up to the player's current costume level
 * counts as owned, only the next one can be bought, and later ones stay locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDCostumeScrollItem : DDScrollItem
{
	/// <summary>
	/// 코스튬 타입.
	/// </summary>
	private CostumeTypes m_costumeType;

	/// <summary>
	/// 코스튬당 정보.
	/// </summary>
	private DDCostumeInfo m_info = null;

	//=========================================================================
	// UI 컴포넌트
	//=========================================================================

	/// <summary>
	/// The title text.
	/// </summary>
	[SerializeField]
	private Text m_titleText;
	/// <summary>
	/// The comment text.
	/// </summary>
	[SerializeField]
	private Text m_commentText;
	/// <summary>
	/// The desc text.
	/// </summary>
	[SerializeField]
	private Text m_descText;
	/// <summary>
	/// The auto tap effect text.
	/// </summary>
	[SerializeField]
	private Text m_autoTapEffectText;

	/// <summary>
	/// The icon.
	/// </summary>
	[SerializeField]
	private Image m_icon;
	/// <summary>
	/// The lock icon.
	/// </summary>
	[SerializeField]
	private Image m_lockIcon;
	/// <summary>
	/// The buy button.
	/// </summary>
	[SerializeField]
	private Button m_buyButton;
	/// <summary>
	/// The equip button.
	/// </summary>
	[SerializeField]
	private Button m_equipButton;
	/// <summary>
	/// The buy button text.
	/// </summary>
	[SerializeField]
	private Text m_buyButtonText;
	/// <summary>
	/// The equip button text.
	/// </summary>
	[SerializeField]
	private Text m_equipButtonText;

	/// <summary>
	/// The success fx.
	/// </summary>
	[SerializeField]
	private AudioClip m_successFx;

	//=========================================================================
	// MonoBehaviour's functions
	//=========================================================================

	private void Update()
	{
		// Runs every frame, so the buy button and frames follow TotalMoney as it changes without
		// waiting for a full RefreshAll.
		Refresh();
	}

	//=========================================================================
	// Public functions
	//=========================================================================

	/// <summary>
	/// 정보를 설정한다.
	/// </summary>
	/// <param name="idx">Index.</param>
	public override void SetInfo(int idx)
	{
		// The list index is used directly as the costume type and also picks the icon, so item
		// order must match the CostumeTypes order; Refresh and RefreshAll read m_info, so this has
		// to run before them.
		m_costumeType = (CostumeTypes)idx;
		m_info = DDUpgradeDataManager.GetCostumeInfo((CostumeTypes)idx);

		m_icon.sprite = DDIconManager.Instance.IconCostumeList[idx];
	}

	/// <summary>
	/// 전체 갱신.
	/// </summary>
	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("Costume." + m_costumeType.ToString() + ".Name");

		// Owned means the costume's type value is at or below the current level: with level 2,
		// types 0 to 2 take this branch, type 3 takes the buyable branch and types 4 and up are
		// locked.
		if ((int)DDPlayerData.CurrentCostumeLevel >= (int)m_costumeType)
		{
			m_titleText.enabled = true;
			m_commentText.text = DDLocalizationManager.GetText("Costume." + m_costumeType.ToString() + ".Comment");
			// Rates are stored as fractions and shown as percentages, so an EffectRate of 0.15 is
			// passed to the localized format as 15.
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageTapEarning"), m_info.EffectRate * 100);
			m_autoTapEffectText.text = string.Format(DDLocalizationManager.GetText("CostumePanel.AutoTapEffect"), m_info.AutoTapIntervalTimeReduceRate * 100);
			m_lockIcon.enabled = false;

			m_buyButton.gameObject.SetActive(false);
			m_equipButton.gameObject.SetActive(true);

			if (DDPlayerData.CurrentCostume == m_costumeType)
			{
				m_equipButton.interactable = false;
				m_equipButtonText.text = DDLocalizationManager.GetText("CostumePanel.Equipped");
			}
			else
			{
				m_equipButton.interactable = true;
				m_equipButtonText.text = DDLocalizationManager.GetText("CostumePanel.Equip");
			}
		}
		else if (m_costumeType == 0 || (int)DDPlayerData.CurrentCostumeLevel == (int)m_costumeType - 1)
		{
			// Buyable means the first costume, or the one right after the current level; it shows
			// its details and price, while Refresh decides whether the buy button can be pressed.
			m_titleText.enabled = true;
			m_commentText.text = DDLocalizationManager.GetText("Costume." + m_costumeType.ToString() + ".Comment");
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageTapEarning"), m_info.EffectRate * 100);
			m_autoTapEffectText.text = string.Format(DDLocalizationManager.GetText("CostumePanel.AutoTapEffect"), m_info.AutoTapIntervalTimeReduceRate * 100);
			m_lockIcon.enabled = false;

			m_buyButton.gameObject.SetActive(true);
			m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_equipButton.gameObject.SetActive(false);
		}
		else
		{
			m_titleText.enabled = false;
			m_commentText.text = string.Empty;
			// A locked costume names the one before it as the requirement; type 0 never reaches
			// this branch, so type minus one is always a valid costume here.
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"), DDLocalizationManager.GetText("Costume." + ((CostumeTypes)((int)m_costumeType - 1)).ToString() + ".Name"));
			m_autoTapEffectText.text = string.Empty;
			m_lockIcon.enabled = true;

			m_buyButton.gameObject.SetActive(false);
			m_buyButtonText.text = string.Empty;
			m_equipButton.gameObject.SetActive(false);
		}

		Refresh();
	}

	/// <summary>
	/// 갱신.
	/// </summary>
	public override void Refresh()
	{
		if ((int)DDPlayerData.CurrentCostumeLevel >= (int)m_costumeType)
		{
			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = true;
		}
		else if (m_costumeType == 0 || (int)DDPlayerData.CurrentCostumeLevel == (int)m_costumeType - 1)
		{
			// The buy button and the available frame light up only when the player has at least
			// the base price.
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
		else
		{
			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = false;
		}
	}

	/// <summary>
	/// Equips the button clicked.
	/// </summary>
	public void OnEquipButtonClicked()
	{
		DDPlayerData.EquipCostume(m_costumeType);
		DDPlayerData.SaveToPrefs();

		DDMainScene.Instance.RefreshAll();
	}

	/// <summary>
	/// Buies the button clicked.
	/// </summary>
	public void OnBuyButtonClicked()
	{
		DDPlayerData.ReduceMoney(m_info.BasePrice);
		DDPlayerData.BuyCostume(m_costumeType);
		DDPlayerData.SaveToPrefs();

		DDMainScene.Instance.RefreshAll();

		// Equips the new costume at once; this saves and refreshes the scene a second time, after
		// the purchase is already stored.
		OnEquipButtonClicked();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}
}
