using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 상점 팝업: DDIAPManager의 상품마다 DDIAPScrollItem 한 줄 (처음 열 때 만든다)
/// </summary>
public class DDShopPanel : DDPopUpPanel
{
    public static DDShopPanel Instance;

    [SerializeField]
    private Object m_scrollItemPrefab;

    [SerializeField]
    private Transform m_contentTransform;

    private bool m_isListFilled;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public override void Open()
    {
        base.Open();

        // 상점이 초기화되기 전에는 목록이 비어 있고, 다음에 열 때 채운다.
        Product[] productList = DDIAPManager.Instance.GetProductList();
        if (m_isListFilled || productList == null)
        {
            return;
        }

        foreach (Product product in productList)
        {
            foreach (DDIAPItemInfo info in DDIAPManager.Instance.m_iapItemInfoList)
            {
                if (info.IAPItemId != product.definition.id)
                {
                    continue;
                }

                GameObject obj = (GameObject)Instantiate(m_scrollItemPrefab);
                obj.transform.SetParent(m_contentTransform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;

                DDIAPScrollItem scrollItem = obj.GetComponent<DDIAPScrollItem>();
                scrollItem.IAPItemId = info.IAPItemId;
                scrollItem.IconImage.sprite = info.IAPItemIcon;
                scrollItem.AmountText.text = info.m_iapItemRemoteTitle + " " + (info.IAPItemBaseAmount + info.IAPItemExtraAmount).ToString()
                    + (info.IAPItemId.IndexOf("gem") > -1 ? DDLocalizationManager.GetText("Common.CountUnit") : DDLocalizationManager.GetText("ShopPanel.SecondsOfEarning"));
                scrollItem.PriceText.text = "$" + info.IAPItemPriceForLog.ToString();
            }
        }
        m_isListFilled = true;
    }
}
