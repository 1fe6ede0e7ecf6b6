/// <summary>
/// 이펙트 코드
/// </summary>
public enum EffectCodes
{
    DeployedBlue,
    ItemGetBlue,
    GachaOpen
}
