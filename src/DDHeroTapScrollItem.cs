/*
 * A scroll row for leveling up the hero. RefreshAll fills the title, the per-tap earning and the
 * next level-up price. Refresh turns the level-up button on only when it can be afforded and the
 * hero is below max level. A click spends the price, levels up, saves and redraws the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDHeroTapScrollItem : DDScrollItem {
	
	[SerializeField] Text m_titleText;
	[SerializeField] Text m_descText;
	[SerializeField] Button m_levelUpButton;
	[SerializeField] Text m_priceText;

	public override void SetInfo(int idx)
	{

	}

	public override void RefreshAll()
	{
		// The title shows the current level plus one, so level 0 appears as 1.
		m_titleText.text = string.Format(DDLocalizationManager.GetText("HeroPanel.Title"), DDPlayerData.CurrentHeroLevel + 1);
		// The earning per tap is rounded up to a whole number for display, so 2.1 shows as 3.
		m_descText.text = string.Format(DDLocalizationManager.GetText("HeroPanel.Earning"), (long)Mathf.Ceil(DDUpgradeDataManager.GetHeroEarningPerTap((int)DDPlayerData.CurrentHeroLevel)));
		m_priceText.text = DDUtil.GetKoreanAmountString(DDPlayerData.NextHeroLevelUpPrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
		m_levelUpButton.gameObject.SetActive(true);

		Refresh ();
	}

	public override void Refresh()
	{
		// Equal money is enough, so the button is enabled when money exactly matches the price and
		// the hero is below the max level.
		if ( !DDPlayerData.IsHeroMaxLevel() && DDPlayerData.TotalMoney >= DDPlayerData.NextHeroLevelUpPrice )
		{
			m_levelUpButton.interactable = true;
		}
		else
		{
			m_levelUpButton.interactable = false;
		}
	}

	public void OnLevelUpButtonClicked()
	{
		// This handler does not check money itself. It relies on the button being interactable
		// only when Refresh found enough money. RefreshAll afterwards redraws the new level and
		// price.
		DDPlayerData.ReduceMoney(DDPlayerData.NextHeroLevelUpPrice);
		DDPlayerData.LevelUpHero();
		DDPlayerData.SaveToPrefs();
		RefreshAll();
	}

}
