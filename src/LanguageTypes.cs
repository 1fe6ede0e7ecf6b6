/// <summary>
/// 언어
/// </summary>
public enum LanguageTypes
{
    Korean
}
