/*
 * Each test loads the test save and then drives a shop through its scroll items, where #n is the
 * item at index n - 1 of the matching data lists. Effects are checked through money, gems, goods
 * counts and earning rates in DDPlayerData, and through the text the harness shows. Several bounds
 * leave room for idle income earned between steps. Items unlock in order, and each shop refuses an
 * item whose requirement is not met.
 */
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shops, gacha, goods and loot boxes, from the test save (100만원, 50 gems, supporter 1 at Lv.4).</summary>
public class ShopTests
{
    static void StartWithTestSave()
    {
        // The short wait lets the loaded save take effect before a test reads from it.
        Game.StartMain();
        Game.Run("click DDMainPanel.OnLoadFromJsonButtonClicked", "wait 0.1");
    }

    [Fact]
    public void SupporterLevelUpTakesThePriceAndTheNextUnlocksAtTheUnlockLevel()
    {
        StartWithTestSave();
        Game.Run("click DDMainPanel.OnSupporterButtonClicked", "wait 0.1");
        // The price is read before hiring, so the check below can show that exactly that amount
        // was taken.
        BigInteger price = DDPlayerData.SupporterLevelUpPriceList[1];
        BigInteger before = DDPlayerData.TotalMoney;

        string hire = Game.Run("click DDSupporterScrollItem#2.OnLevelUpButtonClicked");
        Assert.Equal(before - price, DDPlayerData.TotalMoney);
        // A newly hired supporter starts at level 0.
        Assert.Equal(0, DDPlayerData.GetSupporterLevel(SupporterTypes.Supporter01));
        Assert.Contains("MainPanel/m_supporterList[1]: 알바생", hire);
        Assert.Contains("EffectPool/DeployedBlue/m_particle: (shown)", hire);
        // Supporter 1 gives 4 a second and the new supporter gives 6.
        Assert.Equal(4 + 6, (int)DDPlayerData.TotalEarningPerSecWithoutBooster);

        // supporter 3 waits for supporter 2 to reach NextSupporterUnlockLevel levels
        Assert.Contains("can't be pressed now", Game.Run("click DDSupporterScrollItem#3.OnLevelUpButtonClicked"));
        // After NextSupporterUnlockLevel more level-ups of supporter 2, supporter 3 can be bought,
        // and supporter 2's price has grown.
        for (int i = 0; i < DDGameManager.Instance.NextSupporterUnlockLevel; i++) Game.Run("click DDSupporterScrollItem#2.OnLevelUpButtonClicked");
        Game.Run("click DDSupporterScrollItem#3.OnLevelUpButtonClicked");
        Assert.True(DDPlayerData.IsSupporterBought(SupporterTypes.Supporter02));
        Assert.True(DDPlayerData.SupporterLevelUpPriceList[1] > price);

        // a maxed supporter cannot level
        Scenes.Set(DDGameManager.Instance, "m_supporterMaxLevel", 4);   // supporter 1 is at level 3 (Lv.4)
        // The panel is closed and opened again so its items are rebuilt using the lowered maximum
        // level.
        Game.Run("click DDMainPanel.OnSupporterButtonClicked", "click DDMainPanel.OnSupporterButtonClicked", "wait 0.1");
        Assert.Contains("can't be pressed now", Game.Run("click DDSupporterScrollItem#1.OnLevelUpButtonClicked"));
        Assert.Contains("SupporterScrollItem/m_levelUpButton/m_levelUpButtonText: MAX", Game.Show());
    }

    [Fact]
    public void GearIsBoughtInOrderAndALockedSetRefusesWithItsDialog()
    {
        StartWithTestSave();
        Game.Run("click DDMainPanel.OnGearButtonClicked", "wait 0.1");
        // Item #5 stays locked until #4 is bought, and buying #4 makes the gear level 3.
        Assert.Contains("can't be pressed now", Game.Run("click DDGearScrollItem#5.OnBuyButtonClicked"));
        string bought = Game.Run("click DDGearScrollItem#4.OnBuyButtonClicked");
        Assert.Equal(3, (int)DDPlayerData.CurrentGearLevel);
        Assert.Contains("m_room00NewGearList[3]: 장비 1-4", bought);
        Assert.Equal(99 * 4, (int)DDPlayerData.TotalEarningPerTapWithoutBooster);   // hero earning 99, four gears

        // Set 1 is refused while set 0 is incomplete, and the current set stays at 0.
        Assert.Contains("1세트 장비를 모두 모아야 합니다.", Game.Run("click DDGearPanel.OnSetButtonClicked 1"));
        Assert.Equal(0, DDPlayerManager.Instance.CurrentGearSet);

        // With two fewer than a full set owned, item #20 is the set's last gear, and buying it
        // opens set 2.
        DDPlayerData.CurrentGearLevel = DDGameManager.GearCountPerSet - 2;
        Game.Run("click DDGearPanel.OnSetButtonClicked 0", "wait 0.1");
        Assert.Contains("2세트가 열렸습니다!", Game.Run("click DDGearScrollItem#20.OnBuyButtonClicked"));
        Game.Run("click DDDialogPanel.OnOkButtonClicked", "click DDGearPanel.OnSetButtonClicked 1");
        Assert.Equal(1, DDPlayerManager.Instance.CurrentGearSet);
    }

