/// <summary>
/// 재화 타입 (DDValueDialogPanel의 아이콘 순서)
/// </summary>
public enum CurrencyTypes
{
    Gem,
    SuperGem,
    Money
}
