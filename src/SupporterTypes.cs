/// <summary>
/// 지원병 타입
/// </summary>
public enum SupporterTypes
{
    Supporter00,
    Supporter01,
    Supporter02,
    Supporter03,
    Supporter04,
    Supporter05,
    Supporter06,
    Supporter07,
    TypeCount,
    MaxCount = TypeCount
}
