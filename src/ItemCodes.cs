/// <summary>
/// 아이템 코드
/// </summary>
public enum ItemCodes
{
    LootBox,
    Gem,
    Money
}
