/*
 * A store row for one in-app purchase. Callers set IAPItemId and fill the icon, amount and price
 * through the exposed getters, and the buy button passes that id to the IAP manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDIAPScrollItem : MonoBehaviour {
	
	public string IAPItemId { get; set; }

	[SerializeField] Image m_iconImage;
	public Image IconImage { get { return m_iconImage; } }

	[SerializeField] Text m_amountText;
	public Text AmountText { get { return m_amountText; } }

	[SerializeField] Text m_priceText;
	public Text PriceText { get { return m_priceText; } }

	[SerializeField] AudioClip m_clickFx;

	public void OnBuyButtonClicked()
	{
		// If the id is unset or empty, the click does nothing.
		if ( string.IsNullOrEmpty(IAPItemId) == false )
		{
			DDIAPManager.Instance.BuyProductID(IAPItemId);
		}
	}

}
