/// <summary>
/// 자동 게이지 (대시보드 표시용)
/// </summary>
public class DDAutoGauge : DDGauge
{
}
