/// <summary>
/// Weapon upgrade rules: GetEarning adds (long)(level² × EarningSaltValue) to BaseEarning, so level
/// 3 with salt 2 gives BaseEarning + 18. GetLevelUpPrice multiplies BasePrice by (2 + level ×
/// PriceIncreaseSaltValue) for each level from the target down to 1, truncating per step; negative
/// targets cost 0.
/// </summary>
public class DDWeaponInfo {
    public long BasePrice         {get; set;}
    public long BaseIncreasePrice {get; set;}
    
    public float PriceIncreaseSaltValue {get; set;}
    
    public long BaseEarning         {get; set;}
    public float EarningSaltValue {get; set;}

    public long GetEarning(int level) {
        return (long)(level * level * EarningSaltValue) + BaseEarning;
    }

    // GetPrice
    public long GetLevelUpPrice(int targetLevel) {
        if (targetLevel > -1)
        {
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
}
