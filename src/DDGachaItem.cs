/*
 * Shows a gacha prize as a label plus an icon. Gold and super gem use sprites assigned in the
 * inspector, while goods take the sprite at the goods type's index in DDGoodsManager's list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 가챠 상품 표시 (골드, 슈퍼 보석, 굿즈)
/// </summary>
public class DDGachaItem : MonoBehaviour
{
    [SerializeField]
    private Image m_iconImage;

    [SerializeField]
    private Text m_labelText;

    [SerializeField]
    private Sprite m_goldSprite;

    [SerializeField]
    private Sprite m_superGemSprite;

    public void SetInfo(GachaItemTypes gachaItemType, string label, GoodsTypes goodsType)
    {
        m_labelText.text = label;

        switch (gachaItemType)
        {
            case GachaItemTypes.GachaItemGold:
                m_iconImage.sprite = m_goldSprite;
                break;
            case GachaItemTypes.GachaItemSuperGem:
                m_iconImage.sprite = m_superGemSprite;
                break;
            case GachaItemTypes.GachaItemGoods:
                // goodsType is used only in this branch; any other gacha type leaves the current
                // sprite unchanged.
                m_iconImage.sprite = DDGoodsManager.Instance.GoodsSpriteList[(int)goodsType];
                break;
        }
    }
}
