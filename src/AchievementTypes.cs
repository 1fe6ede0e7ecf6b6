/// <summary>
/// 업적 타입 (저장 순서와 업적 데이터 순서가 같아야 함)
/// </summary>
public enum AchievementTypes
{
    TotalTapCount,
    TotalChickenCount,
    TotalPizzaCount,
    TotalZzazangCount,
    TotalAdViewCount,
    HeroLevel,
    CollectGear,
    CollectPet,
    TotalSupportersLevel,
    TypeCount
}
