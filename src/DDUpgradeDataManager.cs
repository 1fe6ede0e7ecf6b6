/*
 * Holds game balancing data in static fields: LoadData decodes a JSON text with DDMiniJSON and
 * appends one info object per array entry to each category list. The static getters then hand out
 * those objects by the integer value of a category enum, and LoadDataFile feeds LoadData from a
 * text asset under Resources. LoadData appends and does not clear the lists, so a second call adds
 * entries after the first load's ones, which the getters keep returning. Hero earning and price
 * can be overridden through test fields on DDGameManager.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DDUpgradeDataManager {
    // Grade
    private static List<DDGradeInfo> m_gradeInfoList = new List<DDGradeInfo>();
    
    // Hero
    private static DDHeroInfo m_heroInfo = new DDHeroInfo();
    
    // Supporter
    private static List<DDSupporterInfo> m_supporterInfoList = new List<DDSupporterInfo>();

    // Gear
    private static List<DDGearInfo> m_gearInfoList = new List<DDGearInfo>();

    // Costume
    private static List<DDCostumeInfo> m_costumeInfoList = new List<DDCostumeInfo>();

    // Weapon
    private static DDWeaponInfo m_weaponInfo = new DDWeaponInfo();

    // Pet
    public static List<DDPetInfo> m_petInfoList = new List<DDPetInfo>();

    //Media
    private static List<DDMediaInfo> m_mediaInfoList = new List<DDMediaInfo>();
    
    //CyberCafe
    private static List<DDCyberCafeInfo> m_cyberCafeInfoList = new List<DDCyberCafeInfo>();
    
    //League
    private static List<DDLeagueInfo> m_leagueInfoList = new List<DDLeagueInfo>();
    
    //Company
    private static List<DDCompanyInfo> m_companyInfoList = new List<DDCompanyInfo>();

    // Booster
    private static List<DDBoosterInfo> m_boosterInfoList = new List<DDBoosterInfo>();

    public static int GoodsEffectPercentage {
        get {
            return m_goodsEffectPercentage;
        }
    }
    /// <summary>
    /// Parsed from the top-level GoodsEffectPercentage key; stays 0 until LoadData runs.
    /// </summary>
    private static int m_goodsEffectPercentage;

    // Load
    public static void LoadDataFile(string dataFilePath) {
        // The path is relative to a Resources folder and has no extension; a missing asset makes
        // Resources.Load return null, so .text throws here.
        TextAsset textAsset = (TextAsset)Resources.Load(dataFilePath);
        LoadData(textAsset.text);
    }
    
    public static void LoadData(string data) {
        // DDMiniJSON yields Hashtable for objects and ArrayList for arrays, matching the casts
        // below. A missing key indexes to null and the parse that follows throws, leaving the
        // sections before it already appended.
        Hashtable dataHash = (Hashtable)DDMiniJSON.JsonDecode(data);

        // Goods effect rate
        m_goodsEffectPercentage = int.Parse(dataHash["GoodsEffectPercentage"].ToString());
        
        // Grade
        ArrayList gradeInfoList = (ArrayList)dataHash["Grade"];

        // Entries keep JSON order; GetGradeByHeroLevel scans from the end, so they are expected in
        // ascending NeededHeroLevel order.
        for (int i = 0; i < gradeInfoList.Count; ++i) {
            Hashtable gradeInfoHash = (Hashtable)gradeInfoList[i];
            
            DDGradeInfo gradeInfo = new DDGradeInfo();
                        
            // Replace strips thousands separators so "1,000" parses as 1000; fields parsed without
            // it, such as EffectRate, must be written without commas.
            gradeInfo.NeededHeroLevel = int.Parse(gradeInfoHash["NeededHeroLevel"].ToString().Replace(",", string.Empty));
            gradeInfo.BoosterRate = int.Parse(gradeInfoHash["BoosterRate"].ToString().Replace(",", string.Empty));
            
            m_gradeInfoList.Add(gradeInfo);
        }

        // Hero
        Hashtable heroInfoHash = (Hashtable)dataHash["Hero"];
        
        // Hero is one shared object, so each load overwrites these values instead of appending.
        m_heroInfo.BasePrice         = int.Parse(heroInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
        m_heroInfo.BaseEarning     = int.Parse(heroInfoHash["BaseEarningPerTap"].ToString().Replace(",", string.Empty));
        // Read as a whole number that HeroRecursiveSumLevelUpPrice divides by 100000, so 5000
        // means +5% per level.
        m_heroInfo.AdditionalPriceUpRatePerLevel = int.Parse(heroInfoHash["AdditionalPriceUpRatePerLevel"].ToString());

        // Supporter
        ArrayList supporterInfoList = (ArrayList)dataHash["Supporter"];
        
        // Array position becomes the lookup key: GetSupporterInfo indexes by the integer value of
        // SupporterTypes, so the order must match the enum.
        for (int i = 0; i < supporterInfoList.Count; ++i) {
            Hashtable supporterInfoHash = (Hashtable)supporterInfoList[i];
            
            DDSupporterInfo supporterInfo = new DDSupporterInfo();
            
            supporterInfo.BasePrice = System.Numerics.BigInteger.Parse(supporterInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
            // Here the rate is a fraction, e.g. 0.5 for +50%, which DDSupporterInfo converts to
            // whole percent.
            supporterInfo.AdditionalPriceUpRatePerLevel = float.Parse(supporterInfoHash["AdditionalPriceUpRatePerLevel"].ToString());
            supporterInfo.BaseEarning     = System.Numerics.BigInteger.Parse(supporterInfoHash["BaseEarningPerSec"].ToString().Replace(",", string.Empty));
            supporterInfo.AdditionalEarningRatePerLevel = int.Parse(supporterInfoHash["AdditionalEarningRatePerLevel"].ToString().Replace(",", string.Empty));
            
            m_supporterInfoList.Add(supporterInfo);
        }

        // Gear
        ArrayList gearInfoList = (ArrayList)dataHash["Gear"];
        
        // Gear, costume, pet, media, cyber cafe and company sections follow the same pattern; each
        // getter below maps its enum's integer value to the array position.
        for (int i = 0; i < gearInfoList.Count; ++i) {
            Hashtable gearInfoHash = (Hashtable)gearInfoList[i];
            
            DDGearInfo gearInfo = new DDGearInfo();
            
            gearInfo.BasePrice = System.Numerics.BigInteger.Parse(gearInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
            gearInfo.EffectRate         = int.Parse(gearInfoHash["EffectRate"].ToString());
            
            m_gearInfoList.Add(gearInfo);
        }

        // Costume
        ArrayList costumeInfoList = (ArrayList)dataHash["Costume"];
                
        for (int i = 0; i < costumeInfoList.Count; ++i) {
            Hashtable costumeInfoHash = (Hashtable)costumeInfoList[i];
            
            DDCostumeInfo costumeInfo = new DDCostumeInfo();
            
            costumeInfo.BasePrice = System.Numerics.BigInteger.Parse(costumeInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
            costumeInfo.EffectRate         = int.Parse(costumeInfoHash["EffectRate"].ToString());
            // Costume alone carries this extra rate, parsed as a float with no comma stripping.
            costumeInfo.AutoTapIntervalTimeReduceRate = float.Parse(costumeInfoHash["AutoTapIntervalTimeReduceRate"].ToString());
            
            m_costumeInfoList.Add(costumeInfo);
        }

        // Pet
        ArrayList petInfoList = (ArrayList)dataHash["Pet"];
        
        for (int i = 0; i < petInfoList.Count; ++i) {
            Hashtable petInfoHash = (Hashtable)petInfoList[i];
            
            DDPetInfo petInfo = new DDPetInfo();
            
            petInfo.BasePrice = System.Numerics.BigInteger.Parse(petInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
            petInfo.BaseEarningPerSec = System.Numerics.BigInteger.Parse(petInfoHash["BaseEarningPerSec"].ToString().Replace(",", string.Empty));
            
            m_petInfoList.Add(petInfo);
        }

        // Media
        ArrayList mediaInfoList = (ArrayList)dataHash["Media"];
               
        for (int i = 0; i < mediaInfoList.Count; ++i) {
            Hashtable mediaInfoHash = (Hashtable)mediaInfoList[i];
            
            DDMediaInfo mediaInfo = new DDMediaInfo();
            
            mediaInfo.BasePrice = System.Numerics.BigInteger.Parse(mediaInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
            mediaInfo.EffectRate    = int.Parse(mediaInfoHash["EffectRate"].ToString());
            
            m_mediaInfoList.Add(mediaInfo);
        }
        
        // CyberCafe
        ArrayList cyberCafeInfoList = (ArrayList)dataHash["CyberCafe"];
               
        for (int i = 0; i < cyberCafeInfoList.Count; ++i) {
            Hashtable cyberCafeInfoHash = (Hashtable)cyberCafeInfoList[i];
            
            DDCyberCafeInfo cyberCafeInfo = new DDCyberCafeInfo();
            
            cyberCafeInfo.BasePrice = System.Numerics.BigInteger.Parse(cyberCafeInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
            cyberCafeInfo.BaseEarningPerSec    = System.Numerics.BigInteger.Parse(cyberCafeInfoHash["BaseEarningPerSec"].ToString().Replace(",", string.Empty));
            
            m_cyberCafeInfoList.Add(cyberCafeInfo);
        }
        
        // Company
        ArrayList companyInfoList = (ArrayList)dataHash["Company"];
               
        for (int i = 0; i < companyInfoList.Count; ++i) {
            Hashtable companyInfoHash = (Hashtable)companyInfoList[i];
            
            DDCompanyInfo companyInfo = new DDCompanyInfo();
            
            companyInfo.BasePrice = System.Numerics.BigInteger.Parse(companyInfoHash["BasePrice"].ToString().Replace(",", string.Empty));
            companyInfo.BaseEarningPerSec    = System.Numerics.BigInteger.Parse(companyInfoHash["BaseEarningPerSec"].ToString().Replace(",", string.Empty));
            
            m_companyInfoList.Add(companyInfo);
        }

        // Booster
        ArrayList boosterInfoList = (ArrayList)dataHash["Booster"];
               
        // GetBoosterInfo has no bounds check, so every BoosterTypes value that is looked up needs
        // an entry here.
        for (int i = 0; i < boosterInfoList.Count; ++i) {
            Hashtable boosterInfoHash = (Hashtable)boosterInfoList[i];
            
            DDBoosterInfo boosterInfo = new DDBoosterInfo();
            
            boosterInfo.Price = int.Parse(boosterInfoHash["Price"].ToString().Replace(",", string.Empty));
            boosterInfo.EffectValue    = int.Parse(boosterInfoHash["EffectValue"].ToString());
            boosterInfo.Time    = float.Parse(boosterInfoHash["Time"].ToString());
            m_boosterInfoList.Add(boosterInfo);
        }
    }

    // Return earning
    public static int GetHeroEarningPerTap(int level) {
        // Adds one per level to the base: BaseEarning 5 at level 10 gives 15. In test mode the
        // base is parsed from a DDGameManager string on every call.
        if (DDGameManager.Instance.m_useInitialValueForTest) {
            return level + int.Parse(DDGameManager.Instance.m_initialHeroEarningPerTapForTest);
        }

        return level + m_heroInfo.BaseEarning;
    }
    
    /// <summary>
    /// Sums value + (value - 1) + … + 1, so 4 gives 10; 0 and 1 both return 1, and the recursion
    /// goes one call deep per unit of value.
    /// </summary>
    public static ulong HeroRecursiveSumEarningPerTap(ulong value) {
        if (value <= 1) {
            return 1;
        }
        
        return value + HeroRecursiveSumEarningPerTap(value - 1);
    }

    // Return price
    public static System.Numerics.BigInteger GetHeroLevelUpPrice(int level) {
         // The test override writes into m_heroInfo itself, so the replaced base price remains
         // after the test flag is turned off.
         if (DDGameManager.Instance.m_useInitialValueForTest) {
            m_heroInfo.BasePrice = (int)DDGameManager.Instance.m_initialHeroBasePriceForTest;
        }
        // level must be non-negative: the recursion stops only on reaching 0.
        return HeroRecursiveSumLevelUpPrice(level, m_heroInfo.BasePrice);
    }

    /// <summary>
    /// Compounds once per level, each step adding AdditionalPriceUpRatePerLevel/100000 of the
    /// current price with integer division: base 1000, rate 10000, level 2 gives 1000 → 1100 →
    /// 1210.
    /// </summary>
    private static System.Numerics.BigInteger HeroRecursiveSumLevelUpPrice(int level, System.Numerics.BigInteger value) {
        if (level == 0) {
            return value;
        }
        
        return HeroRecursiveSumLevelUpPrice(level - 1, value + ((System.Numerics.BigInteger)m_heroInfo.AdditionalPriceUpRatePerLevel * value) / 100000u);
    }

    // Grade
    public static DDGradeInfo GetGradeInfo(int idx)
    {
        // No bounds check; idx must lie in 0 to GetGradeCount() - 1 or the list indexer throws.
        return m_gradeInfoList[idx];
    }
    
    public static int GetGradeCount()
    {
        return m_gradeInfoList.Count;
    }
    
    /// <summary>
    /// Returns the highest grade index whose NeededHeroLevel is met: thresholds 0, 10, 50 with hero
    /// level 30 give 1. Returns 0 when none is met or no grades are loaded.
    /// </summary>
    public static int GetGradeByHeroLevel(int heroLevel)
    {
        for (int i = m_gradeInfoList.Count - 1; i >= 0; --i)
        {
            if (heroLevel >= m_gradeInfoList[i].NeededHeroLevel)
            {
                return i;
            }
        }
        
        return 0;
    }

    
    // Supporter
    public static DDSupporterInfo GetSupporterInfo(SupporterTypes supporterType) {
        // Indexes directly, so an enum value with no loaded entry throws
        // ArgumentOutOfRangeException.
        return m_supporterInfoList[(int)supporterType];
    }

    // Gear
    public static DDGearInfo GetGearInfo(GearTypes gearType) {
        // Returns null instead of throwing when no entry was loaded for this enum value; the
        // following getters except GetBoosterInfo do the same.
        if (m_gearInfoList.Count > (int)gearType) {
            return m_gearInfoList[(int)gearType];
        }
        return null;    
    }

    // Costume
    public static DDCostumeInfo GetCostumeInfo(CostumeTypes costumeType) {
        if (m_costumeInfoList.Count > (int)costumeType) {
            return m_costumeInfoList[(int)costumeType];
        }
        
        return null;
    }

    // Pet
    public static DDPetInfo GetPetInfo(PetTypes petType) {
        if (m_petInfoList.Count > (int)petType) {
            return m_petInfoList[(int)petType];
        }
        
        return null;
    }

    // Media
    public static DDMediaInfo GetMediaInfo(MediaTypes mediaType) {
        if (m_mediaInfoList.Count > (int)mediaType) {
            return m_mediaInfoList[(int)mediaType];
        }
        
        return null;
    }
    
    // CyberCafe
    public static DDCyberCafeInfo GetCyberCafeInfo(CyberCafeTypes cafeType) {
        if (m_cyberCafeInfoList.Count > (int)cafeType) {
            return m_cyberCafeInfoList[(int)cafeType];
        }
        
        return null;
    }
    
    // League
    public static DDLeagueInfo GetLeagueInfo(LeagueTypes leagueType) {
        if (m_leagueInfoList.Count > (int)leagueType) {
            return m_leagueInfoList[(int)leagueType];
        }
        
        return null;
    }
    
    // Company
    public static DDCompanyInfo GetCompanyInfo(CompanyTypes companyType) {
        if (m_companyInfoList.Count > (int)companyType) {
            return m_companyInfoList[(int)companyType];
        }
        
        return null;
    }

    // Booster
    public static DDBoosterInfo GetBoosterInfo(BoosterTypes boosterType) {
        // Like GetSupporterInfo, indexes without checking Count.
        return m_boosterInfoList[(int)boosterType];
    }
    
}
