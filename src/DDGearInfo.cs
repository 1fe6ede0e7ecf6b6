/// <summary>
/// 장비 정보
/// </summary>
public class DDGearInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public int EffectRate { get; set; }
}
