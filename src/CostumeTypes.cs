/// <summary>
/// 코스튬 타입 (츄리닝이 기본)
/// </summary>
public enum CostumeTypes
{
    Training,
    Suit,
    Hanbok,
    Hoodie,
    Tuxedo,
    Armor,
    TypeCount
}
