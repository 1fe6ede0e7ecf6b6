/// <summary>
/// 영웅 정보
/// </summary>
public class DDHeroInfo
{
    public int BasePrice { get; set; }
    public int BaseEarning { get; set; }
    public int AdditionalPriceUpRatePerLevel { get; set; }
}