    [Fact]
    public void CostumeBoughtIsWornAndAnotherOwnedOneCanBeEquipped()
    {
        StartWithTestSave();
        float interval = DDPlayerData.AutoTapIntervalTime;
        Game.Run("click DDMainPanel.OnCostumeButtonClicked", "wait 0.1");
        Assert.Contains("can't be pressed now", Game.Run("click DDCostumeScrollItem#3.OnBuyButtonClicked"));
        string bought = Game.Run("click DDCostumeScrollItem#2.OnBuyButtonClicked");
        Assert.Contains("Hero/m_costumeList[1]: 정장", bought);
        Assert.Contains("Hero/m_costumeList[0]: (hidden)", bought);
        // The bought costume is worn and shortens the auto-tap interval. Equipping #1 swaps back
        // to the first costume.
        Assert.True(DDPlayerData.AutoTapIntervalTime < interval);
        string equipped = Game.Run("click DDCostumeScrollItem#1.OnEquipButtonClicked");
        Assert.Contains("Hero/m_costumeList[0]: 츄리닝", equipped);
        Assert.Contains("Hero/m_costumeList[1]: (hidden)", equipped);
    }

    [Fact]
    public void PetsAndMediaAreBoughtInOrderAndRaiseTheIncome()
    {
        StartWithTestSave();
        Game.Run("click DDMainPanel.OnPetButtonClicked", "wait 0.1");
        Assert.Contains("can't be pressed now", Game.Run("click DDPetScrollItem#2.OnBuyButtonClicked"));
        Assert.Contains("MainScene/m_petList[0]: 강아지", Game.Run("click DDPetScrollItem#1.OnBuyButtonClicked"));
        // The first pet adds 5 a second to the save's 4. The first media item then doubles the
        // sum, and the pet panel is closed.
        Assert.Equal(4 + 5, (int)DDPlayerData.TotalEarningPerSecWithoutBooster);

        Game.Run("click DDMainPanel.OnMediaButtonClicked", "wait 0.1", "click DDMediaScrollItem#1.OnBuyButtonClicked");
        Assert.Equal((4 + 5) * 2, (int)DDPlayerData.TotalEarningPerSecWithoutBooster);
        Assert.True(DDPetPanel.Instance == null || !DDPetPanel.Instance.isActiveAndEnabled);
    }

    [Fact]
    public void CafeBuildsUpEarningThatTheReceiveButtonPaysAndLightsATrophy()
    {
        StartWithTestSave();
        Game.Run("click DDMainPanel.OnCyberCafeButtonClicked", "wait 0.1");
        Assert.Contains("골목 PC방을(를) 얻었습니다!", Game.Run("click DDCyberCafeScrollItem#1.OnBuyButtonClicked"));
        // After five seconds the cafe holds about 100; the range allows for timing.
        Game.Run("click DDCyberCafeGetPanel.OnOkButtonClicked", "wait 5");
        BigInteger earning = DDPlayerData.CyberCafeEarningList[0];
        Assert.InRange((int)earning, 90, 110);
        BigInteger before = DDPlayerData.TotalMoney;
        Game.Run("click DDCyberCafeScrollItem#1.OnReceiveEarningButtonClicked");
        // The result may be more than the earning because idle income also arrives. Receiving
        // empties the cafe and lights the first trophy only.
        Assert.True(DDPlayerData.TotalMoney >= before + earning);
        Assert.Equal(0, (int)DDPlayerData.CyberCafeEarningList[0]);
        Image[] trophies = (Image[])Scenes.Get(DDHeroPanel.Instance, "m_trophyIconList");
        Assert.True(trophies[0].enabled && !trophies[1].enabled);
    }

