/// <summary>
/// Rage upgrade rules: GetRageTime is BaseTime plus AdditionalTimePerLevel per level.
/// GetLevelUpPrice multiplies BasePrice by (2 + level × PriceIncreaseSaltValue) for each level from
/// the target down to 1, so base 100, salt 0.1, target 2 gives 220 then 462; negative targets cost
/// 0.
/// </summary>
public class DDRageInfo {
    public long BasePrice         {get; set;}
    public long BaseIncreasePrice {get; set;}
    
    public float PriceIncreaseSaltValue {get; set;}
    
    public float BaseTime {get; set;}
    public float AdditionalTimePerLevel {get; set;}

    public float GetRageTime(int level)
    {
        return BaseTime + level * AdditionalTimePerLevel;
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
