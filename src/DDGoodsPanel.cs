/*
 * Shows the goods collection popup. Start creates one scroll item per goods type under the content
 * transform, and each Open refreshes the header, the refund button and every child scroll item.
 * Buying goods and refunding duplicates both change DDPlayerData, save it to prefs, then refresh
 * the UI. A refund goes through a Yes/No dialog, and only the Yes callback changes player data.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDGoodsPanel : DDPopUpPanel
{
	public static DDGoodsPanel Instance;
	
	[SerializeField]
	private Object m_scrollItemPrefab;

	[SerializeField]
	private Transform m_contentTransform;
	
	[SerializeField]
	private Text m_titleText;
	
	[SerializeField]
	private Button m_refundButton;

	[SerializeField]
	private Text m_refundButtonText;
	
	protected void Awake()
	{
		base.Awake();
		Instance = this;
	}
	
	protected void Start()
	{
		// Item i gets index i, which OnBuyGoodsButtonClicked casts back to GoodsTypes, so the item
		// order follows the enum order up to TypeCount.
		for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
		{
			GameObject obj = (GameObject)Instantiate(m_scrollItemPrefab);
			obj.transform.SetParent(m_contentTransform);
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			
			DDGoodsScrollItem scrollItem = obj.GetComponent<DDGoodsScrollItem>();
			scrollItem.SetInfo(i);
			scrollItem.RefreshAll();
		}
	}
	
	public override void Open()
	{
		base.Open();
		RefreshAll();
	}
	
	public void RefreshAll()
	{
		m_titleText.text = string.Format(DDLocalizationManager.GetText("GoodsPanel.Title"), DDPlayerData.GetOwnedGoodsKindCount(), 135) + "\r\n" +
			string.Format(DDLocalizationManager.GetText("GoodsPanel.Desc"), DDPlayerData.AllGoodsEffectPercentage);
		
		m_refundButtonText.text = string.Format(DDLocalizationManager.GetText("GoodsPanel.RefundButtonTitle"), DDPlayerData.GetAllDuplicateGoodsCount());
		// The button is disabled when there are no duplicates, so the refund dialog cannot be
		// opened for a zero amount.
		if (DDPlayerData.GetAllDuplicateGoodsCount() > 0)
			m_refundButton.interactable = true;
		else
			m_refundButton.interactable = false;
		
		DDScrollItem[] scrollItemList = GetComponentsInChildren<DDScrollItem>();
		foreach (DDScrollItem scrollItem in scrollItemList)
		{
			scrollItem.RefreshAll();
		}
	}
	
	public void OnBuyGoodsButtonClicked(int idx)
	{
		DDPlayerData.AddGoods((GoodsTypes)idx);
		DDPlayerData.SaveToPrefs();

		RefreshAll();
	}
	
	public void OnSellDuplicateButtonClicked()
	{
		// Computed before the dialog opens, e.g. 10 gems per duplicate times 3 duplicates gives
		// 30. The Yes callback reuses this value rather than re-reading the duplicate count after
		// RefundAllDuplicateGoods has run.
		int refundValue = DDGameManager.Instance.GoodsRefundGemCount * DDPlayerData.GetAllDuplicateGoodsCount();
		
		DDDialogPanel dialog = DDDialogManager.Instance.GetDialog();
		dialog.Open(string.Empty,
			        string.Format(DDLocalizationManager.GetText("DialogPanel.DoYouWantToRefundGoods"), DDGameManager.Instance.GoodsRefundGemCount, DDPlayerData.GetAllDuplicateGoodsCount(), refundValue),
			        DDLocalizationManager.GetText("Common.Yes"), 
		            delegate()
		            {
						DDPlayerData.RefundAllDuplicateGoods();
						DDPlayerData.SaveToPrefs();
						// Refreshes the whole main scene rather than only this panel, since the
						// refund changes the gem total shown elsewhere.
						DDMainScene.Instance.RefreshAllUI();
						
						dialog.Close();
		            	DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem, refundValue, false, DDLocalizationManager.GetText("DialogPanel.RefundCompleted"), DDLocalizationManager.GetText("Common.OK"), null);
		            },
			        DDLocalizationManager.GetText("Common.No"), null, true);
	}
}
