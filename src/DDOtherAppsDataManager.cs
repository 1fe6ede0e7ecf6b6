/*
 * Builds a store install address by looking up a format string keyed on market and sales country,
 * then putting the app id into its {0} slot.
 */
using System.Collections.Generic;

/// <summary>
/// 다른 앱 설치 주소 (마켓과 판매 국가별)
/// </summary>
public static class DDOtherAppsDataManager
{
    private static readonly Dictionary<DDMarketKey, string> m_installUrlFormatDict = new Dictionary<DDMarketKey, string>
    {
        { new DDMarketKey(MarketTypes.Google_Play, SalesCountryTypes.Korea), "https://play.google.com/store/apps/details?id={0}&hl=ko" },
        { new DDMarketKey(MarketTypes.Google_Play, SalesCountryTypes.Global), "https://play.google.com/store/apps/details?id={0}" },
        { new DDMarketKey(MarketTypes.App_Store, SalesCountryTypes.Korea), "https://itunes.apple.com/kr/app/id{0}" },
        { new DDMarketKey(MarketTypes.App_Store, SalesCountryTypes.Global), "https://itunes.apple.com/app/id{0}" },
    };

    public static string GetInstallUrl(string appId, MarketTypes marketType, SalesCountryTypes countryType)
    {
        // The table holds Google_Play and App_Store, each for Korea and Global; any other pair
        // throws KeyNotFoundException.
        return string.Format(m_installUrlFormatDict[new DDMarketKey(marketType, countryType)], appId);
    }
}
