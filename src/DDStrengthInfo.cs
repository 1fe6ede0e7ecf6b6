/// <summary>
/// Strength upgrade rules: GetBonusRate grows linearly from BaseBonusRate by
/// AdditionalBonusRatePerLevel. GetLevelUpPrice compounds BasePrice by a factor of (2 + level ×
/// PriceIncreaseSaltValue) at each level down to 1, truncating to long per step; target 0 returns
/// BasePrice and negative targets return 0.
/// </summary>
public class DDStrengthInfo {
    public long BasePrice         {get; set;}
    public long BaseIncreasePrice {get; set;}
    
    public float PriceIncreaseSaltValue {get; set;}
    
    public float BaseBonusRate {get; set;}
    public float AdditionalBonusRatePerLevel {get; set;}

    public float GetBonusRate(int level)
    {
        return BaseBonusRate + level * AdditionalBonusRatePerLevel;
    }
    
    public long GetLevelUpPrice(int targetLevel) 
    {
        if (targetLevel > -1)
        {
            return RecursiveSumLevelUpPrice(targetLevel, BasePrice);
        }
        
        return 0;
    }
    
    private long RecursiveSumLevelUpPrice(int level, long value)
    {
        if (level == 0)
        {
            return value;
        }
        
        return RecursiveSumLevelUpPrice(level - 1, (long)(value + (level * PriceIncreaseSaltValue + 1.0f) * value));
    }
}
