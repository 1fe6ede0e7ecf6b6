/// <summary>
/// 부스터 타입: 치킨(초고속 터치), 피자, 짜장, 핫윙, 짬뽕의 다섯 슬롯
/// </summary>
public enum BoosterTypes
{
    RapidTap = 0,
    MouseBattery = RapidTap,
    TapEarningBooster,
    SecEarningBooster,
    SuperTapEarningBooster,
    CoinEarningBooster = SuperTapEarningBooster,
    SuperSecEarningBooster,
    MediaEarningBooster = SuperSecEarningBooster,
    MaxCount
}
