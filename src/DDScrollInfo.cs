/// <summary>
/// Scroll upgrade rules: GetScrollTime adds AdditionalTimePerLevel per level to BaseTime, and
/// GetAdditionalAttackPowerRate returns BaseAdditionalAttackPowerRate for every level.
/// GetLevelUpPrice multiplies BasePrice by (2 + level × PriceIncreaseSaltValue) for each level from
/// the target down to 1, truncating to long each step; a negative target costs 0.
/// </summary>
public class DDScrollInfo {
    public long BasePrice         {get; set;}
    public long BaseIncreasePrice {get; set;}
    
    public float PriceIncreaseSaltValue {get; set;}
    
    public float BaseTime {get; set;}
    public float AdditionalTimePerLevel {get; set;}
    public float BaseAdditionalAttackPowerRate {get; set;}

    public long GetLevelUpPrice(int targetLevel) 
    {
        if (targetLevel > -1) {
            return RecursiveSumLevelUpPrice(targetLevel, BasePrice);
        }
        
        return 0;
    }
    
    private long RecursiveSumLevelUpPrice(int level, long value) {
        if (level == 0) {
            return value;
        }
        
        return RecursiveSumLevelUpPrice(level - 1, (long)(value + (level * PriceIncreaseSaltValue + 1.0f) * value));
    }
    
    public float GetScrollTime(int level) {
        return BaseTime + level * AdditionalTimePerLevel;
    }
    
    public float GetAdditionalAttackPowerRate(int level) {
        return BaseAdditionalAttackPowerRate;
    }
}
