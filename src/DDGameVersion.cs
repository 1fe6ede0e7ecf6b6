/// <summary>
/// 게임 버전 정보
/// </summary>
public class DDGameVersion
{
    public string Version { get; set; }
}
