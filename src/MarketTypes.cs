/// <summary>
/// 마켓 타입
/// </summary>
public enum MarketTypes
{
    Google_Play,
    App_Store
}
