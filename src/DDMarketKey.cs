/*
 * Key pairing a market type with a sales country, compared by value. Equals matches two keys with
 * the same pair, and GetHashCode agrees with it, so separately built keys find the same Dictionary
 * or Hashtable entry.
 */
using System;

[Serializable]
public class DDMarketKey {
    private MarketTypes m_marketType;
    private SalesCountryTypes m_countryType;

    public DDMarketKey(MarketTypes marketType, SalesCountryTypes countryType) {
        m_marketType = marketType;
        m_countryType = countryType;
    }

    public MarketTypes MarketType {
        get {
            return m_marketType;
        }
    }

    public SalesCountryTypes CountryType {
        get {
            return m_countryType;
        }
    }

    public override bool Equals (object otherObj) {
        DDMarketKey other = otherObj as DDMarketKey;
        
        if (other == null) {
            return false;
        }
                
        return (
            (m_marketType == other.m_marketType) && 
            (m_countryType == other.m_countryType));
    }

    /// <summary>
    /// XOR of the two enum hashes; pairs that collide are still told apart by Equals.
    /// </summary>
    public override int GetHashCode() {
        return 
            m_marketType.GetHashCode() ^
            m_countryType.GetHashCode();
    }
}
