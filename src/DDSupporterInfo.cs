/// <summary>
/// Supporter upgrade rules in BigInteger arithmetic: GetEarningPerSec is BaseEarning × (1 +
/// AdditionalEarningRatePerLevel × level). GetLevelUpPrice raises BasePrice once per target level
/// by AdditionalPriceUpRatePerLevel truncated to whole percent, with integer division at each step.
/// Example: base 1000, rate 0.5, target 2 gives 1500 then 2250. Negative targets return 0.
/// </summary>
public class DDSupporterInfo {
    public SupporterTypes SupporterType { get; set; }
    
    // Upgrade fields
    public System.Numerics.BigInteger BasePrice         { get; set; }
    public float AdditionalPriceUpRatePerLevel { get; set; }
    
    // Earning field
    public System.Numerics.BigInteger BaseEarning     { get; set; }
    public int AdditionalEarningRatePerLevel { get; set; }

    public System.Numerics.BigInteger GetEarningPerSec(int level)
    {
        return BaseEarning + (BaseEarning * (System.Numerics.BigInteger)AdditionalEarningRatePerLevel * (System.Numerics.BigInteger)level);
    }
    
    // Level up price
    public System.Numerics.BigInteger GetLevelUpPrice(int targetLevel) 
    {
        if (targetLevel > -1)
        {
            return RecursiveSumLevelUpPrice(targetLevel, BasePrice);
        }
        
        return 0;
    }
    
    private System.Numerics.BigInteger RecursiveSumLevelUpPrice(int level, System.Numerics.BigInteger value) 
    {
        if (level == 0) {
            return value;
        }
        
        return RecursiveSumLevelUpPrice(level - 1, (value + (value * (System.Numerics.BigInteger)(int)(AdditionalPriceUpRatePerLevel * 100f)) / (System.Numerics.BigInteger)100));
    }
}
