/// <summary>
/// 리그 타입
/// </summary>
public enum LeagueTypes
{
    League00,
    League01,
    League02,
    League03,
    League04,
    League05,
    League06,
    League07,
    League08,
    League09,
    TypeCount
}
