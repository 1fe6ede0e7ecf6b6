using System.Numerics;

/// <summary>
/// 유틸리티
/// </summary>
public static class DDUtil
{
    /// <summary>
    /// 만 단위 한국어 금액 단위
    /// </summary>
    private static readonly string[] m_koreanUnitList = { "", "만", "억", "조", "경", "해", "자", "양", "구", "간" };

    /// <summary>
    /// 한국어 금액 문자열: 가장 큰 두 단위까지 표시 (예: 123456789 → "1억 2345만")
    /// </summary>
    public static string GetKoreanAmountString(BigInteger amount)
    {
        string sign = amount < 0 ? "-" : string.Empty;
        amount = BigInteger.Abs(amount);

        if (amount < 10000)
        {
            return sign + amount.ToString();
        }

        int unitIndex = 0;
        BigInteger top = amount;
        BigInteger lower = 0;
        while (top >= 10000 && unitIndex < m_koreanUnitList.Length - 1)
        {
            lower = top % 10000;
            top /= 10000;
            unitIndex++;
        }

        string text = top.ToString() + m_koreanUnitList[unitIndex];
        if (lower > 0)
        {
            text += " " + lower.ToString() + m_koreanUnitList[unitIndex - 1];
        }

        return sign + text;
    }
}
