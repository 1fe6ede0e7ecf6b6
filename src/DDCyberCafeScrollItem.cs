/*
 * Shows one cyber cafe entry in a scrolling shop list and lets the player buy it or collect its
 * stored earnings. SetInfo binds the entry to a cafe index. RefreshAll then sets the texts and
 * which controls are visible. Refresh, which Update also calls every frame, sets the earnings
 * text, button interactivity and frame highlights. Both refresh methods sort the entry into
 * bought, next to buy, or locked, by comparing the player's cafe level with this index. After
 * changing player data, both click handlers save it and refresh the whole main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DDCyberCafeScrollItem : DDScrollItem
{
	[SerializeField] float m_earningRefreshTime = 1.0f;

	CyberCafeTypes m_cafeType;
	DDCyberCafeInfo m_info;



	[SerializeField] Text m_titleText;
	[SerializeField] Text m_descText;
	[SerializeField] Text m_earningText;
	[SerializeField] Text m_lockedText;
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
		m_receiveEarningButtonText.text = DDLocalizationManager.GetText("CyberCafePanel.ReceiveEarning");
	}

	void Update()
	{
		m_remainEarningRefreshTime -= Time.deltaTime;
		if (m_remainEarningRefreshTime < 0)
		{
			m_remainEarningRefreshTime = m_earningRefreshTime;
		}

		Refresh();
	}


	/// <summary>
	/// Must run before RefreshAll or Refresh, since both read m_cafeType and m_info. idx is both
	/// the enum value and the index into the cafe icon list.
	/// </summary>
	public override void SetInfo(int idx)
	{
		m_cafeType = (CyberCafeTypes)idx;
		m_info = DDUpgradeDataManager.GetCyberCafeInfo(m_cafeType);
		m_icon.sprite = DDIconManager.Instance.IconCyberCafeList[idx];
	}

	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("CyberCafe." + m_cafeType.ToString() + ".Name");
		m_descText.text = string.Format(DDLocalizationManager.GetText("CyberCafePanel.ItemDesc"), DDUtil.GetKoreanAmountString(DDUpgradeDataManager.GetCyberCafeInfo(m_cafeType).BaseEarningPerSec));

		// 이미 구매한 경우
		if ((int)DDPlayerData.CurrentCyberCafeLevel >= (int)m_cafeType)
		{
			// Bought: the player's cafe level is at or above this index. The earnings text and the
			// receive button replace the description and the buy button.
			m_lockIcon.enabled = false;

			m_lockedText.text = string.Empty;

			m_titleText.enabled = true;
			m_descText.enabled = false;
			m_earningText.enabled = true;
			m_icon.enabled = true;

			m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
			m_buyButton.gameObject.SetActive(false);
			m_receiveEarningButton.gameObject.SetActive(true);
		}
		// 최초 도전 또는 바로 이전 아이템이 획득한 경우
		else if (m_cafeType == 0 || (int)DDPlayerData.CurrentCyberCafeLevel == (int)m_cafeType - 1)
		{
			// Next to buy: index 0 is always offered, and any other cafe only when the player's
			// level is exactly one below it. The button label is the base price plus the money
			// unit.
			m_lockedText.text = string.Empty;

			m_lockedText.text = string.Empty;

			m_titleText.enabled = true;
			m_descText.enabled = true;
			m_earningText.enabled = false;

			m_lockIcon.enabled = false;
			m_icon.enabled = true;

			m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_buyButton.gameObject.SetActive(true);
			m_receiveEarningButton.gameObject.SetActive(false);
		}
		// 그 외
		else
		{
			// Locked: the title, description, earnings and icon are hidden. The text names the
			// cafe one index lower as the one to buy first.
			m_lockedText.text = string.Empty;

			m_lockedText.text = string.Format(DDLocalizationManager.GetText("CyberCafePanel.PrevItemNeeded"), DDLocalizationManager.GetText("CyberCafe." + (m_cafeType - 1).ToString() + ".Name"));

			m_titleText.enabled = false;
			m_descText.enabled = false;
			m_earningText.enabled = false;

			m_lockIcon.enabled = true;
			m_icon.enabled = false;

			m_buyButtonText.text = string.Empty;
			m_buyButton.gameObject.SetActive(false);
			m_receiveEarningButton.gameObject.SetActive(false);
		}

		Refresh();
	}

	public override void Refresh()
	{
		// 이미 구매한 경우
		if ((int)DDPlayerData.CurrentCyberCafeLevel >= (int)m_cafeType)
		{
			// Uncollected earnings come from the player's per-cafe list at this entry's index.
			m_earningText.text = string.Format(DDLocalizationManager.GetText("CyberCafePanel.Earning"), DDUtil.GetKoreanAmountString(DDPlayerData.CyberCafeEarningList[(int)m_cafeType]));


			m_buyButton.interactable = false;
			m_receiveEarningButton.interactable = true;

			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = true;
		}
		// 최초 도전 또는 바로 이전 아이템이 획득한 경우
		else if (m_cafeType == 0 || (int)DDPlayerData.CurrentCyberCafeLevel == (int)m_cafeType - 1)
		{
			// Buying is enabled and highlighted only while total money covers the base price.
			if (DDPlayerData.TotalMoney >= m_info.BasePrice)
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
		// 그 외
		else
		{
			m_buyButton.interactable = false;
			m_receiveEarningButton.interactable = false;

			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = false;
		}
	}

	public void OnBuyButtonClicked()
	{
		// No price check happens here; affordability is enforced only through the button state set
		// in Refresh. Money is deducted and the cafe recorded before saving, so the saved data and
		// the full refresh see the new level.
		DDPlayerData.ReduceMoney(m_info.BasePrice);
		DDPlayerData.BuyCyberCafe(m_cafeType);
		DDPlayerData.SaveToPrefs();
		DDMainScene.Instance.RefreshAll();

		DDCyberCafeGetPanel.Instance.Open();

		DDSoundManager.Instance.PlayFx(m_successFx);

        DDSocialManager.Instance.ReportScore(DDPlayerData.GetMainScore());
    }

	public void OnReceiveEarningButtonClicked()
	{
		// The amount is added to money and the slot is zeroed before saving, so the same earnings
		// cannot be collected twice.
		DDPlayerData.AddMoney(DDPlayerData.CyberCafeEarningList[(int)m_cafeType]);
		DDPlayerData.CyberCafeEarningList[(int)m_cafeType] = 0;
		DDPlayerData.SaveToPrefs();
		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}
}
