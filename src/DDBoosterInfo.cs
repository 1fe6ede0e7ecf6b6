/// <summary>
/// 부스터 정보
/// </summary>
public class DDBoosterInfo
{
    public int Price { get; set; }
    public int EffectValue { get; set; }
    public float Time { get; set; }
}
