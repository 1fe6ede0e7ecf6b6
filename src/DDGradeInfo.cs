/// <summary>
/// 등급 정보
/// </summary>
public class DDGradeInfo
{
    public int NeededHeroLevel { get; set; }
    public int BoosterRate { get; set; }
}
