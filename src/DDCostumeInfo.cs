/// <summary>
/// 코스튬 정보
/// </summary>
public class DDCostumeInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public int EffectRate { get; set; }
    /// <summary>
    /// Reduction rate for the auto-tap interval, kept as a float unlike the integer EffectRate.
    /// </summary>
    public float AutoTapIntervalTimeReduceRate { get; set; }
}
