/// <summary>
/// 가챠 상품 타입
/// </summary>
public enum GachaItemTypes
{
    GachaItemGold,
    GachaItemSuperGem,
    GachaItemGoods
}
