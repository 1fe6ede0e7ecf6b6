/// <summary>
/// GA 이벤트 카테고리
/// </summary>
public enum GACategoryCodes
{
    Main,
    Hero,
    Supporter,
    Achievement,
    Ad,
    IAP
}
