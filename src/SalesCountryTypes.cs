/// <summary>
/// 판매 국가
/// </summary>
public enum SalesCountryTypes
{
    Korea,
    Global
}
