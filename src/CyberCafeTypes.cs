/// <summary>
/// PC방 타입
/// </summary>
public enum CyberCafeTypes
{
    CyberCafe00,
    CyberCafe01,
    CyberCafe02,
    CyberCafe03,
    CyberCafe04,
    TypeCount
}
