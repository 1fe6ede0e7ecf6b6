/// <summary>
/// PC방 정보
/// </summary>
public class DDCyberCafeInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public System.Numerics.BigInteger BaseEarningPerSec { get; set; }
}
