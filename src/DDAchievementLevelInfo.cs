/// <summary>
/// 업적 단계 정보
/// </summary>
public class DDAchievementLevelInfo
{
    public long GoalValue { get; set; }
    public int RewardValue { get; set; }
}
