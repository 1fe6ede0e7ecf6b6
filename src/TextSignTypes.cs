/// <summary>
/// 텍스트 사인 타입
/// </summary>
public enum TextSignTypes
{
    EarningText
}
