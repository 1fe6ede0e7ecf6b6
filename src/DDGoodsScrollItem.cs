/*
 * A scroll row for one goods entry. SetInfo turns the row index into a goods type, and RefreshAll
 * draws either a bought look (normal frame, icon from the goods manager's sprite list, localized
 * name, count) or a locked look (lock frame, hidden icon, blank texts). It then calls Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDGoodsScrollItem : DDScrollItem {

	GoodsTypes m_goodsType;
	DDGoodsInfo m_info;

	[SerializeField] Text m_titleText;
	[SerializeField] Text m_countText;
	[SerializeField] Text m_descText;

	[SerializeField] Image m_frame;
	[SerializeField] Image m_icon;

	[SerializeField] Sprite m_lockFrameSprite;
	[SerializeField] Sprite m_normalFrameSprite;

	[SerializeField] AudioClip m_successFx;

	public override void SetInfo(int idx)
	{
		// The index must be a valid GoodsTypes value, because RefreshAll uses it to index the
		// sprite list and the count list.
		m_goodsType = (GoodsTypes)idx;
	}

	public override void RefreshAll()
	{
		if ( DDPlayerData.IsGoodsBought(m_goodsType) )
		{
			m_frame.sprite = m_normalFrameSprite;
			m_icon.enabled = true;
			m_icon.sprite = DDGoodsManager.Instance.GoodsSpriteList[(int)m_goodsType];
			m_titleText.text = DDLocalizationManager.GetText("Goods." + m_goodsType.ToString() + ".Name");			
			// The count appears only when above one: a count of 1 leaves the text blank, and a
			// count of 3 shows "3".
			if ( DDPlayerData.GoodsCountList[(int)m_goodsType] > 1 )
			{
				m_countText.text = DDPlayerData.GoodsCountList[(int)m_goodsType].ToString();
			}
			else
			{
				m_countText.text = string.Empty;
			}
		}
		else
		{
			m_frame.sprite = m_lockFrameSprite;
			m_icon.enabled = false;
			m_titleText.text = string.Empty;
			m_countText.text = string.Empty;
		}

		Refresh();
	}

	public override void Refresh()
	{

	}	

}
