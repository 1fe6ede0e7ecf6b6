/// <summary>
/// 등급 (0은 효과 없음)
/// </summary>
public enum GradeTypes
{
    None = 0
}
