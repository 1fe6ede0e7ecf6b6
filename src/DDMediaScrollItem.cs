/*
 * Drives one media row. SetInfo caches the type and its upgrade data, and RefreshAll picks either
 * unlocked or locked texts. Refresh runs every frame from Update and allows buying only for the
 * unbought media directly after CurrentMediaLevel, and only when TotalMoney covers its price. For
 * example, with CurrentMediaLevel 2, media 3 can be bought if affordable, while media 4 stays
 * locked and names media 3 as the one needed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the media list: bought / next / locked, keyed on CurrentMediaLevel, as the gear row.
/// </summary>
public class DDMediaScrollItem : DDScrollItem
{
	MediaTypes m_mediaType;
	DDMediaInfo m_info;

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
		m_mediaType = (MediaTypes)idx;
		m_info = DDUpgradeDataManager.GetMediaInfo(m_mediaType);
	}

	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("Media." + m_mediaType.ToString() + ".Name");

		// 이미 구매했거나 바로 다음 미디어인 경우
		if ((int)DDPlayerData.CurrentMediaLevel >= (int)m_mediaType - 1)
		{
			m_descText.text = string.Format(DDLocalizationManager.GetText("MediaPanel.ItemDesc"), m_info.EffectRate);
			m_lockIcon.enabled = false;
			m_buyButtonText.text = DDPlayerData.IsMediaBought(m_mediaType) ? DDLocalizationManager.GetText("Common.Bought")
				: DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_buyButton.gameObject.SetActive(true);
		}
		else
		{
			m_descText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"), DDLocalizationManager.GetText("Media." + (m_mediaType - 1).ToString() + ".Name"));
			m_lockIcon.enabled = true;
			m_buyButtonText.text = string.Empty;
			m_buyButton.gameObject.SetActive(false);
		}

		Refresh();
	}

	public override void Refresh()
	{
		bool bought = DDPlayerData.IsMediaBought(m_mediaType);
		// This is checked every frame, so the button follows money changes without a full refresh.
		bool available = !bought && (int)DDPlayerData.CurrentMediaLevel == (int)m_mediaType - 1 && DDPlayerData.TotalMoney >= m_info.BasePrice;

		m_buyButton.interactable = available;
		m_availableFrameImage.enabled = available;
		m_gotFrameImage.enabled = bought;
	}

	public void OnBuyButtonClicked()
	{
		// Relies on Refresh having enabled the button only when the price is affordable; the money
		// is taken before the purchase is recorded and saved.
		DDPlayerData.ReduceMoney(m_info.BasePrice);
		DDPlayerData.BuyMedia(m_mediaType);
		DDPlayerData.SaveToPrefs();

		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}
}
