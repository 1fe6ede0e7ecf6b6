/// <summary>
/// 미디어 정보
/// </summary>
public class DDMediaInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public int EffectRate { get; set; }
}