    [Fact]
    public void CompanyIsBoughtAtItsBasePriceGrowsAndSellsAtTheCurrentPrice()
    {
        StartWithTestSave();
        Game.Run("click DDMainPanel.OnCompanyButtonClicked", "wait 0.1");
        BigInteger before = DDPlayerData.TotalMoney;
        Game.Run("click DDCompanyScrollItem#1.OnBuyButtonClicked");
        BigInteger basePrice = DDUpgradeDataManager.GetCompanyInfo(CompanyTypes.Company00).BasePrice;
        // The extra 100 allows for income earned between the two reads.
        Assert.True(DDPlayerData.TotalMoney <= before - basePrice + 100);
        Game.Run("wait 4");
        BigInteger current = DDPlayerData.CompanyCurrentPriceList[0];
        // Four seconds after buying, the price has risen by 150 to 250. Selling pays at least that
        // current price.
        Assert.InRange((int)(current - basePrice), 150, 250);
        before = DDPlayerData.TotalMoney;
        Game.Run("click DDCompanyScrollItem#1.OnSellButtonClicked");
        Assert.False(DDPlayerData.IsCompanyBought(CompanyTypes.Company00));
        Assert.True(DDPlayerData.TotalMoney >= before + current);
    }

    [Fact]
    public void GachaChargesOnceShowsEachPrizeAndCountsAWonGoodsOnce()
    {
        StartWithTestSave();
        // A fixed seed makes the three prizes the same on every run.
        Random.InitState(7);
        Game.Run("click DDMainPanel.OnGachaButtonClicked");
        int gems = DDPlayerData.TotalGem;
        int superGems = DDPlayerData.TotalSuperGem;
        Game.Run("click DDGachaPanel.OnGachaButtonClicked 0", "click DDGachaPanel.OnGachaButtonClicked 1", "click DDGachaPanel.OnGachaButtonClicked 2");
        // The first box charges GachaPrice, and the next two cost nothing more.
        Assert.Equal(gems - DDGameManager.Instance.GachaPrice, (int)DDPlayerData.TotalGem);

        // the prizes as the boxes show them: a goods' name, "x n개" super gems, or money
        string[] prizes = Game.Show("DDGachaPanel").Split('\n').Where(l => l.Contains("/m_labelText: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();
        Assert.Equal(3, prizes.Length);
        Assert.Equal(prizes.Count(p => p.StartsWith("굿즈")), DDPlayerData.GoodsCountList.Sum(c => (int)c));
        // Substring(2, Length - 3) drops the leading "x " and the trailing unit, so "x 5개" gives
        // 5.
        Assert.Equal(superGems + prizes.Where(p => p.StartsWith("x ")).Sum(p => int.Parse(p.Substring(2, p.Length - 3))), (int)DDPlayerData.TotalSuperGem);
    }

    [Fact]
    public void TooFewGemsOfferTheAdAndDuplicateGoodsAreRefundedAfterTheConfirmDialog()
    {
        StartWithTestSave();
        DDPlayerData.TotalGem = 0;
        Assert.Contains("보석이 부족합니다", Game.Run("click DDMainPanel.OnGachaButtonClicked"));
        Game.Run("click DDDialogPanel.OnNoButtonClicked");

        // Three purchases of goods 3 give one kept and two duplicates.
        DDGoodsPanel.Instance.OnBuyGoodsButtonClicked(3);
        DDGoodsPanel.Instance.OnBuyGoodsButtonClicked(3);
        DDGoodsPanel.Instance.OnBuyGoodsButtonClicked(3);
        Game.Run("click DDMainPanel.OnGoodsButtonClicked", "wait 0.1");
        Assert.Contains("GoodsPanel/m_titleText: 굿즈 1 / 135", Game.Show());
        // Two duplicates at 3 gems each give 6 gems, and one copy is kept.
        Assert.Contains("개당 보석 3개에 반품할까요? (2개, 보석 6개)", Game.Run("click DDGoodsPanel.OnSellDuplicateButtonClicked"));
        Game.Run("click DDDialogPanel.OnYesButtonClicked");
        Assert.Equal(6, (int)DDPlayerData.TotalGem);
        Assert.Equal(1, (int)DDPlayerData.GoodsCountList[3]);
    }

    [Fact]
    public void TappingDropsALootBoxThatATouchOpens()
    {
        Game.StartMain();
        // Up to 40 rounds of ten taps and a half-second wait are made until a loot box is alive.
        for (int i = 0; i < 40 && DDItemPool.Instance.GetAliveItemCount(ItemCodes.LootBox) == 0; i++) Game.Run("tap 10", "wait 0.5");
        Assert.Equal(1, DDItemPool.Instance.GetAliveItemCount(ItemCodes.LootBox));
        Assert.True(DDPlayerData.TotalKillCount >= 1);
        BigInteger money = DDPlayerData.TotalMoney;
        int gems = DDPlayerData.TotalGem;
        Assert.Contains("LootBox: (closed)", Game.Run("touch 3 2"));
        // Opening the box pays either one gem or some money.
        Assert.True(DDPlayerData.TotalGem == gems + 1 || DDPlayerData.TotalMoney > money + 1);
    }
}
