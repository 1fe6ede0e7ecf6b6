/*
 * Holds the player's whole state as static fields. Part of it is saved progress: money, gems, item
 * and supporter levels, company and cafe holdings, achievements and goods counts. The rest is
 * derived from that progress by the Calculate methods. State is loaded from ObscuredPrefs and
 * PlayerPrefs by LoadFromPrefs, or from a JSON string by LoadFromJson, and one of the two must run
 * first because it fills the supporter and achievement lists. The Buy, Sell and LevelUp methods
 * and AddGoods change a stored level, flag or count and then call CalculateAll, which rebuilds the
 * rates, next prices and combined earnings. The Earn methods add time-based income into per-slot
 * BigIntegers, and SaveToPrefs or GetJson write the state back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using System.Numerics;
using CodeStage.AntiCheat.ObscuredTypes;

public static class DDPlayerData
{
	/// <summary>
	/// Computed on every read from the hero level, so it is never stored or saved, and a hero
	/// level-up changes it with no extra step.
	/// </summary>
	public static ObscuredInt CurrentGrade { get { return DDUpgradeDataManager.GetGradeByHeroLevel(CurrentHeroLevel); } }
	
	/// <summary>
	/// These getters return the backing arrays themselves, so a caller writing into an element
	/// changes the stored state directly.
	/// </summary>
	public static BigInteger[] SupporterEarningPerSecList													{ get { return m_supporterEarningPerSecList; } }
	public static BigInteger[] SupporterNextLevelEarningPerSecList											{ get { return m_supporterNextLevelEarningPerSecList; } }
	public static BigInteger[] SupporterLevelUpPriceList													{ get { return m_supporterLevelUpPriceList; } }
	public static BigInteger[] PetEarningPerSecList															{ get { return m_petEarningPerSecList; } }
	public static BigInteger[] PetLevelUpPriceList															{ get { return m_petLevelUpPriceList; } }
	public static BigInteger[] CyberCafeEarningPerSecList													{ get { return m_cyberCafeEarningPerSecList; } }
	public static BigInteger[] CyberCafeEarningList															{ get { return m_cyberCafeEarningList; } }
	public static BigInteger[] LeagueEarningPerSecList														{ get { return m_leagueEarningPerSecList; } }
	public static BigInteger[] LeagueEarningList															{ get { return m_leagueEarningList; } }
	public static ObscuredBool[] CompanyBoughtList															{ get { return m_companyBoughtList; } }
	public static BigInteger[] CompanyEarningPerSecList														{ get { return m_companyEarningPerSecList; } }
	public static BigInteger[] CompanyCurrentPriceList														{ get { return m_companyCurrentPriceList; } }
	public static ObscuredInt[] GoodsCountList																{ get { return m_goodsCountList; } }
	
	
	/// <summary>
	/// Each per-slot value gets its own key, made from a prefix and the zero-padded index: two
	/// digits for slot lists and three for achievements. For example, supporter 3 is stored under
	/// CurrentSupporterLevel03 and achievement 7 under AchievedValue007. BigIntegers are written as
	/// decimal strings because they can exceed int and long. Nickname, CurrentCostume and
	/// NextHintType go to plain PlayerPrefs; everything else goes through ObscuredPrefs.
	/// </summary>
	public static void SaveToPrefs()
	{
		ObscuredPrefs.SetBool("IsRemoveAds", IsRemoveAds);
		ObscuredPrefs.SetInt("TimeCheatingCount", TimeCheatingCount);
		ObscuredPrefs.SetString("UsedCouponPackList", UsedCouponPackList);
		ObscuredPrefs.SetString("UserAccount", UserAccount);

		PlayerPrefs.SetString("Nickname", Nickname);
		ObscuredPrefs.SetString("BigTotalMoney", TotalMoney.ToString());
		ObscuredPrefs.SetInt("TotalGem", TotalGem);
		ObscuredPrefs.SetInt("TotalSuperGem", TotalSuperGem);
		ObscuredPrefs.SetInt("TotalKillCount", TotalKillCount);
		ObscuredPrefs.SetInt("CurrentHeroLevel", CurrentHeroLevel);
		// Indexes CurrentSupporterLevelList up to TypeCount, so the list must already have been
		// filled by one of the loaders.
		for (int i = 0; i < (int)SupporterTypes.TypeCount; ++i)
			ObscuredPrefs.SetInt("CurrentSupporterLevel" + i.ToString().PadLeft(2, '0'), CurrentSupporterLevelList[i]);
		ObscuredPrefs.SetInt("CurrentGearLevel", CurrentGearLevel);
		ObscuredPrefs.SetInt("CurrentCostumeLevel", CurrentCostumeLevel);
		PlayerPrefs.SetInt("CurrentCostume", (int)CurrentCostume);
		ObscuredPrefs.SetInt("CurrentPetLevel", CurrentPetLevel);
		ObscuredPrefs.SetInt("CurrentMediaLevel", CurrentMediaLevel);
		ObscuredPrefs.SetInt("CurrentCyberCafeLevel", CurrentCyberCafeLevel);
		ObscuredPrefs.SetInt("CurrentLeagueLevel", CurrentLeagueLevel);
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
			ObscuredPrefs.SetString("CyberCafeEarning" + i.ToString().PadLeft(2, '0'), m_cyberCafeEarningList[i].ToString());
		for (int i = 0; i < (int)LeagueTypes.TypeCount; ++i)
			ObscuredPrefs.SetString("LeagueEarning" + i.ToString().PadLeft(2, '0'), m_leagueEarningList[i].ToString());
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
		{
			ObscuredPrefs.SetBool("CompanyBought" + i.ToString().PadLeft(2, '0'), m_companyBoughtList[i]);
			ObscuredPrefs.SetString("CompanyCurrentPrice" + i.ToString().PadLeft(2, '0'), m_companyCurrentPriceList[i].ToString());
		}

		for (int i = 0; i < (int)AchievementTypes.TypeCount; ++i)
		{
			ObscuredPrefs.SetLong("AchievedValue" + i.ToString().PadLeft(3, '0'), m_achievedValueList[i]);
			ObscuredPrefs.SetInt("NextAchievementLevel" + i.ToString().PadLeft(3, '0'), m_nextAchievementLevelList[i]);
		}

		// All goods counts share one key as a semicolon-terminated list, so counts 2, 0 and 1 are
		// written as "2;0;1;".
		string goodsCounts = string.Empty;
		for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
		{
			goodsCounts += m_goodsCountList[i].ToString();
			goodsCounts += ";";
		}
		ObscuredPrefs.SetString("GoodsCounts", goodsCounts);
		PlayerPrefs.SetInt("NextHintType", (int)NextHintType);

		// Commits the obscured keys once all of them have been set.
		ObscuredPrefs.Save();
	}
	
	/// <summary>
	/// Rebuilds the saved state from the keys that SaveToPrefs writes, using a default for each
	/// missing key. A default of -1 means nothing is bought, for supporters, gear, pet, media, cafe
	/// and league; hero and costume levels start at 0. Derived values are not touched here, so
	/// CalculateAll has to run afterwards for rates and prices to match.
	/// </summary>
	public static void LoadFromPrefs()
	{
		// These lists are refilled with Add, so they are emptied first. Without this, a second
		// load would append a full second set, and index i would still read the old value.
		CurrentSupporterLevelList.Clear();
		m_achievedValueList.Clear();
		m_nextAchievementLevelList.Clear();

		IsRemoveAds = ObscuredPrefs.GetBool("IsRemoveAds");
		TimeCheatingCount = ObscuredPrefs.GetInt("TimeCheatingCount");
		UsedCouponPackList = ObscuredPrefs.GetString("UsedCouponPackList");
		UserAccount = ObscuredPrefs.GetString("UserAccount");

		Nickname = PlayerPrefs.GetString("Nickname");
		// The decimal string under BigTotalMoney is preferred. A long stored under TotalMoney is
		// the fallback, and with neither key the balance starts at 0.
		if (ObscuredPrefs.HasKey("BigTotalMoney"))
			TotalMoney = BigInteger.Parse(ObscuredPrefs.GetString("BigTotalMoney"));
		else if (ObscuredPrefs.HasKey("TotalMoney"))
			TotalMoney = ObscuredPrefs.GetLong("TotalMoney");
		else
			TotalMoney = 0;
		// Test amounts from the game manager are added on top of the loaded value, so every load
		// adds them again.
		if (!string.IsNullOrEmpty(DDGameManager.Instance.InitialMoneyForTest))
			TotalMoney += BigInteger.Parse(DDGameManager.Instance.InitialMoneyForTest);
		if (ObscuredPrefs.HasKey("TotalGem"))
			TotalGem = ObscuredPrefs.GetInt("TotalGem");
		else
			TotalGem = 0;
		TotalGem += DDGameManager.Instance.InitialGemForTest;
		if (ObscuredPrefs.HasKey("TotalSuperGem"))
			TotalSuperGem = ObscuredPrefs.GetInt("TotalSuperGem");
		else
			TotalSuperGem = 0;
		TotalSuperGem += DDGameManager.Instance.InitialSuperGemForTest;
		TotalKillCount = ObscuredPrefs.GetInt("TotalKillCount");
		CurrentHeroLevel = ObscuredPrefs.GetInt("CurrentHeroLevel", 0);
		// A missing supporter key yields -1, the level that IsSupporterBought treats as not
		// bought.
		for (int i = 0; i < (int)SupporterTypes.TypeCount; ++i)
			CurrentSupporterLevelList.Add(ObscuredPrefs.GetInt("CurrentSupporterLevel" + i.ToString().PadLeft(2, '0'), -1));
		CurrentGearLevel = ObscuredPrefs.GetInt("CurrentGearLevel", -1);
		CurrentCostumeLevel = ObscuredPrefs.GetInt("CurrentCostumeLevel", 0);
		CurrentCostume = (CostumeTypes)PlayerPrefs.GetInt("CurrentCostume", 0);
		CurrentPetLevel = ObscuredPrefs.GetInt("CurrentPetLevel", -1);
		CurrentMediaLevel = ObscuredPrefs.GetInt("CurrentMediaLevel", -1);
		CurrentCyberCafeLevel = ObscuredPrefs.GetInt("CurrentCyberCafeLevel", -1);
		CurrentLeagueLevel = ObscuredPrefs.GetInt("CurrentLeagueLevel", -1);
		// A missing key falls back to the string "0", so BigInteger.Parse reads it as zero.
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
			m_cyberCafeEarningList[i] = BigInteger.Parse(ObscuredPrefs.GetString("CyberCafeEarning" + i.ToString().PadLeft(2, '0'), "0"));
		for (int i = 0; i < (int)LeagueTypes.TypeCount; ++i)
			m_leagueEarningList[i] = BigInteger.Parse(ObscuredPrefs.GetString("LeagueEarning" + i.ToString().PadLeft(2, '0'), "0"));
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
		{
			m_companyBoughtList[i] = ObscuredPrefs.GetBool("CompanyBought" + i.ToString().PadLeft(2, '0'), false);
			m_companyCurrentPriceList[i] = BigInteger.Parse(ObscuredPrefs.GetString("CompanyCurrentPrice" + i.ToString().PadLeft(2, '0'), "0"));
		}

		for (int i = 0; i < (int)AchievementTypes.TypeCount; ++i)
		{
			m_achievedValueList.Add(ObscuredPrefs.GetLong("AchievedValue" + i.ToString().PadLeft(3, '0'), 0));
			m_nextAchievementLevelList.Add(ObscuredPrefs.GetInt("NextAchievementLevel" + i.ToString().PadLeft(3, '0'), 0));
		}

		// The trailing semicolon leaves an empty last piece: "2;0;1;" splits into four pieces. The
		// loop stops at GoodsTypes.TypeCount, and empty pieces become 0. With no saved key, the
		// single empty piece sets slot 0 to 0, and the other slots keep their current values.
		string[] goodsCounts = ObscuredPrefs.GetString("GoodsCounts", string.Empty).Split(';');
		for (int i = 0; i < goodsCounts.Length && i < (int)GoodsTypes.TypeCount; ++i)
		{
			if (string.IsNullOrEmpty(goodsCounts[i]))
				m_goodsCountList[i] = 0;
			else
				m_goodsCountList[i] = int.Parse(goodsCounts[i]);
		}
		// No default is passed, so a missing key gives hint value 0.
		NextHintType = (HintTypes)PlayerPrefs.GetInt("NextHintType");
	}
	
	/// <summary>
	/// 10^27 is held as a BigInteger because it is far beyond long. MaxPrice, 1.8 × 10^19, still
	/// fits in ulong, whose largest value is about 1.84 × 10^19.
	/// </summary>
	public static BigInteger MaxMoney = BigInteger.Parse("1000000000000000000000000000");
	public const ulong MaxPrice = 18000000000000000000UL;
	
	/// <summary>
	/// Saved progress. The prefs methods read and write these fields, and most of them also appear
	/// in the JSON table.
	/// </summary>
	public static string			Nickname;
	public static BigInteger		TotalMoney;
	public static ObscuredInt			TotalGem;
	public static ObscuredInt			TotalSuperGem;
	public static ObscuredInt			TotalKillCount;
	public static ObscuredBool			IsRemoveAds;
	public static ObscuredInt			TimeCheatingCount;
	public static ObscuredString		UsedCouponPackList;
	public static ObscuredString		UserAccount;
	public static ObscuredInt			CurrentHeroLevel;
	public static ObscuredInt			CurrentGearLevel;
	public static ObscuredInt			CurrentCostumeLevel;
	public static CostumeTypes			CurrentCostume;
	public static ObscuredInt			CurrentPetLevel;
	public static ObscuredInt			CurrentMediaLevel;
	public static ObscuredInt			CurrentCyberCafeLevel;
	public static ObscuredInt			CurrentLeagueLevel;
	public static HintTypes				NextHintType;
	
	/// <summary>
	/// Derived values, never saved. They are rebuilt by the Calculate methods, so after a load they
	/// read zero or stale until CalculateAll runs. The rate fields are multipliers or percentages
	/// summed over owned items.
	/// </summary>
	public static int					GradeBoosterRate;
	public static BigInteger			HeroEarningPerTap;
	public static float					AutoTapIntervalTime;
	public static BigInteger				AllSupportersEarningPerSec;
	public static BigInteger				AllViewerEarningPerSec;
	public static int					AllGearEffectRate;
	public static int					AllCostumeEffectRate;
	public static BigInteger				AllPetsEarningPerSec;
	public static int					AllMediaEffectRate;
	public static BigInteger				AllCyberCafeEarningPerSec;
	public static BigInteger				AllLeagueEarningPerSec;
	public static BigInteger				AllCompanyEarningPerSec;
	public static BigInteger				AllCompanyBoughtPrice;
	public static int					AllGoodsEffectPercentage;

	public static BigInteger				TotalEarningPerTapWithoutBooster;
	public static BigInteger				TotalEarningPerSecWithoutBooster;

	/// <summary>
	/// Price of the next purchasable step in each category. It is 0 when every item in the category
	/// is owned, or, for supporters, when none is unlocked.
	/// </summary>
	public static BigInteger				NextHeroLevelUpPrice;
	public static BigInteger				NextSupporterMinPrice;
	public static BigInteger				NextGearBuyPrice;
	public static BigInteger				NextCostumeBuyPrice;
	public static BigInteger				NextPetBuyPrice;
	public static BigInteger				NextMediaBuyPrice;
	public static BigInteger				NextCyberCafeBuyPrice;
	public static BigInteger				NextLeagueBuyPrice;

	public static BigInteger				NextWeaponLevelUpPrice;
	public static BigInteger				NextStrengthLevelUpPrice;
	public static BigInteger				NextRageLevelUpPrice;
	public static BigInteger				NextSummonLevelUpPrice;
	public static BigInteger				NextEyeLevelUpPrice;

	/// <summary>
	/// Hero level needed to reach the next grade, or -1 at the top grade.
	/// </summary>
	public static long						NextGradeUpLevel;

	/// <summary>
	/// Index i holds the level of supporter i, where -1 means not bought. The list is empty until a
	/// loader fills it with TypeCount entries.
	/// </summary>
	private static List<ObscuredInt>		CurrentSupporterLevelList				= new List<ObscuredInt>();
	private static BigInteger[]				m_supporterEarningPerSecList			= new BigInteger[(int)SupporterTypes.TypeCount];
	private static BigInteger[]				m_supporterNextLevelEarningPerSecList	= new BigInteger[(int)SupporterTypes.TypeCount];
	private static BigInteger[]				m_supporterLevelUpPriceList				= new BigInteger[(int)SupporterTypes.TypeCount];
	
	private static BigInteger[]				m_petEarningPerSecList					= new BigInteger[(int)PetTypes.TypeCount];
	private static BigInteger[]				m_petLevelUpPriceList					= new BigInteger[(int)PetTypes.TypeCount];

	private static BigInteger[]				m_cyberCafeEarningPerSecList			= new BigInteger[(int)CyberCafeTypes.TypeCount];
	private static BigInteger[]				m_cyberCafeEarningList					= new BigInteger[(int)CyberCafeTypes.TypeCount];
	
	private static BigInteger[]				m_leagueEarningPerSecList				= new BigInteger[(int)LeagueTypes.TypeCount];
	private static BigInteger[]				m_leagueEarningList						= new BigInteger[(int)LeagueTypes.TypeCount];

	/// <summary>
	/// Companies are owned by a flag per slot rather than by a level, so any subset can be bought
	/// or sold.
	/// </summary>
	private static ObscuredBool[]			m_companyBoughtList						= new ObscuredBool[(int)CompanyTypes.TypeCount];
	private static BigInteger[]				m_companyEarningPerSecList				= new BigInteger[(int)CompanyTypes.TypeCount];
	/// <summary>
	/// Current value of each company. It is set to the base price on purchase, grows through
	/// EarnCompany and the off-time increase, and is 0 after selling.
	/// </summary>
	private static BigInteger[]				m_companyCurrentPriceList				= new BigInteger[(int)CompanyTypes.TypeCount];
	
	/// <summary>
	/// Count per goods kind. Any count above 1 is a duplicate that RefundAllDuplicateGoods can turn
	/// into gems.
	/// </summary>
	private static ObscuredInt[]				m_goodsCountList						= new ObscuredInt[(int)GoodsTypes.TypeCount];

	// Achievements
	private static List<ObscuredLong>		m_achievedValueList						= new List<ObscuredLong>();
	/// <summary>
	/// Index of the next unrewarded level for each achievement. It equals the level count once
	/// every level has been rewarded.
	/// </summary>
	private static List<int>				m_nextAchievementLevelList				= new List<int>();


	/////////////////////////////////////////////////////////////////

	public static void AddMoney(BigInteger money)
	{
		// Negative amounts are ignored rather than subtracted; spending goes through ReduceMoney.
		if (money < 0)
		{
			// ReduceMoney
			return;
		}

		TotalMoney += money;

		// After a gain, the current hint is shown once money reaches the next price in its
		// category and that category's first item is still unowned. The next prices come from the
		// Calculate methods and read 0 before CalculateAll has run. Cafe and league hints are not
		// checked here.
		if (NextHintType == HintTypes.Gear)
		{
			if (TotalMoney >= NextGearBuyPrice && IsGearBought(GearTypes.Gear00) == false)
				DDMainPanel.Instance.ShowHint(NextHintType);
		}
		else if (NextHintType == HintTypes.Supporter)
		{
			if (TotalMoney >= NextSupporterMinPrice && IsSupporterBought(SupporterTypes.Supporter00) == false)
				DDMainPanel.Instance.ShowHint(NextHintType);
		}
		else if (NextHintType == HintTypes.Pet)
		{
			if (TotalMoney >= NextPetBuyPrice && IsPetBought(PetTypes.Pet00) == false)
				DDMainPanel.Instance.ShowHint(NextHintType);
		}
		else if (NextHintType == HintTypes.Costume)
		{
			if (TotalMoney >= NextCostumeBuyPrice && IsCostumeBought(CostumeTypes.Training) == false)
				DDMainPanel.Instance.ShowHint(NextHintType);
		}
		else if (NextHintType == HintTypes.Media)
		{
			if (TotalMoney >= NextMediaBuyPrice && IsMediaBought(MediaTypes.Media00) == false)
				DDMainPanel.Instance.ShowHint(NextHintType);
		}
	}
	
	public static void ReduceMoney(BigInteger money)
	{
		// The test switch makes every spend free. Otherwise the amount is subtracted as given.
		if (DDGameManager.Instance.YouCanDoItAllForFreeForTest)
			return;

		TotalMoney -= money;
	}
	
	
	public static void AddGem(int gem)
	{
		if (gem < 0)
		{
			// ReduceGem
			return;
		}
		
		TotalGem += gem;
	}
	
	/// <summary>
	/// A negative amount returns early, so a reduce can never raise the balance; the same guard
	/// appears in the other gem and kill-count methods.
	/// </summary>
	public static void ReduceGem(int gem)
	{
		if (gem < 0)
		{
			return;
		}
		
		TotalGem -= gem;
	}
	
	public static void AddSuperGem(int gem)
	{
		if (gem < 0)
		{
			return;
		}
		
		TotalSuperGem += gem;
	}
	
	public static void ReduceSuperGem(int gem)
	{
		if (gem < 0)
		{
			return;
		}
		
		TotalSuperGem -= gem;
	}
	
	public static void AddKillCount(int count)
	{
		if (count < 0)
		{
			return;
		}
		
		TotalKillCount += count;
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static void CalculateAll()
	{
		// Each category is recalculated first, and the combined totals below are then built from
		// their results.
		CalculateGrade();
		CalculateHero();
		CalculateSupporters();
		CalculateGear();
		CalculateCostume();
		CalculatePet();
		CalculateMedia();
		CalculateCyberCafe();
		CalculateCompany();
		CalculateGoods();
		
		// Worked example: a tap worth 100 with gear rate 3, costume rate 2, goods 30 and grade 2
		// goes 100×3=300, then ×2=600, then +600×30/100=180 to give 780, then ×2=1560.
		TotalEarningPerTapWithoutBooster = 0;
		TotalEarningPerTapWithoutBooster += HeroEarningPerTap;
		// Rates of 0 or 1 are skipped. A rate of 0 means nothing is owned in that category and
		// would otherwise zero the whole product.
		if (AllGearEffectRate > 1)
			TotalEarningPerTapWithoutBooster *= AllGearEffectRate;
		if (AllCostumeEffectRate > 1)
			TotalEarningPerTapWithoutBooster *= AllCostumeEffectRate;
		// Integer division drops the remainder, so a tap total of 7 with 30 percent adds 7×30/100
		// = 2.
		if (AllGoodsEffectPercentage > 1)
			TotalEarningPerTapWithoutBooster += TotalEarningPerTapWithoutBooster * AllGoodsEffectPercentage / 100;
		if (GradeBoosterRate > 1)
			TotalEarningPerTapWithoutBooster *= GradeBoosterRate;

		// Only supporter and pet income count here, multiplied by the media rate. Cafe, league and
		// company income are kept in their own per-slot lists by the Earn methods and are not part
		// of this sum.
		TotalEarningPerSecWithoutBooster = 0;
		TotalEarningPerSecWithoutBooster += AllSupportersEarningPerSec;
		TotalEarningPerSecWithoutBooster += AllPetsEarningPerSec;
		if (AllMediaEffectRate > 1)
			TotalEarningPerSecWithoutBooster *= AllMediaEffectRate;
	}

    /////////////////////////////////////////////////////////////////

    public static bool IsMaxGrade()
    {
        // Grades are indexed from 0, so the last grade is count - 1.
        if (CurrentGrade >= DDUpgradeDataManager.GetGradeCount() - 1)
            return true;

        return false;

    }

    public static void CalculateGrade()
    {
        GradeBoosterRate = DDUpgradeDataManager.GetGradeInfo(CurrentGrade).BoosterRate;
		if (DDGameManager.Instance.m_useInitialValueForTest)
			GradeBoosterRate = DDGameManager.Instance.m_initialGradeBoostValueForTest;

        // At the top grade there is no next grade to look up, so -1 marks it instead of a call to
        // GetGradeInfo past the end.
        if (IsMaxGrade())
            NextGradeUpLevel = -1;
        else
            NextGradeUpLevel = DDUpgradeDataManager.GetGradeInfo(CurrentGrade + 1).NeededHeroLevel;
    }

	/////////////////////////////////////////////////////////////////
	
	public static void LevelUpHero()
	{
		// The level goes up before CalculateAll, so CurrentGrade and the next level-up price
		// reflect the new level.
		CurrentHeroLevel ++;
		CalculateAll();

		// The achievement receives the level as a 1-based count: stored level 9 reports 10.
		CheckAchievement(AchievementTypes.HeroLevel, CurrentHeroLevel + 1);

		DDGAManager.Instance.LogEvent(GACategoryCodes.Hero, GAActionCodes.LevelUp, "Hero", CurrentHeroLevel);
	}
	
	public static void CalculateHero()
	{
		// Both values are looked up for the current level; NextHeroLevelUpPrice is the cost of
		// moving past it.
		HeroEarningPerTap = DDUpgradeDataManager.GetHeroEarningPerTap(CurrentHeroLevel);
		NextHeroLevelUpPrice = DDUpgradeDataManager.GetHeroLevelUpPrice(CurrentHeroLevel);
	}
	
	public static bool IsHeroMaxLevel()
	{
		// Levels are 0-based, so with HeroMaxLevel 100 the last level is 99.
		if (CurrentHeroLevel >= DDGameManager.Instance.HeroMaxLevel - 1)
			return true;

		return false;
	}

	/////////////////////////////////////////////////////////////////
	
	public static bool IsGearBought(GearTypes gearType)
	{
		// Gear is owned as a prefix. Level 2 means gears 0, 1 and 2 are owned, and -1 means none.
		if (CurrentGearLevel >= (int)gearType)
			return true;
		
		return false;
	}
	
	public static void BuyGear(GearTypes gearType)
	{
		// The level is set to the bought index rather than incremented, so buying gear 3 at level
		// 1 also counts gear 2 as owned.
		CurrentGearLevel = (int)gearType;
		
		// Completing the hinted purchase moves the hint on and hides it.
		if (NextHintType == HintTypes.Gear)
		{
			IncreaseHint();
			DDMainPanel.Instance.HideHint();
		}

		// Adding 1 turns the gear index into the number of gears owned.
		CheckAchievement(AchievementTypes.CollectGear, CurrentGearLevel + 1);
		CalculateAll();
	}
	
	public static void CalculateGear()
	{
		AllGearEffectRate = 0;
		if (DDGameManager.Instance.m_useInitialValueForTest)
			AllGearEffectRate += DDGameManager.Instance.m_initialAllGearRateForTest;

		// Sums the effect rates of gears 0 through the current level. At level -1 the sum stays 0,
		// plus any test value, and CalculateAll then skips it.
		for (int i = 0; i < (int)GearTypes.TypeCount; ++i)
			if (i <= CurrentGearLevel)
				AllGearEffectRate += DDUpgradeDataManager.GetGearInfo((GearTypes)i).EffectRate;
		
		NextGearBuyPrice = 0;
		
		// The first gear above the current level is the next buy; if all are owned the price stays
		// 0.
		for (int i = 0; i < (int)GearTypes.TypeCount; ++i)
		{
			if (i > CurrentGearLevel)
			{
				NextGearBuyPrice = DDUpgradeDataManager.GetGearInfo((GearTypes)i).BasePrice;
				break;
			}
		}
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static bool IsCostumeBought(CostumeTypes costumeType)
	{
		if (CurrentCostumeLevel >= (int)costumeType)
			return true;
		
		return false;
	}
	
	public static bool BuyCostume(CostumeTypes costumeType)
	{
		// Sets the level to the bought index, with the same prefix ownership as gear.
		CurrentCostumeLevel = (int)costumeType;

		if (NextHintType == HintTypes.Costume)
		{
			IncreaseHint();
			DDMainPanel.Instance.HideHint();
		}

		CalculateAll();
		
		// The result is always true.
		return true;
	}
	
	public static void CalculateCostume()
	{
		AllCostumeEffectRate = 0;
		if (DDGameManager.Instance.m_useInitialValueForTest)
			AllCostumeEffectRate += DDGameManager.Instance.m_initialAllCostumeEffectRate;

		// The reduce rates of all owned costumes are added together and applied once, not
		// compounded.
		float autoTapIntervalTimeReduceRateTotal = 0;
		for (int i = 0; i < (int)CostumeTypes.TypeCount; ++i)
			if (i <= CurrentCostumeLevel)
			{
				AllCostumeEffectRate += DDUpgradeDataManager.GetCostumeInfo((CostumeTypes)i).EffectRate;
				autoTapIntervalTimeReduceRateTotal += DDUpgradeDataManager.GetCostumeInfo((CostumeTypes)i).AutoTapIntervalTimeReduceRate;
			}
		
		NextCostumeBuyPrice = 0;
		
		for (int i = 0; i < (int)CostumeTypes.TypeCount; ++i)
		{
			if (i > CurrentCostumeLevel)
			{
				NextCostumeBuyPrice = DDUpgradeDataManager.GetCostumeInfo((CostumeTypes)i).BasePrice;
				break;
			}
		}

		// Example: a base of 2 s with reduce rates 0.1 and 0.15 gives 2 × (1 − 0.25) = 1.5 s.
		AutoTapIntervalTime = DDGameManager.Instance.AutoTapBaseIntervalTime * (1f - autoTapIntervalTimeReduceRateTotal);
	}

	/// <summary>
	/// Only the worn costume changes. Nothing is recalculated because the effect rates depend on
	/// CurrentCostumeLevel, not on the costume worn.
	/// </summary>
	public static void EquipCostume(CostumeTypes costumeType)
	{
		CurrentCostume = costumeType;
	}

	/////////////////////////////////////////////////////////////////
	
	public static bool IsPetBought(PetTypes petType)
	{
		if (CurrentPetLevel >= (int)petType)
			return true;
		
		return false;
	}
	
	public static void BuyPet(PetTypes petType)
	{
		// Sets the level to the bought index, so every pet below it also counts as owned.
		CurrentPetLevel = (int)petType;

		if (NextHintType == HintTypes.Pet)
		{
			IncreaseHint();
			DDMainPanel.Instance.HideHint();
		}

		// Adding 1 turns the pet index into the number of pets owned.
		CheckAchievement(AchievementTypes.CollectPet, CurrentPetLevel + 1);
		CalculateAll();
	}
	
	public static void CalculatePet()
	{
		AllPetsEarningPerSec = 0;
		if (DDGameManager.Instance.m_useInitialValueForTest)
			AllPetsEarningPerSec += BigInteger.Parse(DDGameManager.Instance.m_initialAllPetsEarningPerSec);

		for (int i = 0; i < (int)PetTypes.TypeCount; ++i)
		{
			if (IsPetBought((PetTypes)i))
			{
				// Owned pets earn a flat base rate with no per-pet level. Unowned slots are set to
				// 0 so the whole list can be shown as is.
				m_petEarningPerSecList[i] = DDUpgradeDataManager.GetPetInfo((PetTypes)i).BaseEarningPerSec;

				AllPetsEarningPerSec += m_petEarningPerSecList[i];
			}
			else
			{
				m_petEarningPerSecList[i] = 0;
			}
		}
		
		NextPetBuyPrice = 0;
		
		for (int i = 0; i < (int)PetTypes.TypeCount; ++i)
		{
			// Because ownership is a prefix, the first unowned pet found here is index
			// CurrentPetLevel + 1.
			if (IsPetBought((PetTypes)i) == false)
			{
				NextPetBuyPrice = DDUpgradeDataManager.GetPetInfo((PetTypes)i).BasePrice;
				break;
			}
		}
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static bool IsMediaBought(MediaTypes mediaType)
	{
		if (CurrentMediaLevel >= (int)mediaType)
			return true;
		
		return false;
	}
	
	public static void BuyMedia(MediaTypes mediaType)
	{
		// Sets the level to the bought index, with prefix ownership like gear and pets.
		CurrentMediaLevel = (int)mediaType;
		
		if (NextHintType == HintTypes.Media)
		{
			IncreaseHint();
			DDMainPanel.Instance.HideHint();
		}

		CalculateAll();
	}
	
	public static void CalculateMedia()
	{
		AllMediaEffectRate = 0;
		if (DDGameManager.Instance.m_useInitialValueForTest)
			AllMediaEffectRate += DDGameManager.Instance.m_initialAllMediaEffectRate;

		// The media rates of owned items are summed and used in CalculateAll as a multiplier on
		// per-second earnings.
		for (int i = 0; i < (int)MediaTypes.TypeCount; ++i)
			if (i <= CurrentMediaLevel)
				AllMediaEffectRate += DDUpgradeDataManager.GetMediaInfo((MediaTypes)i).EffectRate;
		
		NextMediaBuyPrice = 0;
		
		for (int i = 0; i < (int)MediaTypes.TypeCount; ++i)
		{
			if (IsMediaBought((MediaTypes)i) == false)
			{
				NextMediaBuyPrice = DDUpgradeDataManager.GetMediaInfo((MediaTypes)i).BasePrice;
				break;
			}
		}
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static bool IsCyberCafeBought(CyberCafeTypes cafeType)
	{
		if (CurrentCyberCafeLevel >= (int)cafeType)
			return true;
		
		return false;
	}
	
	public static void BuyCyberCafe(CyberCafeTypes cafeType)
	{
		CurrentCyberCafeLevel = (int)cafeType;
		
		if (NextHintType == HintTypes.CyberCafe)
		{
			IncreaseHint();
			DDMainPanel.Instance.HideHint();
		}

		CalculateAll();
	}
	
	/// <summary>
	/// Adds time-based income to each cafe slot, using the per-second rates that CalculateCyberCafe
	/// sets.
	/// </summary>
	public static void EarnCyberCafe(float time)
	{
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
			m_cyberCafeEarningList[i] += CyberCafeEarningPerSecList[i] * DDGameManager.Instance.SecEarningApplyRate * (int)(time * 1000) / 1000;
	}
	
	public static void CalculateCyberCafe()
	{
		// Only per-slot rates are set here; no combined cafe total is computed in this method.
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
		{
			if (IsCyberCafeBought((CyberCafeTypes)i))
			{
				m_cyberCafeEarningPerSecList[i] = DDUpgradeDataManager.GetCyberCafeInfo((CyberCafeTypes)i).BaseEarningPerSec;
			}
			else
			{
				m_cyberCafeEarningPerSecList[i] = 0;
			}
		}
		
		NextCyberCafeBuyPrice = 0;
		
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
		{
			if (IsCyberCafeBought((CyberCafeTypes)i) == false)
			{
				NextCyberCafeBuyPrice = DDUpgradeDataManager.GetCyberCafeInfo((CyberCafeTypes)i).BasePrice;
				break;
			}
		}
	}
	
	/// <summary>
	/// Only owned cafes are counted, even though the list keeps a value for every slot.
	/// </summary>
	public static BigInteger GetAllCyberCafeEarning()
	{
		BigInteger result = 0;
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
		{
			if (IsCyberCafeBought((CyberCafeTypes)i))
				result += m_cyberCafeEarningList[i];
		}
		
		return result;
	}
	
	public static void ResetAllCyberCafeEarning()
	{
		// Clears the stored earnings of every slot, owned or not.
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
			m_cyberCafeEarningList[i] = 0;
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static bool IsLeagueBought(LeagueTypes leagueType)
	{
		if (CurrentLeagueLevel >= (int)leagueType)
			return true;
		
		return false;
	}
	
	public static void BuyLeague(LeagueTypes leagueType)
	{
		CurrentLeagueLevel = (int)leagueType;
		
		if (NextHintType == HintTypes.League)
		{
			IncreaseHint();
			DDMainPanel.Instance.HideHint();
		}

		CalculateAll();
	}
	
	public static void EarnLeague(float time)
	{
		// Uses the same millisecond scaling as EarnCyberCafe, on the league rates.
		for (int i = 0; i < (int)LeagueTypes.TypeCount; ++i)
			m_leagueEarningList[i] += LeagueEarningPerSecList[i] * DDGameManager.Instance.SecEarningApplyRate * (int)(time * 1000) / 1000;
	}
	
	/// <summary>
	/// Like CalculatePet, it also keeps a running total, AllLeagueEarningPerSec.
	/// </summary>
	public static void CalculateLeague()
	{
		AllLeagueEarningPerSec = 0;
		
		for (int i = 0; i < (int)LeagueTypes.TypeCount; ++i)
		{
			if (IsLeagueBought((LeagueTypes)i))
			{
				m_leagueEarningPerSecList[i] = DDUpgradeDataManager.GetLeagueInfo((LeagueTypes)i).BaseEarningPerSec;
				AllLeagueEarningPerSec += m_leagueEarningPerSecList[i];
			}
			else
			{
				m_leagueEarningPerSecList[i] = 0;
			}
		}
		
		NextLeagueBuyPrice = 0;
		
		for (int i = 0; i < (int)LeagueTypes.TypeCount; ++i)
		{
			if (IsLeagueBought((LeagueTypes)i) == false)
			{
				NextLeagueBuyPrice = DDUpgradeDataManager.GetLeagueInfo((LeagueTypes)i).BasePrice;
				break;
			}
		}
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static bool IsCompanyBought(CompanyTypes companyType)
	{
		return m_companyBoughtList[(int)companyType];
	}
	
	public static void BuyCompany(CompanyTypes companyType)
	{
		m_companyBoughtList[(int)companyType] = true;
		// The company's value starts at its purchase price and then grows over time.
		m_companyCurrentPriceList[(int)companyType] = DDUpgradeDataManager.GetCompanyInfo(companyType).BasePrice;
		
		CalculateAll();
	}
	
	public static void SellCompany(CompanyTypes companyType)
	{
		// Clearing both the flag and the value keeps the company out of GetAllCompanyCurrentPrice.
		m_companyBoughtList[(int)companyType] = false;
		m_companyCurrentPriceList[(int)companyType] = 0;
		CalculateAll();
	}
	
	public static void SellAllCompany()
	{
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
		{
			m_companyBoughtList[i] = false;
			m_companyCurrentPriceList[i] = 0;
		}
		CalculateAll();
	}
	
	public static void EarnCompany(float time)
	{
		// Same millisecond scaling as the other Earn methods. Unowned slots have a rate of 0, so
		// only owned companies grow.
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
			m_companyCurrentPriceList[i] += m_companyEarningPerSecList[i] * DDGameManager.Instance.SecEarningApplyRate * (int)(time * 1000) / 1000;
	}
	
	public static void CalculateCompany()
	{
		AllCompanyEarningPerSec = 0;
		AllCompanyBoughtPrice = 0;
		
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
		{
			if (IsCompanyBought((CompanyTypes)i))
			{
				// AllCompanyBoughtPrice sums the purchase prices of owned companies, separately
				// from their current values.
				AllCompanyBoughtPrice += DDUpgradeDataManager.GetCompanyInfo((CompanyTypes)i).BasePrice;
				m_companyEarningPerSecList[i] = DDUpgradeDataManager.GetCompanyInfo((CompanyTypes)i).BaseEarningPerSec;
				AllCompanyEarningPerSec += m_companyEarningPerSecList[i];
			}
			else
			{
				m_companyEarningPerSecList[i] = 0;
			}
		}
	}
	
	public static BigInteger GetAllCompanyCurrentPrice()
	{
		BigInteger result = 0;
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
			result += m_companyCurrentPriceList[i];
		return result;
	}
	
	/// <summary>
	/// Returns true as soon as one unowned company with a nonzero base price is affordable.
	/// </summary>
	public static bool IsBuyableCompany()
	{
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
		{
			if (IsCompanyBought((CompanyTypes)i) == false)
			{
				// 기본BasePrice가 0이면 구입할수 없음.
				if (DDUpgradeDataManager.GetCompanyInfo((CompanyTypes)i).BasePrice > 0)
				{
					if (TotalMoney >= DDUpgradeDataManager.GetCompanyInfo((CompanyTypes)i).BasePrice)
						return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Grows each owned company's value for offTime seconds and returns the total growth.
	/// </summary>
	public static BigInteger IncreaseCompanyPriceInOffTime(int offTime)
	{
		BigInteger increaseValue = 0;
		for (int i=0;i<(int)CompanyTypes.TypeCount;++i)
		{
			if (IsCompanyBought((CompanyTypes)i))
			{
				// The rate is cut to three decimals before use. Example: rate 0.5 becomes 500, so
				// 40 per second gives 40 × 500 / 1000 = 20, then × 60 s = 1200. Here the division
				// happens before multiplying by offTime, and SecEarningApplyRate is not applied.
				m_companyCurrentPriceList[i] += m_companyEarningPerSecList[i] * (int)(DDGameManager.Instance.CompanyIncreaseInOffTimeRate * 1000) / 1000 * offTime;
				// Recomputes the amount just added, so the return value is the total added across
				// companies.
				increaseValue += m_companyEarningPerSecList[i] * (int)(DDGameManager.Instance.CompanyIncreaseInOffTimeRate * 1000) / 1000 * offTime;
			}
		}
		
		return increaseValue;
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static bool IsGoodsBought(GoodsTypes goodsType)
	{
		// The bounds check makes any type outside the array read as not owned.
		if ((int)goodsType < m_goodsCountList.Length && m_goodsCountList[(int)goodsType] > 0)
			return true;
		
		return false;
	}
	
	public static void AddGoods(GoodsTypes goodsType)
	{
		// Counts keep rising with each copy; anything above 1 counts as a duplicate.
		++m_goodsCountList[(int)goodsType];
		
		CalculateAll();
	}
	
	public static void CalculateGoods()
	{
		AllGoodsEffectPercentage = 0;
		if (DDGameManager.Instance.m_useInitialValueForTest)
			AllGoodsEffectPercentage += DDGameManager.Instance.m_initialAllGoodsEffectRate;

		// Each owned kind adds the same fixed percentage whatever its count, so duplicates add
		// nothing.
		for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
			if (IsGoodsBought((GoodsTypes)i))
				AllGoodsEffectPercentage += DDUpgradeDataManager.GoodsEffectPercentage;
	}
	
	public static int GetOwnedGoodsKindCount()
	{
		int count = 0;
		for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
			if (IsGoodsBought((GoodsTypes)i))
				++count;
		return count;
	}
	
	/// <summary>
	/// Example: counts 3, 1, 0 and 2 give 2 + 0 + 0 + 1 = 3 duplicates.
	/// </summary>
	public static int GetAllDuplicateGoodsCount()
	{
		int count = 0;
		for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
			if (m_goodsCountList[i] > 1)
				count += (m_goodsCountList[i] - 1);
		return count;
	}

	public static void RefundAllDuplicateGoods()
	{
		// GoodsCountList 전부 지우고 1개만 유지, 지운 만큼 Gem 지급
		int count = 0;
		for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
		{
			if (m_goodsCountList[i] > 1)
			{
				count += (m_goodsCountList[i] - 1);
				m_goodsCountList[i] = 1;
			}
		}
		// Counts 3 and 2 with a refund of 5 gems each give (2 + 1) × 5 = 15 gems. No recalculation
		// is needed because every kind keeps at least 1, so the set of owned kinds is unchanged.
		AddGem(count * DDGameManager.Instance.GoodsRefundGemCount);
	}

	/////////////////////////////////////////////////////////////////
	
	public static bool IsSupporterBought(SupporterTypes supporterType)
	{
		// -1 means not bought; level 0 is the first owned level.
		if (CurrentSupporterLevelList[(int)supporterType] > -1)
			return true;
		
		return false;
	}
	
	public static bool IsSupporterMaxLevel(SupporterTypes supporterType)
	{
		// Levels are 0-based, so the top level is SupporterMaxLevel - 1.
		if (CurrentSupporterLevelList[(int)supporterType] >= DDGameManager.Instance.SupporterMaxLevel - 1)
			return true;
		
		return false;
	}
	
	public static void LevelUpSupporter(SupporterTypes supporterType)
	{
		// Starting from -1, this increment is the purchase itself. CalculateAll runs before the
		// achievement check and the hint update so derived prices are current.
		CurrentSupporterLevelList[(int)supporterType]++;
		CalculateAll();

		// Sums the 1-based levels of owned supporters: levels 4, 0 and -1 give 5 + 1 = 6.
		int totalLevelCount = 0;
		for (int i = 0; i < (int)SupporterTypes.TypeCount; ++i)
		{
			if (IsSupporterBought((SupporterTypes)i))
				totalLevelCount += CurrentSupporterLevelList[i] + 1;
		}
		CheckAchievement(AchievementTypes.TotalSupportersLevel, totalLevelCount);

		if (NextHintType == HintTypes.Supporter)
		{
			IncreaseHint();
			DDMainPanel.Instance.HideHint();
		}

		DDGAManager.Instance.LogEvent(GACategoryCodes.Supporter, GAActionCodes.LevelUp, supporterType.ToString(), CurrentSupporterLevelList[(int)supporterType]);
	}

	public static int GetSupporterLevel(SupporterTypes supporterType)
	{
		return CurrentSupporterLevelList[(int)supporterType];
	}

	public static void CalculateSupporters()
	{
		NextSupporterMinPrice = 0;
		
		AllSupportersEarningPerSec = 0;
		if (DDGameManager.Instance.m_useInitialValueForTest)
			AllSupportersEarningPerSec += BigInteger.Parse(DDGameManager.Instance.m_initialAllSupportersEarningPerSec);

		for (int i = 0; i < (int)SupporterTypes.TypeCount; ++i)
		{
			// Every slot is reset first, so unowned supporters contribute 0 to the sum.
			m_supporterEarningPerSecList[i] = 0;
			m_supporterNextLevelEarningPerSecList[i] = 0;
			m_supporterLevelUpPriceList[i] = 0;
			
			if (IsSupporterBought((SupporterTypes)i))
			{
				m_supporterEarningPerSecList[i] = DDUpgradeDataManager.GetSupporterInfo((SupporterTypes)i).GetEarningPerSec(GetSupporterLevel((SupporterTypes)i));
			}
			
			// Next-level values are computed even for unowned supporters: at level -1 this asks
			// for level 0, which is the first purchase.
			m_supporterNextLevelEarningPerSecList[i] = DDUpgradeDataManager.GetSupporterInfo((SupporterTypes)i).GetEarningPerSec(GetSupporterLevel((SupporterTypes)i) + 1);
			m_supporterLevelUpPriceList[i] = DDUpgradeDataManager.GetSupporterInfo((SupporterTypes)i).GetLevelUpPrice(GetSupporterLevel((SupporterTypes)i) + 1);
			
			AllSupportersEarningPerSec += m_supporterEarningPerSecList[i];
		}
		
		// Finds the first unowned supporter that is unlocked. Supporter 0 always qualifies; later
		// ones need the previous supporter at NextSupporterUnlockLevel or above, and locked ones
		// are skipped while the scan continues. With unlock level 10, levels 12 and -1 give
		// supporter 1's price, while levels 5, -1 and -1 leave the price at 0.
		for (int i = 0; i < (int)SupporterTypes.TypeCount; ++i)
		{
			if (IsSupporterBought((SupporterTypes)i) == false)
			{
				if (i == 0)
				{
					NextSupporterMinPrice = DDUpgradeDataManager.GetSupporterInfo((SupporterTypes)i).BasePrice;
					break;
				}
				else
				{
					if (CurrentSupporterLevelList[i - 1] >= DDGameManager.Instance.NextSupporterUnlockLevel)
					{
						NextSupporterMinPrice = DDUpgradeDataManager.GetSupporterInfo((SupporterTypes)i).BasePrice;
						break;
					}
				}
			}
		}
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static void IncreaseHint()
	{
		// Steps to the next hint, then passes over hints whose first item is already owned. Each
		// check runs once in the order written, so after a skip only the checks further down can
		// apply to the new value.
		++NextHintType;
		
		if (NextHintType == HintTypes.Gear)
		{
			if (IsGearBought(GearTypes.Gear00))
				++NextHintType;
		}
		
		if (NextHintType == HintTypes.Supporter)
		{
			if (IsSupporterBought(SupporterTypes.Supporter00))
				++NextHintType;
		}
		
		if (NextHintType == HintTypes.Pet)
		{
			if (IsPetBought(PetTypes.Pet00))
				++NextHintType;
		}
		
		if (NextHintType == HintTypes.Costume)
		{
			if (IsCostumeBought(CostumeTypes.Training))
				++NextHintType;
		}
		
		if (NextHintType == HintTypes.Media)
		{
			if (IsMediaBought(MediaTypes.Media00))
				++NextHintType;
		}
	}
	
	/////////////////////////////////////////////////////////////////
	
	public static void CheckAchievement(AchievementTypes achievementType, long value = 1)
	{
		// Accumulate-type achievements add the value. Others keep the largest value seen, so a
		// lower report never lowers progress.
		if (DDAchievementDataManager.GetAchievmentInfo(achievementType).CheckType == AchievementCheckTypes.Accumulate)
		{
			m_achievedValueList[(int)achievementType] += value;
		}
		else if (value > m_achievedValueList[(int)achievementType])
		{
			m_achievedValueList[(int)achievementType] = value;
		}

		if (IsAchievementRewardable(achievementType))
			DDMainPanel.Instance.ShowAchievementNoticeMark(true);
	}

	public static bool IsAchievementRewardable(AchievementTypes achievementType)
	{
		// Checked first so that the index into LevelInfoList below stays within range.
		if (IsAllRewardedAchievement(achievementType))
			return false;

		// Compares progress only with the goal of the next unrewarded level.
		if (m_achievedValueList[(int)achievementType] >= DDAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList[m_nextAchievementLevelList[(int)achievementType]].GoalValue)
			return true;
		return false;
	}

	/// <summary>
	/// True if any achievement has a reward waiting.
	/// </summary>
	public static bool IsAchievementRewardable()
	{
		for (int i = 0; i < (int)AchievementTypes.TypeCount; ++i)
			if (IsAchievementRewardable((AchievementTypes)i))
				return true;

		return false;
	}
	
	public static bool IsAllRewardedAchievement(AchievementTypes achievementType)
	{
		if (m_nextAchievementLevelList[(int)achievementType] >= DDAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList.Count)
			return true;

		return false;
	}
	
	public static int RewardAchievement(AchievementTypes achievementType)
	{
		// Reads the level at the next index without its own check, so it expects a rewardable
		// achievement. The gems are granted before the level index moves on.
		int rewardValue = DDAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList[NextAchievementRewardLevel(achievementType)].RewardValue;
		AddGem(rewardValue);
		m_nextAchievementLevelList[(int)achievementType] = m_nextAchievementLevelList[(int)achievementType] + 1;

		// Logs the level just rewarded, one below the new next index.
		DDGAManager.Instance.LogEvent(GACategoryCodes.Achievement, GAActionCodes.Reward, achievementType.ToString(), m_nextAchievementLevelList[(int)achievementType] - 1);

		return rewardValue;
	}
	
	public static int NextAchievementRewardLevel(AchievementTypes achievementType)
	{
		return m_nextAchievementLevelList[(int)achievementType];
	}
	
	public static long CurrentAchievedValue(AchievementTypes achievementType)
	{
		return m_achievedValueList[(int)achievementType];
	}

	/////////////////////////////////////////////////////////////////
	
	public static void CalculateTapBonusRate()
	{
	}

	public static int GetMainScore()
	{
		// Weighted score: cafe level 2, hero level 49 and 5 goods kinds give 3×100000 + 50×100 +
		// 5×30 = 305150.
		int mainScore = 0;
		mainScore += ((int)CurrentCyberCafeLevel + 1) * 100000;
		mainScore += ((int)CurrentHeroLevel + 1) * 100;
		mainScore += GetOwnedGoodsKindCount() * 30;

		return mainScore;
	}

	/////////////////////////////////////////////////////////////////
	
	public static void DeleteAll()
	{
		// Clears both stores; the in-memory fields keep their values until a loader runs.
		ObscuredPrefs.DeleteAll();
		PlayerPrefs.DeleteAll();
	}
	
	public static byte[] Serialize()
	{
		ObscuredFloat value = 10000.0f;
		MemoryStream ms = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(ms);
		writer.Write((float)value);
		writer.Flush();
		ms.Close();
		return ms.ToArray();
	}
	
	public static void Deserialize(byte[] data)
	{
		MemoryStream ms = new MemoryStream(data);   
		BinaryReader reader = new BinaryReader(ms);
		ObscuredFloat value = reader.ReadSingle();
		ms.Close();
	}
	
	/// <summary>
	/// Builds a table of the saved state for JSON. Bools become "Y" or "N", BigIntegers become
	/// decimal strings, and per-slot values become arrays of small tables in slot order.
	/// </summary>
	public static Hashtable GetJson()
	{
		Hashtable table = new Hashtable();
		
		// The account comes from the social login when logged in, and is empty otherwise; the
		// stored UserAccount field is not used here.
		table.Add("UserAccount", DDSocialManager.Instance.IsLoggedIn ? DDSocialManager.Instance.UserId : string.Empty);
		table.Add("Nickname", Nickname);
		table.Add("IsRemoveAds", IsRemoveAds ? "Y" : "N");
		table.Add("TimeCheatingCount", (int)TimeCheatingCount);
		table.Add("UsedCouponPackList", (string)UsedCouponPackList);
		table.Add("TotalMoney", TotalMoney.ToString());
		table.Add("TotalGem", (int)TotalGem);
		table.Add("TotalSuperGem", (int)TotalSuperGem);
		table.Add("TotalKillCount", (int)TotalKillCount);
		table.Add("CurrentHeroLevel", (int)CurrentHeroLevel);
		
		ArrayList supporterList = new ArrayList();
		for (int i = 0; i < (int)SupporterTypes.TypeCount; ++i)
		{
			Hashtable supporter = new Hashtable();
			supporter.Add("CurrentSupporterLevel", (int)CurrentSupporterLevelList[i]);
			
			supporterList.Add(supporter);
		}
		table.Add("Supporter", supporterList);
		
		table.Add("CurrentGearLevel", (int)CurrentGearLevel);
		table.Add("CurrentCostumeLevel", (int)CurrentCostumeLevel);
		table.Add("CurrentCostume", (int)CurrentCostume);
		table.Add("CurrentPetLevel", (int)CurrentPetLevel);
		table.Add("CurrentMediaLevel", (int)CurrentMediaLevel);
		table.Add("CurrentCyberCafeLevel", (int)CurrentCyberCafeLevel);
		
		ArrayList cyberCafeList = new ArrayList();
		for (int i = 0; i < (int)CyberCafeTypes.TypeCount; ++i)
		{
			Hashtable cafe = new Hashtable();
			cafe.Add("CyberCafeEarning", m_cyberCafeEarningList[i].ToString());
			cyberCafeList.Add(cafe);
		}
		table.Add("CyberCafe", cyberCafeList);
		
		ArrayList companyList = new ArrayList();
		for (int i = 0; i < (int)CompanyTypes.TypeCount; ++i)
		{
			Hashtable company = new Hashtable();
			company.Add("CompanyBought", m_companyBoughtList[i] ? "Y" : "N");
			company.Add("CompanyCurrentPrice", m_companyCurrentPriceList[i].ToString());
			companyList.Add(company);
		}
		table.Add("Company", companyList);
		
		ArrayList achievementList = new ArrayList();
		for (int i = 0; i < (int)AchievementTypes.TypeCount; ++i)
		{
			Hashtable achievement = new Hashtable();
			achievement.Add("AchievedValue", (long)m_achievedValueList[i]);
			achievement.Add("NextAchievementLevel", m_nextAchievementLevelList[i]);
			
			achievementList.Add(achievement);
		}
		table.Add("Achievement", achievementList);
		
		string goodsCounts = string.Empty;
		for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
		{
			goodsCounts += m_goodsCountList[i].ToString();
			goodsCounts += ";";
		}
		table.Add("GoodsCounts", goodsCounts);

		table.Add("NextHintType", (int)NextHintType);
		return table;
	}
	
	/// <summary>
	/// Reverses GetJson. UsedCouponPackList, TotalSuperGem and GoodsCounts are optional; all other
	/// keys are read without any presence check. Derived values still need CalculateAll afterwards.
	/// </summary>
	public static void LoadFromJson(string data)
	{
		// The two lists are refilled with Add below, so they are emptied first.
		CurrentSupporterLevelList.Clear();
		// The cafe earnings and company bought flags are cleared; the JSON sets them again.
		System.Array.Clear(m_cyberCafeEarningList, 0, m_cyberCafeEarningList.Length);
		System.Array.Clear(m_companyBoughtList, 0, m_companyBoughtList.Length);
		m_achievedValueList.Clear();
		m_nextAchievementLevelList.Clear();

		// The casts assume that objects decode as Hashtable and arrays as ArrayList.
		Hashtable table = (Hashtable)DDMiniJSON.JsonDecode(data);
		
		// Any value other than "Y" reads as false.
		IsRemoveAds = (table["IsRemoveAds"].ToString() == "Y" ? true : false);
		TimeCheatingCount = int.Parse(table["TimeCheatingCount"].ToString());
		if (table.ContainsKey("UsedCouponPackList"))
			UsedCouponPackList = table["UsedCouponPackList"].ToString();
		else
			UsedCouponPackList = string.Empty;
		Nickname = table["Nickname"].ToString();
		TotalMoney = BigInteger.Parse(table["TotalMoney"].ToString());
		TotalGem = int.Parse(table["TotalGem"].ToString());
		if (table.ContainsKey("TotalSuperGem"))
			TotalSuperGem = int.Parse(table["TotalSuperGem"].ToString());
		else
			TotalSuperGem = 0;
		TotalKillCount = int.Parse(table["TotalKillCount"].ToString());
		CurrentHeroLevel = int.Parse(table["CurrentHeroLevel"].ToString());

		ArrayList supporterList = (ArrayList)table["Supporter"];
		for (int i = 0; i < (int)SupporterTypes.TypeCount; ++i)
		{
			// If the saved array is shorter, the remaining supporters are filled with -1, which
			// means not bought.
			if (supporterList.Count > i)
			{
				Hashtable supporter = (Hashtable)supporterList[i];
				CurrentSupporterLevelList.Add(int.Parse(supporter["CurrentSupporterLevel"].ToString()));
			}
			else
			{
				CurrentSupporterLevelList.Add(-1);
			}
		}

		CurrentGearLevel = int.Parse(table["CurrentGearLevel"].ToString());
		CurrentCostumeLevel = int.Parse(table["CurrentCostumeLevel"].ToString());
		CurrentCostume = (CostumeTypes)int.Parse(table["CurrentCostume"].ToString());
		CurrentPetLevel = int.Parse(table["CurrentPetLevel"].ToString());
		CurrentMediaLevel = int.Parse(table["CurrentMediaLevel"].ToString());
		CurrentCyberCafeLevel = int.Parse(table["CurrentCyberCafeLevel"].ToString());
		
		ArrayList cyberCafeList = (ArrayList)table["CyberCafe"];
		// Extra cafe entries in the JSON are ignored by the Length check; missing ones stay cleared.
		for (int i = 0; i < cyberCafeList.Count; ++i)
		{
			Hashtable cafe = (Hashtable)cyberCafeList[i];
			if (i < m_cyberCafeEarningList.Length)
				m_cyberCafeEarningList[i] = BigInteger.Parse(cafe["CyberCafeEarning"].ToString());
		}
		
		ArrayList companyList = (ArrayList)table["Company"];
		// Entries map by position to company slots.
		for (int i = 0; i < companyList.Count; ++i)
		{
			Hashtable company = (Hashtable)companyList[i];
			m_companyBoughtList[i] = (company["CompanyBought"].ToString() == "Y" ? true : false);
			m_companyCurrentPriceList[i] = BigInteger.Parse(company["CompanyCurrentPrice"].ToString());
		}

		ArrayList achievementList = (ArrayList)table["Achievement"];
		for (int i = 0; i < (int)AchievementTypes.TypeCount; ++i)
		{
			// Missing achievement entries start with progress 0 at level 0.
			if (achievementList.Count > i)
			{
				Hashtable achievement = (Hashtable)achievementList[i];
				m_achievedValueList.Add(long.Parse(achievement["AchievedValue"].ToString()));
				m_nextAchievementLevelList.Add(int.Parse(achievement["NextAchievementLevel"].ToString()));
			}
			else
			{
				m_achievedValueList.Add(0);
				m_nextAchievementLevelList.Add(0);
			}
		}

		if (table.ContainsKey("GoodsCounts"))
		{
			// Parsed the same way as in LoadFromPrefs; without the key, all counts reset to 0.
			string[] goodsCounts = table["GoodsCounts"].ToString().Split(';');
			for (int i = 0; i < goodsCounts.Length && i < (int)GoodsTypes.TypeCount; ++i)
			{
				if (string.IsNullOrEmpty(goodsCounts[i]))
					m_goodsCountList[i] = 0;
				else
					m_goodsCountList[i] = int.Parse(goodsCounts[i]);
			}
		}
		else
		{
			for (int i = 0; i < (int)GoodsTypes.TypeCount; ++i)
				m_goodsCountList[i] = 0;
		}
		NextHintType = (HintTypes)int.Parse(table["NextHintType"].ToString());
	}
}
