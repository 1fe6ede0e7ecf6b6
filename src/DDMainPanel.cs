/*
 * Drives the main game screen's heads-up display: money, gem and grade readouts, booster and rage
 * gauges, supporter icons, "can afford" notice marks, a hint bubble, and the buttons that open the
 * other panels. Awake caches the money unit, sets the static Instance and starts the two pulsing
 * booster-bubble tweens. Start launches a coroutine that every 0.2 seconds rebuilds the booster
 * bubbles, supporter booster effects, notice marks and earning texts. Update redraws the
 * fast-changing gauges each frame. RefreshAll and its parts redraw the slower values and are
 * called again after a booster purchase.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ClickTutorial shares Hero's underlying value, so the two names are interchangeable and ShowHint
/// treats ClickTutorial exactly like Hero.
/// </summary>
public enum HintTypes
{
	Hero,
	ClickTutorial = Hero,
	Gear,
	Supporter,
	Pet,
	Costume,
	Media,
	CyberCafe,
	League
}

public class DDMainPanel : DDPanel {
	/// <summary>
	/// Set in Awake to the most recently awakened main panel, so other code and Start itself reach
	/// this screen through it.
	/// </summary>
	public static DDMainPanel Instance;

	public Text m_waveText;

	[SerializeField]
	Text m_moneyText;
	[SerializeField]
	Text m_gemText;
	[SerializeField]
	Text m_superGemText;
	[SerializeField]
	Text m_gradeText;
	[SerializeField]
	Text m_nextGradeLevelText;
	[SerializeField]
	Text m_gradeEffectRateText;
	[SerializeField]
	Text m_totalKillCountText;
	[SerializeField]
	Text m_goodsCountText;
	[SerializeField]
	Text m_finalTapEarningText;
	[SerializeField]
	Text m_finalSecEarningText;

	[SerializeField]
	Text m_settingButtonText;

	[SerializeField]
	Text m_shopButtonText;

	[SerializeField]
	Text m_achievementButtonText;

	[SerializeField]
	Image m_gradeBadge;

	[SerializeField]
	protected DDGauge m_gradeGauge;

	[SerializeField]
	protected Image m_rageGaugeBarImage;
	[SerializeField]
	protected Image m_rageGaugeBarFilterImage;
	[SerializeField]
	protected Text m_rageGaugeValueText;

	/// <summary>
	/// The three supporter arrays are parallel and indexed by a SupporterTypes value. The refresh
	/// coroutine walks the effect list up to SupporterTypes.MaxCount, and RefreshSupporter walks
	/// the icon list by m_supporterList.Length, so each array needs at least that many entries.
	/// </summary>
	[SerializeField]
	GameObject[] m_defaultSupporterIconList;
	[SerializeField]
	GameObject[] m_supporterList;
	[SerializeField]
	GameObject[] m_supporterBoosterEffectList;

	[SerializeField]
	DDGauge m_powerGauge;

	[SerializeField]
	DDGauge m_unlockGauge;

	/// <summary>
	/// The booster button, filter and price arrays are indexed by a BoosterTypes value, and Update
	/// and RefreshAll loop up to BoosterTypes.MaxCount, so each array needs one entry per booster
	/// type.
	/// </summary>
	[SerializeField]
	Button[] m_useBoosterButtonList;

	[SerializeField]
	Image[] m_useBoosterButtonFilterList;

	[SerializeField]
	Text[] m_boosterPriceTextList;
	
	[SerializeField]
	Text m_gachaPriceText;

	[SerializeField]
	Button m_rewardAdButton;

	[SerializeField]
	Text m_heroBoosterBubbleText;
	[SerializeField]
	Text m_supporterBoosterBubbleText;
	[SerializeField]
	Image m_heroBoosterBubble;
	[SerializeField]
	Image m_supporterBoosterBubble;

	[SerializeField]
	Image m_supporterButtonNoticeMark;
	[SerializeField]
	Image m_gearButtonNoticeMark;
	[SerializeField]
	Image m_costumeButtonNoticeMark;
	[SerializeField]
	Image m_petButtonNoticeMark;
	[SerializeField]
	Image m_mediaButtonNoticeMark;
	[SerializeField]
	Image m_companyButtonNoticeMark;
	[SerializeField]
	Image m_cyberCafeButtonNoticeMark;
	[SerializeField]
	Image m_achievementNoticeMark;
	[SerializeField]
	Text m_hintText;
	
	[SerializeField]
	Image m_hintBubbleImage;

	/// <summary>
	/// Cached once in Awake and appended by RefreshMoney, so RefreshMoney shows no unit if it runs
	/// before Awake.
	/// </summary>
	string m_moneyUnit;

	protected void Awake() {
		base.Awake();

		Instance = this;

		m_moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");

		m_settingButtonText.text = DDLocalizationManager.GetText("MainPanel.Setting");
		m_shopButtonText.text = DDLocalizationManager.GetText("MainPanel.Shop");
		m_achievementButtonText.text = DDLocalizationManager.GetText("MainPanel.Achievement");

		m_supporterBoosterBubbleText.text = DDLocalizationManager.GetText("MainPanel.SupporterBoosterBubble");

		// Both bubbles pulse endlessly between their current local scale and 1.1 by ping-pong
		// looping; the hero bubble runs on a 2 second cycle and the supporter bubble on a 3 second
		// cycle, so the two stay out of step.
		iTween.ScaleTo(m_heroBoosterBubble.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", 2.0f));
		iTween.ScaleTo(m_supporterBoosterBubble.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", 3.0f));
	}

	// Use this for initialization
	protected void Start () {
		base.Start();
		// The refresh loop is started here rather than in Awake, so it first runs after the
		// scene's other Awake calls have set their singletons.
		StartCoroutine(CoIntervalRefresh(0.2f));
		if (DDPlayerData.IsAchievementRewardable()) {
			// Instance is already this panel because Awake has run, so this only syncs the
			// achievement mark with whether a reward can be claimed.
			Instance.ShowAchievementNoticeMark(true);
		} else {
			Instance.ShowAchievementNoticeMark(false);
		}
		HideHint();
	}
	
	/// <summary>
	/// Loops forever, waiting intervalTime seconds before each pass, so the first update lands one
	/// interval after Start; Unity stops it when this object is destroyed or deactivated. Each pass
	/// reads the remaining booster times from DDMainScene and the prices and money from
	/// DDPlayerData.
	/// </summary>
	IEnumerator CoIntervalRefresh(float intervalTime) {
		while(true) {
			yield return new WaitForSeconds(intervalTime);

			// The hero bubble shows while any tap-side booster or the mouse battery has time left.
			// Each active one adds its label, but only the two tap boosters add their EffectValue
			// to the multiplier.
			if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.TapEarningBooster] > 0f
				|| DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.SuperTapEarningBooster] > 0f
				|| DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.MouseBattery] > 0f) {
				string bubbleText = string.Empty;
				string additionalText = string.Empty;
				int totalBoosterEffectValue = 0;
				if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.MouseBattery] > 0f) {
					bubbleText += "치킨 ";
				}
				if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.TapEarningBooster] > 0f) {
					bubbleText += "피자 ";
					totalBoosterEffectValue += DDUpgradeDataManager.GetBoosterInfo(BoosterTypes.TapEarningBooster).EffectValue;
				}
				if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.SuperTapEarningBooster] > 0f) {
					bubbleText += "핫윙 ";
					totalBoosterEffectValue += DDUpgradeDataManager.GetBoosterInfo(BoosterTypes.SuperTapEarningBooster).EffectValue;
				}
				// The blue second line appears only when the summed multiplier is positive. For
				// example, tap boosters with effect values 2 and 5 both active give a line reading
				// 7, while an active mouse battery alone gives no second line.
				if (totalBoosterEffectValue > 0) {
					additionalText = string.Format("\r\n<color=blue>(탭당 {0}배)</color>", totalBoosterEffectValue);
				}
				bubbleText += "파워!~~";
				m_heroBoosterBubble.enabled = true;
				m_heroBoosterBubbleText.text = bubbleText + additionalText;
				m_heroBoosterBubbleText.enabled = true;
			} else {
				m_heroBoosterBubble.enabled = false;
				m_heroBoosterBubbleText.enabled = false;
			}

			// While either per-second booster runs, the booster effect is shown only on supporters
			// already bought; unbought slots are switched off explicitly so an earlier pass cannot
			// leave them lit.
			if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.SecEarningBooster] > 0f
				|| DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.SuperSecEarningBooster] > 0f) {
				for (int i = 0; i < (int)SupporterTypes.MaxCount; i++) {
					if(DDPlayerData.IsSupporterBought((SupporterTypes)i)) {
						m_supporterBoosterEffectList[i].SetActive(true);
					} else {
						m_supporterBoosterEffectList[i].SetActive(false);
					}
				}
				string bubbleText = string.Empty;
				string additionalText = string.Empty;
				int totalBoosterEffectValue = 0;
				if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.SecEarningBooster] > 0f) {
					bubbleText += "짜장 ";
					totalBoosterEffectValue += DDUpgradeDataManager.GetBoosterInfo(BoosterTypes.SecEarningBooster).EffectValue;
				}
				if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.SuperSecEarningBooster] > 0f) {
					bubbleText += "짬뽕 ";
					totalBoosterEffectValue += DDUpgradeDataManager.GetBoosterInfo(BoosterTypes.SuperSecEarningBooster).EffectValue;
				}
				bubbleText += "파워!~~";
				
				if (totalBoosterEffectValue > 0) {
					additionalText = string.Format("\r\n<color=blue>(초당 {0}배)</color>", totalBoosterEffectValue);
				}
				m_supporterBoosterBubble.enabled = true;
				m_supporterBoosterBubbleText.text = bubbleText + additionalText;
				m_supporterBoosterBubbleText.enabled = true;
			} else {
				// With no per-second booster running, every effect slot is cleared before both
				// bubble parts are hidden.
				for (int i = 0; i < (int)SupporterTypes.MaxCount; i++) {
					m_supporterBoosterEffectList[i].SetActive(false);
				}
				m_supporterBoosterBubble.enabled = false;
				m_supporterBoosterBubbleText.enabled = false;
			}

			// A next price of zero means there is nothing left to buy in that category, so the
			// mark stays off. Otherwise it lights when money covers the price; for example 500
			// money against a next gear price of 300 lights the gear mark.
			if (DDPlayerData.NextSupporterMinPrice != BigInteger.Zero && DDPlayerData.TotalMoney >= DDPlayerData.NextSupporterMinPrice) {
				m_supporterButtonNoticeMark.enabled = true;
			} else {
				m_supporterButtonNoticeMark.enabled = false;
			}
			if (DDPlayerData.NextGearBuyPrice != BigInteger.Zero && DDPlayerData.TotalMoney >= DDPlayerData.NextGearBuyPrice) {
				m_gearButtonNoticeMark.enabled = true;
			} else {
				m_gearButtonNoticeMark.enabled = false;
			}
			if (DDPlayerData.NextCostumeBuyPrice != BigInteger.Zero && DDPlayerData.TotalMoney >= DDPlayerData.NextCostumeBuyPrice) {
				m_costumeButtonNoticeMark.enabled = true;
			} else {
				m_costumeButtonNoticeMark.enabled = false;
			}
			if (DDPlayerData.NextPetBuyPrice != BigInteger.Zero && DDPlayerData.TotalMoney >= DDPlayerData.NextPetBuyPrice) {
				m_petButtonNoticeMark.enabled = true;
			} else {
				m_petButtonNoticeMark.enabled = false;
			}
			if (DDPlayerData.NextMediaBuyPrice != BigInteger.Zero && DDPlayerData.TotalMoney >= DDPlayerData.NextMediaBuyPrice) {
				m_mediaButtonNoticeMark.enabled = true;
			} else {
				m_mediaButtonNoticeMark.enabled = false;
			}
			// The company mark uses DDPlayerData's own affordability check instead of a price
			// comparison.
			if (DDPlayerData.IsBuyableCompany() == true) {
				m_companyButtonNoticeMark.enabled = true;
			} else {
				m_companyButtonNoticeMark.enabled = false;
			}
			if (DDPlayerData.NextCyberCafeBuyPrice != BigInteger.Zero && DDPlayerData.TotalMoney >= DDPlayerData.NextCyberCafeBuyPrice) {
				m_cyberCafeButtonNoticeMark.enabled = true;
			} else {
				m_cyberCafeButtonNoticeMark.enabled = false;
			}
			// The per-tap and per-second earnings come from DDMainScene's final figures, which
			// include active boosters, formatted as a Korean amount into localized templates.
			m_finalTapEarningText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerTap"), DDUtil.GetKoreanAmountString(DDMainScene.Instance.GetFinalEarningPerTap()));
			m_finalSecEarningText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerSec"), DDUtil.GetKoreanAmountString(DDMainScene.Instance.GetFinalEarningPerSec()));
		}
	}

	/// <summary>
	/// Runs every frame for the gauges that change continuously, unlike the coroutine's 0.2 second
	/// pass.
	/// </summary>
	protected void Update() {
		for (int i = 0; i < (int)BoosterTypes.MaxCount; i++) {
			// Each booster button's filter fills by the fraction of its duration still left; for
			// example 30 seconds remaining of a 60 second booster gives 0.5, and an expired
			// booster gives 0.
			m_useBoosterButtonFilterList[i].fillAmount = DDMainScene.Instance.RemainBoosterTimeList[i] / DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)i).Time;
		}
		// The reward ad button is usable when either ad source is not skipped and has a video
		// ready; Unity Ads is checked first, and AdMob only when that fails.
		if (DDGameManager.Instance.SkipUnityAds == false && DDUnityAdsManager.Instance.IsReadyRewardVideoAd() == true) {
			m_rewardAdButton.interactable = true;
		} else if (DDGameManager.Instance.SkipAdMobRewardVideoAd == false && DDAdMobManager.Instance.IsReadyRewardVideoAd() == true) {
			m_rewardAdButton.interactable = true;
		} else {
			m_rewardAdButton.interactable = false;
		}
		// During rage the touch bar is emptied and its text cleared, and the filter shows
		// remaining rage time; for example 3 of 10 seconds gives 0.3. Otherwise the bar shows
		// touches toward the rage threshold; 12 touches of 40 reads "12/40" with fill 0.3.
		if (DDMainScene.Instance.RemainRageTime > 0f) {
			m_rageGaugeValueText.text = string.Empty;
			m_rageGaugeBarImage.fillAmount = 0f;
			m_rageGaugeBarFilterImage.fillAmount = DDMainScene.Instance.RemainRageTime / DDGameManager.Instance.RageTime;
		} else {
			m_rageGaugeValueText.text = DDMainScene.Instance.RageTouchedCount.ToString() + "/" + DDGameManager.Instance.BaseRageMaxCount.ToString();
			m_rageGaugeBarImage.fillAmount = (float)DDMainScene.Instance.RageTouchedCount / (float)DDGameManager.Instance.BaseRageMaxCount;
			m_rageGaugeBarFilterImage.fillAmount = 0f;
		}
		
		
	}

	/// <summary>
	/// Redraws every value that changes only on purchases or rewards; booster purchases call it so
	/// the spent gems show at once.
	/// </summary>
	public override void RefreshAll() {
		base.RefreshAll();

		RefreshMoney();
		RefreshDashboard();
		RefreshGems();
		RefreshSupporter();
		RefreshGrade();
		for (int i = 0; i < (int)BoosterTypes.MaxCount; i++) {
			m_boosterPriceTextList[i].text = DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)i).Price.ToString();
		}
		m_gachaPriceText.text = DDGameManager.Instance.GachaPrice.ToString();
		// Shows how many goods kinds are owned out of the total number of GoodsTypes, as "owned
		// /total".
		m_goodsCountText.text = DDPlayerData.GetOwnedGoodsKindCount().ToString() + " /" + ((int)GoodsTypes.MaxCount).ToString();
	}


	public void RefreshMoney() {
		m_moneyText.text = DDUtil.GetKoreanAmountString(DDPlayerData.TotalMoney) + m_moneyUnit;
	}
	
	public void RefreshDashboard() {
	}

	public void RefreshGems() {
		// Both gem counts are shown with an "x" prefix, such as "x25".
		m_gemText.text = "x" + DDPlayerData.TotalGem.ToString();
		m_superGemText.text = "x" + DDPlayerData.TotalSuperGem.ToString();
	}

	public void RefreshGrade() {
		// The localization key is built from the current grade padded to at least two characters
		// with leading zeros.
		m_gradeText.text = DDLocalizationManager.GetText("Grade.Grade" + DDPlayerData.CurrentGrade.ToString().PadLeft(2, '0') + ".Name");
		// A grade above None adds the localized effect text filled with GradeBoosterRate; the None
		// grade adds the no-effect text instead.
		if ((int)DDPlayerData.CurrentGrade > (int)GradeTypes.None) {
			m_gradeText.text += "     (" + string.Format(DDLocalizationManager.GetText("MainPanel.GradeEffect"), DDPlayerData.GradeBoosterRate)
			+ ")";
		} else {
			m_gradeText.text += "     (" + DDLocalizationManager.GetText("MainPanel.NoEffect")
				+ ")";
		}

		m_gradeBadge.enabled = true;
		// The badge sprite is picked by the grade's integer value, so IconGradeList needs an entry
		// for every grade, None included.
		m_gradeBadge.sprite = DDIconManager.Instance.IconGradeList[(int)DDPlayerData.CurrentGrade];

		// A positive NextGradeUpLevel means a higher grade exists. The gauge places the hero
		// within a 100-level span ending at that level; for example next grade at 200 and hero
		// level 150 gives 150 - 100 = 50 of 100, and the label shows 201. Otherwise the gauge is
		// set full and the label shows the max text.
		if (DDPlayerData.NextGradeUpLevel > 0L) {
			m_gradeGauge.RefreshGauge(100f, (int)DDPlayerData.CurrentHeroLevel - (DDPlayerData.NextGradeUpLevel - 100L));
			m_nextGradeLevelText.text = string.Format(DDLocalizationManager.GetText("MainPanel.NextGradeLevel"), DDPlayerData.NextGradeUpLevel + 1L);
		} else {
			m_gradeGauge.RefreshGauge(1f, 1f);
			m_nextGradeLevelText.text = DDLocalizationManager.GetText("Common.Max");
		}
	}

	public void RefreshSupporter() {
		for (int i = 0; i < m_supporterList.Length; i++) {

			// Each slot shows either the placeholder icon or the bought supporter, never both.
			if (DDPlayerData.IsSupporterBought((SupporterTypes)i)) {
				m_defaultSupporterIconList[i].SetActive(false);
				m_supporterList[i].SetActive(true);
			} else {
				m_defaultSupporterIconList[i].SetActive(true);
				m_supporterList[i].SetActive(false);
			}
		}
	}

	public void OnPauseButtonClicked() {
		DDPausePanel.Instance.Open();
	}

	/// <summary>
	/// Each category button toggles its own panel: if it is open it closes, otherwise it opens and
	/// the other eight side panels close, so at most one of them is open after any of these
	/// handlers.
	/// </summary>
	public void OnSupporterButtonClicked() {
		if (DDSupporterPanel.Instance.isActiveAndEnabled) {
			DDSupporterPanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Open();
			DDGearPanel.Instance.Close();
			DDCostumePanel.Instance.Close();
			DDPetPanel.Instance.Close();
			DDMediaPanel.Instance.Close();
			DDCyberCafePanel.Instance.Close();
			DDCompanyPanel.Instance.Close();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Close();
		}
	}

	public void OnGearButtonClicked() {
		if (DDGearPanel.Instance.isActiveAndEnabled) {
			DDGearPanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Close();
			DDGearPanel.Instance.Open();
			DDCostumePanel.Instance.Close();
			DDPetPanel.Instance.Close();
			DDMediaPanel.Instance.Close();
			DDCyberCafePanel.Instance.Close();
			DDCompanyPanel.Instance.Close();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Close();
		}
	}

	public void OnCostumeButtonClicked() {
		if (DDCostumePanel.Instance.isActiveAndEnabled) {
			DDCostumePanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Close();
			DDGearPanel.Instance.Close();
			DDCostumePanel.Instance.Open();
			DDPetPanel.Instance.Close();
			DDMediaPanel.Instance.Close();
			DDCyberCafePanel.Instance.Close();
			DDCompanyPanel.Instance.Close();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Close();
		}
	}

	public void OnPetButtonClicked() {
		if (DDPetPanel.Instance.isActiveAndEnabled) {
			DDPetPanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Close();
			DDGearPanel.Instance.Close();
			DDCostumePanel.Instance.Close();
			DDPetPanel.Instance.Open();
			DDMediaPanel.Instance.Close();
			DDCyberCafePanel.Instance.Close();
			DDCompanyPanel.Instance.Close();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Close();
		}
	}

	public void OnMediaButtonClicked() {
		if (DDMediaPanel.Instance.isActiveAndEnabled) {
			DDMediaPanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Close();
			DDGearPanel.Instance.Close();
			DDCostumePanel.Instance.Close();
			DDPetPanel.Instance.Close();
			DDMediaPanel.Instance.Open();
			DDCyberCafePanel.Instance.Close();
			DDCompanyPanel.Instance.Close();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Close();
		}
	}

	public void OnCyberCafeButtonClicked() {
		if (DDCyberCafePanel.Instance.isActiveAndEnabled) {
			DDCyberCafePanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Close();
			DDGearPanel.Instance.Close();
			DDCostumePanel.Instance.Close();
			DDPetPanel.Instance.Close();
			DDMediaPanel.Instance.Close();
			DDCyberCafePanel.Instance.Open();
			DDCompanyPanel.Instance.Close();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Close();
		}
	}

	public void OnCompanyButtonClicked() {
		if (DDCompanyPanel.Instance.isActiveAndEnabled) {
			DDCompanyPanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Close();
			DDGearPanel.Instance.Close();
			DDCostumePanel.Instance.Close();
			DDPetPanel.Instance.Close();
			DDMediaPanel.Instance.Close();
			DDCyberCafePanel.Instance.Close();
			DDCompanyPanel.Instance.Open();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Close();
		}
	}

	public void OnGoodsButtonClicked() {
		if (DDGoodsPanel.Instance.isActiveAndEnabled) {
			DDGoodsPanel.Instance.Close();
		} else {
			DDSupporterPanel.Instance.Close();
			DDGearPanel.Instance.Close();
			DDCostumePanel.Instance.Close();
			DDPetPanel.Instance.Close();
			DDMediaPanel.Instance.Close();
			DDCyberCafePanel.Instance.Close();
			DDCompanyPanel.Instance.Close();
			DDLeaguePanel.Instance.Close();
			DDGoodsPanel.Instance.Open();
		}
	}

	public void OnLeagueButtonClicked() {
	}

	public void OnRoomButtonClicked() {
	}

	public void OnShopButtonClicked() {
		DDShopPanel.Instance.Open();
	}

	public void OnGachaButtonClicked() {
		// With enough gems the gacha opens directly; otherwise a dialog offers a reward ad, and
		// Yes plays the ad and then closes the dialog, while No has no callback.
		if (DDPlayerData.TotalGem >= DDGameManager.Instance.GachaPrice) {
			DDGachaPanel.Instance.Activate();
		} else {
			var t_popup = DDDialogManager.Instance.GetDialog();
			t_popup.Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.NotEnoughGemSoWatchAd"), DDLocalizationManager.GetText("Common.Yes"), delegate {
				DDMainScene.Instance.ShowRewardAd();
				t_popup.Close();
			}, DDLocalizationManager.GetText("Common.No"), null, true);
		}
	}

	public void OnAchievementButtonClicked() {
		DDAchievementPanel.Instance.Open();
	}

	public void OnLeaderboardButtonClicked() {
		// A player who is not logged in only starts the login here; the leaderboard opens on a
		// later press once login has succeeded.
		if (DDSocialManager.Instance.IsLoggedIn) {
			UnityEngine.Social.ShowLeaderboardUI();
		} else {
			DDSocialManager.Instance.LogIn();
		}
	}

	public void OnSocialAchievementButtonClicked() {
		// Same rule as the leaderboard button: the first press while logged out only logs in.
		if (DDSocialManager.Instance.IsLoggedIn) {
			UnityEngine.Social.ShowAchievementsUI();
		} else {
			DDSocialManager.Instance.LogIn();
		}
	}

	public void OnLoadFromJsonButtonClicked() {
		DDMainScene.Instance.LoadDataFromJson();
	}

	public void OnShowSavedGameUIButtonClicked() {
		DDPlayerManager.Instance.ShowSelectUI();
	}

	public void OnAutoMouseButtonClicked() {
		DDAutoMouseQuestionPanel.Instance.Activate();
	}
	public void OnMyCollectionButtonClicked(){}
	public void OnGoOutButtonClicked(){}

	public void OnSettingButtonClicked() {
		DDSettingPanel.Instance.Open();
	}

	public void OnUseBoosterButtonClicked(int idx) {
		// A per-second booster, normal or super, is refused up front when the player has no
		// per-second earning. Otherwise gems would be spent on a zero-gain boost.
		if ((idx == (int)BoosterTypes.SecEarningBooster || idx == (int)BoosterTypes.SuperSecEarningBooster) && DDPlayerData.TotalEarningPerSecWithoutBooster <= BigInteger.Zero) {
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.NoEarningPerSecWarning"), DDLocalizationManager.GetText("Common.OK"), null, true);
			return;
		}
		// A booster can be bought only when its remaining time is zero or less, so pressing while
		// it is active does nothing and time never stacks.
		if (DDMainScene.Instance.RemainBoosterTimeList[idx] <= 0f) {
			// Super boosters are paid in super gems and on shortage only show a notice; the other
			// boosters are paid in gems and on shortage offer a reward ad.
			if (idx == (int)BoosterTypes.SuperTapEarningBooster || idx == (int)BoosterTypes.SuperSecEarningBooster) {
				if (DDPlayerData.TotalSuperGem >= DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)idx).Price) {
					// The price is taken before UseBooster starts the timer, and RefreshAll then
					// redraws the gem counts.
					DDPlayerData.ReduceSuperGem(DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)idx).Price);
					DDMainScene.Instance.UseBooster((BoosterTypes)idx);
					RefreshAll();
				} else {
					DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.NotEnoughSuperGem"), DDLocalizationManager.GetText("Common.OK"), null, true);
				}
			} else
			if (DDPlayerData.TotalGem >= DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)idx).Price) {
				
					DDPlayerData.ReduceGem(DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)idx).Price);
					DDMainScene.Instance.UseBooster((BoosterTypes)idx);
					RefreshAll();
				
			} else {
				// Yes plays a reward ad and closes this dialog; the booster is not bought
				// afterwards, so the player must press the button again.
				var t_popup = DDDialogManager.Instance.GetDialog();
				t_popup.Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.NotEnoughGemSoWatchAd"), DDLocalizationManager.GetText("Common.Yes"), delegate {
					DDMainScene.Instance.ShowRewardAd();
					t_popup.Close();
				}, DDLocalizationManager.GetText("Common.No"), null, true);
			}
		}
	}

	public void OnRewardAdButtonClicked() {
		DDMainScene.Instance.ShowRewardAd();
	}

	public void ShowAchievementNoticeMark(bool show) {
		m_achievementNoticeMark.enabled = show;
	}

	/// <summary>
	/// Sets the hint text for the six listed types. Any other type, such as CyberCafe or League,
	/// keeps the text already there, yet the bubble is still shown.
	/// </summary>
	public void ShowHint(HintTypes hintType) {
		switch(hintType) {
			case HintTypes.Hero:
				m_hintText.text = DDLocalizationManager.GetText("Hint.Hero");
				break;
			case HintTypes.Gear:
				m_hintText.text = DDLocalizationManager.GetText("Hint.Gear");
				break;
			case HintTypes.Supporter:
				m_hintText.text = DDLocalizationManager.GetText("Hint.Supporter");
				break;
			case HintTypes.Pet:
				m_hintText.text = DDLocalizationManager.GetText("Hint.Pet");
				break;
			case HintTypes.Costume:
				m_hintText.text = DDLocalizationManager.GetText("Hint.Costume");
				break;
			case HintTypes.Media:
				m_hintText.text = DDLocalizationManager.GetText("Hint.Media");
				break;
			default:
				break;
		}
		m_hintBubbleImage.enabled = true;
	}

	/// <summary>
	/// Clears the text as well as hiding the bubble, so a later ShowHint with an unlisted type
	/// shows an empty bubble.
	/// </summary>
	public void HideHint() {
		m_hintText.text = string.Empty;
		m_hintBubbleImage.enabled = false;
	}
}
