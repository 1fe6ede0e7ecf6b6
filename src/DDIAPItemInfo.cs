/*
 * Serializable catalog entry for one in-app product, edited in the Inspector. It holds the shared
 * product id, the per-store ids and product types, the base and extra amounts granted, an icon,
 * and the price reported to analytics. Only m_iapItemRemoteTitle changes at runtime;
 * DDIAPManager.GetProductList fills it from the store's localized title.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class DDIAPItemInfo {
	public string IAPItemId { get { return m_iapItemId; } }
	public string m_iapItemRemoteTitle { get; set; }
	public ProductType GooglePlayIAPProductType { get { return m_googlePlayIAPProductType; } }
	public ProductType IOSIAPProductType { get { return m_appStoreIAPProductType; } }
	public string GooglePlayIAPItemId { get { return m_googlePlayIAPItemId; } }
	public string AppstoreIAPItemId { get { return m_appstoreIAPItemId; } }
	/// <summary>
	/// DDIAPManager grants the sum of base and extra amount, either as gems or as seconds of
	/// earnings.
	/// </summary>
	public int IAPItemBaseAmount { get { return m_iapItemBaseAmount; } }
	public int IAPItemExtraAmount { get { return m_iapItemExtraAmount; } }
	public Sprite IAPItemIcon { get { return m_iapItemIcon; } }
	public decimal IAPItemPriceForLog { get { return m_iapItemPriceForLog; } }

	[SerializeField]
	private string m_iapItemId;
	[SerializeField]
	private ProductType m_googlePlayIAPProductType;
	[SerializeField]
	private ProductType m_appStoreIAPProductType;
	[SerializeField]
	private string m_googlePlayIAPItemId;
	[SerializeField]
	private string m_appstoreIAPItemId;
	[SerializeField]
	private int m_iapItemBaseAmount;
	[SerializeField]
	private int m_iapItemExtraAmount;
	[SerializeField]
	private Sprite m_iapItemIcon;
	[SerializeField]
	private decimal m_iapItemPriceForLog;
}
