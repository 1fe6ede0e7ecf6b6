/// <summary>
/// 업적 확인 방식: 누적, 최고값 유지
/// </summary>
public enum AchievementCheckTypes
{
    Accumulate,
    Max
}
