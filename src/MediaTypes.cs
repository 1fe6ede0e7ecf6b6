/// <summary>
/// 미디어 타입
/// </summary>
public enum MediaTypes
{
    Media00,
    Media01,
    Media02,
    Media03,
    Media04,
    TypeCount
}
