/// <summary>
/// 회사 정보
/// </summary>
public class DDCompanyInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public System.Numerics.BigInteger BaseEarningPerSec { get; set; }
}
