using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop row for one company. The index passed to SetInfo serves as both the CompanyTypes value and
/// the position in the icon list.
/// </summary>
public class DDCompanyScrollItem : DDScrollItem
{
	/// <summary>
	/// 기업 타입.
	/// </summary>
	private CompanyTypes m_companyType;

	/// <summary>
	/// 기업당 정보.
	/// </summary>
	private DDCompanyInfo m_info = null;

	//=========================================================================
	// UI 컴포넌트
	//=========================================================================

	/// <summary>
	/// The title text.
	/// </summary>
	[SerializeField]
	private Text m_titleText;
	/// <summary>
	/// The org price text.
	/// </summary>
	[SerializeField]
	private Text m_orgPriceText;
	/// <summary>
	/// The current price text.
	/// </summary>
	[SerializeField]
	private Text m_currentPriceText;
	/// <summary>
	/// The locked text.
	/// </summary>
	[SerializeField]
	private Text m_lockedText;

	/// <summary>
	/// The lock icon.
	/// </summary>
	[SerializeField]
	private Image m_lockIcon;
	/// <summary>
	/// The icon.
	/// </summary>
	[SerializeField]
	private Image m_icon;
	/// <summary>
	/// The buy button.
	/// </summary>
	[SerializeField]
	private Button m_buyButton;
	/// <summary>
	/// The sell button.
	/// </summary>
	[SerializeField]
	private Button m_sellButton;
	/// <summary>
	/// The buy button text.
	/// </summary>
	[SerializeField]
	private Text m_buyButtonText;
	/// <summary>
	/// The sell button text.
	/// </summary>
	[SerializeField]
	private Text m_sellButtonText;

	/// <summary>
	/// The success fx.
	/// </summary>
	[SerializeField]
	private AudioClip m_successFx;

	/// <summary>
	/// 가격 갱신 시간.
	/// </summary>
	[SerializeField]
	private float m_earningRefreshTime = 1.0f;
	/// <summary>
	/// 남은 가격 갱신 시간.
	/// </summary>
	private float m_remainEarningRefreshTime = 0;

	/// <summary>
	/// 인게임 화폐 단위.
	/// </summary>
	private string m_moneyUnit = null;

	//=========================================================================
	// MonoBehaviour's functions
	//=========================================================================

	protected void Awake()
	{
		// Cached once here so that Refresh, which runs every frame, does not look the unit up each
		// time.
		m_moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");
		m_sellButtonText.text = DDLocalizationManager.GetText("Common.Sell");
	}

	/// <summary>
	/// Refresh is called every frame whether or not the countdown wrapped, so the buttons follow
	/// TotalMoney changes at once.
	/// </summary>
	private void Update()
	{
		m_remainEarningRefreshTime -= Time.deltaTime;

		if (m_remainEarningRefreshTime < 0)
		{
			m_remainEarningRefreshTime = m_earningRefreshTime;
		}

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
		// idx must be a valid CompanyTypes value and lie within IconCompanyList, or the icon
		// lookup below throws.
		m_companyType = (CompanyTypes)idx;
		m_info = DDUpgradeDataManager.GetCompanyInfo(m_companyType);
		m_icon.sprite = DDIconManager.Instance.IconCompanyList[idx];
	}

	/// <summary>
	/// 전체 갱신.
	/// </summary>
	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("Company." + m_companyType.ToString() + ".Name");
		m_orgPriceText.text = DDLocalizationManager.GetText("CompanyPanel.BoughtPrice") + " : " + DDUtil.GetKoreanAmountString(DDUpgradeDataManager.GetCompanyInfo(m_companyType).BasePrice) + m_moneyUnit;

		// An owned company shows only the sell button and its price texts. An unowned one shows
		// only the buy button, labelled with its base price.
		if (DDPlayerData.CompanyBoughtList[(int)m_companyType])
		{
			m_lockIcon.enabled = false;
			m_lockedText.text = string.Empty;

			m_titleText.enabled = true;
			m_orgPriceText.enabled = true;
			m_currentPriceText.enabled = true;
			m_icon.enabled = true;

			m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
			m_buyButton.gameObject.SetActive(false);
			m_sellButton.gameObject.SetActive(true);
		}
		else
		{
			m_lockedText.text = string.Empty;
			m_lockedText.text = string.Empty;

			m_titleText.enabled = true;
			m_orgPriceText.enabled = false;
			m_currentPriceText.enabled = false;
			m_lockIcon.enabled = false;
			m_icon.enabled = true;

			m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_buyButton.gameObject.SetActive(true);
			m_sellButton.gameObject.SetActive(false);
		}

		Refresh();
	}

	/// <summary>
	/// 갱신.
	/// </summary>
	public override void Refresh()
	{
		// Three states: owned (sell enabled, got frame), affordable (buy enabled, available
		// frame), or neither (both buttons off).
		if (DDPlayerData.CompanyBoughtList[(int)m_companyType])
		{
			m_buyButton.interactable = false;
			m_sellButton.interactable = true;

			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = true;

			m_currentPriceText.text = DDLocalizationManager.GetText("CompanyPanel.CurrentPrice") + " : " + DDUtil.GetKoreanAmountString(DDPlayerData.CompanyCurrentPriceList[(int)m_companyType]) + m_moneyUnit;
		}
		else
		{
			// Equal money counts as affordable, e.g. 1000 money buys a company priced at 1000.
			if (DDPlayerData.TotalMoney >= m_info.BasePrice)
			{
				m_buyButton.interactable = true;
				m_sellButton.interactable = false;

				m_availableFrameImage.enabled = true;
				m_gotFrameImage.enabled = false;
			}
			else
			{
				m_buyButton.interactable = false;
				m_sellButton.interactable = false;

				m_availableFrameImage.enabled = false;
				m_gotFrameImage.enabled = false;
			}
		}
	}

	/// <summary>
	/// Buies the button clicked.
	/// </summary>
	public void OnBuyButtonClicked()
	{
		// Money is taken before ownership is recorded, and both are saved together. RefreshAll
		// then redraws every row, since affordability changes across the whole list.
		DDPlayerData.ReduceMoney(m_info.BasePrice);
		DDPlayerData.BuyCompany(m_companyType);
		DDPlayerData.SaveToPrefs();

		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}

	public void OnSellButtonClicked()
	{
		// The sale pays the current price from CompanyCurrentPriceList, not BasePrice, so the
		// amount can differ from what was paid.
		DDPlayerData.AddMoney(DDPlayerData.CompanyCurrentPriceList[(int)m_companyType]);
		DDPlayerData.SellCompany(m_companyType);
		DDPlayerData.SaveToPrefs();

		DDMainScene.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}
}
