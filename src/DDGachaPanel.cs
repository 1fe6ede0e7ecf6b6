/*
 * Runs a gem-priced draw of several hidden prizes. Activate resets and animates the closed
 * buttons. The first click rolls and awards every prize at once and charges the gems. Each click
 * then reveals one prize with an effect, a sound and a scale tween. m_isFirstGachaOpened makes the
 * roll and the charge happen once per activation. When no closed button remains, the complete
 * button appears, and clicking it reports the score and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Numerics;
using Vector3 = UnityEngine.Vector3;
using DG.Tweening;

public class DDGachaPanel : DDPanel
{
	[SerializeField] int m_gachaItemCount = 3;

	GachaItemTypes[] m_gachaItemTypeList;

	[SerializeField] Button[] m_gachaButtonList;
	[SerializeField] DDGachaItem[] m_gachaItemList;
	[SerializeField] GameObject m_exitButton;
	[SerializeField] GameObject m_completeButton;

	[SerializeField] iTween.EaseType m_appearEaseType;
	[SerializeField] float m_appearTime;
	[SerializeField] float m_appearStartScale;
	[SerializeField] float m_appearEndScale;

	[SerializeField] Text m_commentText;

	bool m_isFirstGachaOpened;

	[SerializeField] AudioClip m_gachaOpenFx;

	public static DDGachaPanel Instance;

	protected void Awake()
	{
		base.Awake();

		Instance = this;

		// Length comes from m_gachaItemCount, which GetGacha also loops over, so the item and
		// button arrays need at least that many entries.
		m_gachaItemTypeList = new GachaItemTypes[m_gachaItemCount];
	}

	public override void Activate()
	{
		base.Activate();

		m_exitButton.SetActive(true);
		m_completeButton.SetActive(false);

		m_commentText.enabled = true;

		for (int i = 0; i < m_gachaButtonList.Length; i++)
		{
			m_gachaItemList[i].gameObject.SetActive(false);
			m_gachaButtonList[i].gameObject.SetActive(true);

			// Each button is placed at local y 130 and then tweened in from y 160 with an elastic
			// ease.
			m_gachaButtonList[i].transform.localPosition = new Vector3(m_gachaButtonList[i].transform.localPosition.x, 130, m_gachaButtonList[i].transform.localPosition.z);
			iTween.MoveFrom(m_gachaButtonList[i].gameObject, iTween.Hash("y", 160, "easetype", iTween.EaseType.easeOutElastic, "islocal", true, "time", 0.5f));
		}

		m_isFirstGachaOpened = false;

		// With the test flag on, every slot is clicked in turn, and the first of those clicks
		// rolls and charges as usual.
		if (DDGameManager.Instance.AutoOpenGachaForTest)
		{
			for (int i = 0; i < m_gachaItemCount; i++)
			{
				OnGachaButtonClicked(i);
			}
		}
	}

	void GetGacha()
	{
		for (int i = 0; i < m_gachaItemCount; i++)
		{
			int r = UnityEngine.Random.Range(0, 100);
			// One roll of 0 to 99 picks the category. Below the first threshold gives gold.
			// Otherwise, below the second threshold gives super gems, so the second value is a
			// cumulative bound. Anything else gives goods.
			if (r < DDGameManager.Instance.GachaPercentageList[0])			// Gold
			{
				BigInteger goldAmount = 0;
				int goldMultiply = 0;
				string label = string.Empty;

				r = UnityEngine.Random.Range(0, 100);
				// Each of the five multipliers has a 20 in 100 chance.
				if (r < 20)			// 0 ~ 19
				{
					goldMultiply = 400;
				}
				else if (r < 40)	// 20 ~ 39
				{
					goldMultiply = 800;
				}
				else if (r < 60)	// 40 ~ 59
				{
					goldMultiply = 1000;
				}
				else if (r < 80)	// 60 ~ 79
				{
					goldMultiply = 1500;
				}
				else				// 80 ~ 99
				{
					goldMultiply = 2000;
				}

				// Gold equals per-tap earning without booster times the multiplier, so 50 per tap
				// and a roll of 65 give 50 × 1500 = 75000.
				goldAmount = DDPlayerData.TotalEarningPerTapWithoutBooster * goldMultiply;

				DDPlayerData.AddMoney(goldAmount);
				m_gachaItemTypeList[i] = GachaItemTypes.GachaItemGold;
				m_gachaItemList[i].SetInfo(m_gachaItemTypeList[i], string.Format("{0}원", DDUtil.GetKoreanAmountString(goldAmount)), GoodsTypes.Goods00);
			}
			else if (r < DDGameManager.Instance.GachaPercentageList[1])		// SuperGem
			{
				int superGemAmount = 0;

				r = UnityEngine.Random.Range(0, 100);
				// Counts 1 to 5 come with chances of 75, 15, 5, 2 and 3 in 100.
				if (r < 75)			// 0 ~ 74
				{
					superGemAmount = 1;
				}
				else if (r < 90)	// 75 ~ 89
				{
					superGemAmount = 2;
				}
				else if (r < 95)	// 90 ~ 94
				{
					superGemAmount = 3;
				}
				else if (r < 97)	// 95 ~ 96
				{
					superGemAmount = 4;
				}
				else				// 97 ~ 99
				{
					superGemAmount = 5;
				}

				DDPlayerData.AddSuperGem(superGemAmount);
				m_gachaItemTypeList[i] = GachaItemTypes.GachaItemSuperGem;
				m_gachaItemList[i].SetInfo(m_gachaItemTypeList[i], string.Format("x {0}개", superGemAmount), GoodsTypes.Goods00);
			}
			else															// Goods
			{
				m_gachaItemTypeList[i] = GachaItemTypes.GachaItemGoods;
				// The integer overload of Random.Range excludes its maximum, so goods indices run
				// from 0 to 134.
				GoodsTypes goodsType = (GoodsTypes)UnityEngine.Random.Range(0, 135);
				m_gachaItemList[i].SetInfo(m_gachaItemTypeList[i], DDLocalizationManager.GetText("Goods." + goodsType.ToString() + ".Name"), goodsType);

				// The prize is granted through the goods panel's buy handler with the chosen
				// index.
				DDGoodsPanel.Instance.OnBuyGoodsButtonClicked((int)goodsType);
			}
		}
	}

	public void OnGachaButtonClicked(int idx)
	{
		if (!m_isFirstGachaOpened)
		{
			m_isFirstGachaOpened = true;
			GetGacha();

			// The gems are deducted after rolling and saved together with the awarded prizes.
			DDPlayerData.ReduceGem(DDGameManager.Instance.GachaPrice);
			DDPlayerData.SaveToPrefs();
			DDMainScene.Instance.RefreshAllUI();
		}

		m_exitButton.SetActive(false);
		m_gachaButtonList[idx].gameObject.SetActive(false);
		DDEffectPool.Instance.GetEffect(EffectCodes.GachaOpen).Place(m_gachaButtonList[idx].transform.position).Reset().TakeOff();
		DDSoundManager.Instance.PlayFx(m_gachaOpenFx);

		m_gachaItemList[idx].gameObject.SetActive(true);
		m_gachaItemList[idx].transform.localScale = Vector3.one * m_appearStartScale;
		iTween.ScaleTo(m_gachaItemList[idx].gameObject, iTween.Hash("scale", Vector3.one * m_appearEndScale, "islocal", true, "easetype", m_appearEaseType, "time", m_appearTime));

		DDMainScene.Instance.RefreshAllUI();

		// The draw counts as finished only when every button in m_gachaButtonList is inactive.
		bool isAllGachaOpened = true;

		for (int i = 0; i < m_gachaButtonList.Length; i++)
		{
			if (m_gachaButtonList[i].gameObject.activeSelf)
			{
				isAllGachaOpened = false;
			}
		}

		if (isAllGachaOpened)
		{
			m_commentText.enabled = false;
			m_completeButton.SetActive(true);
		}
	}

	public void OnCompletedButtonClicked()
	{
        DDSocialManager.Instance.ReportScore(DDPlayerData.GetMainScore());
        Deactivate();
    }
}
