/*
 * Checks the number rules directly through DDUpgradeDataManager and DDPlayerData.CalculateAll,
 * with the data tables loaded by Game.StartMain.
 */
using Xunit;

/// <summary>The rules the jobs rest on: prices, grades, the earning formula.</summary>
public class RuleTests
{
    /// <summary>
    /// The price is 10 at level 0, 11 at level 1 and 25 at level 11. Per-tap earning is the level
    /// plus one, so level 4 earns 5.
    /// </summary>
    [Fact]
    public void HeroLevelUpPriceGrowsByTheRateInHundredThousandthsWithIntegerDivision()
    {
        Game.StartMain();
        Assert.Equal(10, (int)DDUpgradeDataManager.GetHeroLevelUpPrice(0));
        Assert.Equal(11, (int)DDUpgradeDataManager.GetHeroLevelUpPrice(1));
        Assert.Equal(25, (int)DDUpgradeDataManager.GetHeroLevelUpPrice(11));
        Assert.Equal(5, DDUpgradeDataManager.GetHeroEarningPerTap(4));
    }

    /// <summary>
    /// Grade 1 starts at level 100 and grade 2 at level 200. Level 499 is the last grade, so
    /// NextGradeUpLevel is -1.
    /// </summary>
    [Fact]
    public void GradeStartsAtItsNeededLevelAndTheLastGradeHasNoNext()
    {
        Game.StartMain();
        Assert.Equal(0, DDUpgradeDataManager.GetGradeByHeroLevel(99));
        Assert.Equal(1, DDUpgradeDataManager.GetGradeByHeroLevel(100));
        Assert.Equal(1, DDUpgradeDataManager.GetGradeByHeroLevel(199));
        Assert.Equal(2, DDUpgradeDataManager.GetGradeByHeroLevel(200));

        DDPlayerData.CurrentHeroLevel = 499;
        DDPlayerData.CalculateAll();
        Assert.True(DDPlayerData.IsMaxGrade());
        Assert.Equal(-1, DDPlayerData.NextGradeUpLevel);
    }

    /// <summary>
    /// Tap earning is 101 * 2 (grade) * 3 (gears) = 606. Media level 0 doubles the per-second rate
    /// from 4 to 8.
    /// </summary>
    [Fact]
    public void CalculateAllMultipliesTapEarningByGearAndGradeAndSecEarningByMedia()
    {
        Game.StartMain();
        DDPlayerData.CurrentHeroLevel = 100;                      // earning 101, grade 1 (x2)
        DDPlayerData.CurrentGearLevel = 2;                        // three gears of rate 1: x3
        for (int i = 0; i < 4; i++) DDPlayerData.LevelUpSupporter(SupporterTypes.Supporter00);   // level 3: 1 + 1*1*3 = 4 a second
        DDPlayerData.CalculateAll();
        Assert.Equal(606, (int)DDPlayerData.TotalEarningPerTapWithoutBooster);
        Assert.Equal(4, (int)DDPlayerData.TotalEarningPerSecWithoutBooster);

        DDPlayerData.CurrentMediaLevel = 0;                       // media rate 2
        DDPlayerData.CalculateAll();
        Assert.Equal(8, (int)DDPlayerData.TotalEarningPerSecWithoutBooster);
    }
}
