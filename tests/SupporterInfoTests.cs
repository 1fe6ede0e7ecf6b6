using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SupporterInfoTests
{
    [Fact]
    public void EarningGrowsByRatePerLevelAndPriceCompoundsInWholePercent()
    {
        // Expected values fit 5 * (1 + 2 * 3) = 35 for earning and 1000 * 1.15^level for price,
        // with the 0.155 rate counted as a whole 15 percent.
        DDSupporterInfo info = new DDSupporterInfo { BaseEarning = 5, AdditionalEarningRatePerLevel = 2, BasePrice = 1000, AdditionalPriceUpRatePerLevel = 0.155f };

        Assert.Equal(35, (int)info.GetEarningPerSec(3));
        Assert.Equal(1000, (int)info.GetLevelUpPrice(0));
        Assert.Equal(1150, (int)info.GetLevelUpPrice(1));
        // 1000 * 1.15 * 1.15 = 1322.5, which the int cast cuts to 1322.
        Assert.Equal(1322, (int)info.GetLevelUpPrice(2));
        // A negative level is expected to cost zero.
        Assert.Equal(0, (int)info.GetLevelUpPrice(-1));
    }
}
