/// <summary>
/// 리그 정보
/// </summary>
public class DDLeagueInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public System.Numerics.BigInteger BaseEarningPerSec { get; set; }
}
