/// <summary>
/// 게임 버전 정보 (DDGameManager가 필드로만 가진다)
/// </summary>
public class DDGameVersion
{
}
