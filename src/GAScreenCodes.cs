/// <summary>
/// GA 화면 코드
/// </summary>
public enum GAScreenCodes
{
    Intro,
    Main
}
