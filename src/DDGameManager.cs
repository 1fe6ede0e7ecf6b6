/*
 * Holds game-wide tuning values, test switches and server settings as inspector-serialized fields
 * and exposes them, mostly read-only, through properties on a static Instance. Other code reaches
 * them through DDGameManager.Instance, which stays null until this component's Awake has run.
 * Apart from the public fields and statics, IsEventCouponRegistered is the only value with a
 * setter. AppInfoFileUrl is the one property that picks between fields, choosing by market type.
 * Awake also stops the device screen from sleeping.
 */
using UnityEngine;

public class DDGameManager : MonoBehaviour {
	/// <summary>
	/// Assigned only in Awake, so if a second DDGameManager wakes later it replaces the first.
	/// </summary>
	public static DDGameManager Instance;

	//──────────────────────────────────────
	// 変数群
	//──────────────────────────────────────
	//テスト用変数群(インスペクタで上書き可) (トランタイムで変えても反映されない変数なので注意)
	[SerializeField] bool m_deletePreviousPlayerDataForTest = false; //起動時に前回のデータを削除するか
	/// <summary>
	/// Like the other fields in this block, the value comes from the scene or prefab, and the
	/// initializer only applies when the component is first added.
	/// </summary>
	[SerializeField] bool m_disableAdsForTest = false;
	[SerializeField] int m_tapEarningApplyRate = 1; //コイン増加乗率
	[SerializeField] int m_secEarningApplyRate = 1; //コイン増加乗率（オートタップ）
	/// <summary>
	/// Kept as a string, unlike the gem counts; how it is parsed happens outside this class.
	/// </summary>
	[SerializeField] string m_initialMoneyForTest;
	[SerializeField] int m_initialGemForTest = 0;
	[SerializeField] int m_initialSuperGemForTest = 0;
	[SerializeField] bool m_youCanDoItAllForFreeForTest = false;
	[SerializeField] bool m_autoOpenGachaForTest = false; //ガチャチケットがあったらガチャをOPENする
	/// <summary>
	/// Read by DDDeliveryManager.Update: when true, Unity Ads readiness is ignored and only AdMob
	/// can enable the special receive buttons.
	/// </summary>
	[SerializeField] bool m_skipUnityAds = false;
	/// <summary>
	/// The AdMob counterpart; with both flags true, the delivery ad buttons stay disabled.
	/// </summary>
	[SerializeField] bool m_skipAdMobRewardVideoAd = false;
	/// <summary>
	/// From here on the test values are public fields with no property, so any code can read and
	/// write them directly.
	/// </summary>
	public bool m_skipIntroSceneForTest = false;
	public bool m_rapidTapPriceFreeForTest = false;
	public bool m_useInitialValueForTest = false;
	public int m_initialGradeBoostValueForTest = 100;
	/// <summary>
	/// Per the field's comment, 0 stops the counter.
	/// </summary>
	public int m_chickenTapSpeedPerSecForTest = 20; //チキンカウンターの1秒間にセットするタップ数(0で止める)
	/// <summary>
	/// A ulong goes up to about 1.8e19, well beyond the int range used by most other fields.
	/// </summary>
	public ulong m_initialHeroBasePriceForTest = 10000;
	public string m_initialHeroEarningPerTapForTest = "600";
	public int m_initialAllGearRateForTest = 241;
	public int m_initialAllCostumeEffectRate = 626;
	/// <summary>
	/// 5211874200 is larger than int.MaxValue (2147483647), so this and the other large earnings
	/// values are held as strings rather than ints.
	/// </summary>
	public string m_initialAllSupportersEarningPerSec = "5211874200";
	public string m_initialAllPetsEarningPerSec = "81389900";
	public int m_initialAllMediaEffectRate = 27;
	public int m_initialAllGoodsEffectRate = 2000;

	//以下上書きOKの変数群
	[SerializeField] protected int m_appExecuteVersion = 0;
	[SerializeField] string m_showingMarketVersion;
	[SerializeField] LanguageTypes m_defaultLanguage;
	[SerializeField] protected MarketTypes m_marketType;
	[SerializeField] protected SalesCountryTypes m_salesCountryType;
	/// <summary>
	/// Only one of these two URLs is used at a time; see AppInfoFileUrl.
	/// </summary>
	[SerializeField] protected string m_appStoreAppInfoFileUrl; //AppInfo.json置き場 起動時に読み込み
	[SerializeField] protected string m_googlePlayAppInfoFileUrl; //AppInfo.json置き場 起動時に読み込み
	[SerializeField] string m_serverApiSaveUrl; //セーブデータ送信先
	[SerializeField] string m_serverApiLoadUrl; //セーブデータ読み込み
	[SerializeField] string m_couponCheckUrl; //サーバークーポン確認先
	[SerializeField] string m_couponSaveUrl; //サーバークーポン使用データ送信先
	[SerializeField] string m_contactEmailAddress; //問い合わせ先アドレス
	[SerializeField] string m_cafeAddress; //公式カフェアドレス

	/// <summary>
	/// A public field with no property, so other code may change it at runtime.
	/// </summary>
	public Vector3 m_hidePosition; //画面外座標

	/// <summary>
	/// Static, so Unity does not serialize it and it does not appear in the inspector; one value is
	/// shared by the whole program.
	/// </summary>
	public static int TargetFPS = 60;
	[SerializeField] float m_rageTime;
	/// <summary>
	/// Exposed through GachaPercentageList, which returns this same array, so a caller that changes
	/// an element changes the live table.
	/// </summary>
	[SerializeField] int[] m_gachaPercentageList; //ガチャの確立
	[SerializeField] int m_adRewardCount; //広告で1日に貰える回数
	[SerializeField] int m_baseRageMaxCount; //怒りゲージの貯まる最大基本タップ数(スーパーダイダイは+1される)
	[SerializeField] float m_fruitAppearPercentage; //果物の出現割合
	[SerializeField] float m_itemDeployMinForce; //アイテム（袋）などが宙に舞う力（最小）
	[SerializeField] float m_itemDeployMaxForce; //アイテム（袋）などが宙に舞う力（最大）
	[SerializeField] Vector2 m_itemDeployMinVector; //アイテム（袋）などが宙に舞うベクトル（最小）
	[SerializeField] Vector2 m_itemDeployMaxVector; //アイテム（袋）などが宙に舞うベクトル（最大）
	[SerializeField] int m_bonusCoin; //ガチャでもらえるコインBonus
	[SerializeField] int m_danceCount; //ガチャでガチャ確立を選んだ時の演出回数(演出中touch不能)
	[SerializeField] float m_bodyColorChangeTimeWhenBeAttacked; //敵の攻撃を受けた時の色変更時間
	[SerializeField] float m_shieldTime; //シールド全損後のシールド回復時間
	[SerializeField] int m_gachaPrice; //ガチャを引くのに必要な金額
	[SerializeField] float m_bodySpriteShakeDistanceWhenHit; //攻撃を食らった時に体が振動する距離
	[SerializeField] float m_enemyDodgeDistanceFromHero; //ハテナ敵が逃げる時にヒーローから離れる距離
	[SerializeField] float m_enemyQuestionDistance; //ハテナ敵がヒーローから離れる距離
	[SerializeField] float m_enemyAttackDistance; //弓敵や魔法敵が攻撃ができる距離
	/// <summary>
	/// Starts at 0.1, as m_rapidTapIntervalTime does, but the two are separate fields and can be
	/// tuned independently.
	/// </summary>
	[SerializeField] float m_repeatTapIntervalTime = 0.1f; //同じボタンを連打できるようにしている間隔
	/// <summary>
	/// Public fields with no property, unlike the serialized private settings around them.
	/// </summary>
	public float m_defaultGold;
	public float m_defaultGem;
	[SerializeField] float m_weaponPriceSaltValue; //武器の倍率(これ増やすと価格の伸びが上がる)
	//──────────────────────────────────────
	// パブリック変数群
	//──────────────────────────────────────
	//表示用ゲーム定数値
	public bool DeletePreviousPlayerDataForTest{
		get { return m_deletePreviousPlayerDataForTest; }
	}
	public bool DisableAdsForTest{
		get { return m_disableAdsForTest; }
	}
	public int TapEarningApplyRate{ //コイン補正率
		get { return m_tapEarningApplyRate; }
	}
	public int SecEarningApplyRate{ //自動タップ用のコイン補正率
		get { return m_secEarningApplyRate; }
	}
	public string InitialMoneyForTest{
		get { return m_initialMoneyForTest; }
	}
	public int InitialGemForTest{
		get { return m_initialGemForTest; }
	}
	public int InitialSuperGemForTest{
		get { return m_initialSuperGemForTest; }
	}
	public bool YouCanDoItAllForFreeForTest{
		get { return m_youCanDoItAllForFreeForTest; }
	}
	public bool AutoOpenGachaForTest{
		get { return m_autoOpenGachaForTest; }
	}
	public bool SkipUnityAds{
		get { return m_skipUnityAds; }
	}
	public bool SkipAdMobRewardVideoAd{
		get { return m_skipAdMobRewardVideoAd; }
	}
	public int AppExecuteVersion{
		get { return m_appExecuteVersion; }
	}
	public string ShowingMarketVersion{
		get { return m_showingMarketVersion; }
	}
	public LanguageTypes DefaultLanguage{
		get{ return m_defaultLanguage; }
	}
	public MarketTypes MarketType{
		get{ return m_marketType; }
	}
	public SalesCountryTypes SalesCountryType{
		get{ return m_salesCountryType; }
	}
	public string AppInfoFileUrl{
		get{
			// Only MarketTypes.App_Store gets the App Store URL; every other market value, not
			// just Google Play, falls through to the Google Play URL.
			if(m_marketType == MarketTypes.App_Store){
				return m_appStoreAppInfoFileUrl;
			}
			else{
				return m_googlePlayAppInfoFileUrl;
			}
		}
	}
	public string ServerApiSaveUrl{
		get{ return m_serverApiSaveUrl; }
	}
	public string ServerApiLoadUrl{
		get{ return m_serverApiLoadUrl; }
	}
	public string CouponCheckUrl{
		get{ return m_couponCheckUrl; }
	}
	public string CouponSaveUrl{
		get{ return m_couponSaveUrl; }
	}
	public string ContactEmailAddress{
		get{ return m_contactEmailAddress; }
	}
	public string CafeAddress{
		get{ return m_cafeAddress; }
	}


	//注意：プレイヤーデータに直接入れて使う変数値
	public int HeroMaxLevel{ //ヒーローの最大レベル
		get { return m_heroMaxLevel; }
	}
	public int SupporterMaxLevel{ //サポーターの最大レベル
		get { return m_supporterMaxLevel; }
	}
	/// <summary>
	/// Default 9.81, set on the backing field.
	/// </summary>
	public float GravityForce{ //プレイヤー群の出現用距離
		get { return m_gravityForce; }
	}
	/// <summary>
	/// Default 2 per day.
	/// </summary>
	public int MaxServerLoadCountInOneDay{ //サーバーから1日に読み込める最大回数
		get { return m_maxServerLoadCountInOneDay; }
	}
	public int MaxTouchCountAtOnce{ //同時にタップできる最大数
		get { return m_maxTouchCountAtOnce; }
	}
	/// <summary>
	/// With the defaults, at most 3 simultaneous touches and 25 taps per second.
	/// </summary>
	public int MaxTapCountInOneSec{ //1秒間にタップできる最大数
		get { return m_maxTapCountInOneSec; }
	}
	public int MaxLootBoxCountOnField{ //フィールド上に出せるロットボックスの最大数
		get { return m_maxLootBoxCountOnField; }
	}
	public int MinLootBoxSpawnIntervalTime{ //ロットボックスの出現10秒間隔のひとつ前のもの
		get { return m_minLootBoxSpawnIntervalTime; }
	}
	public int ItemMoneyValueRate{ //アイテムの金は攻撃力の*(アイニクと同)%
		get { return m_itemMoneyValueRate; }
	}
	public int BalloonMoneyValueTime{ //風船の金は攻撃力の*(アイニクと同)%％
		get { return m_balloonMoneyValueTime; }
	}
	public float RageTime{
		get { return m_rageTime; }
	}
	public float AutoTapBaseIntervalTime{ //自動タップの基本インターバル
		get { return m_autoTapBaseIntervalTime; }
	}
	public int NextSupporterUnlockLevel{ //次のサポーターの解放レベル差
		get { return m_nextSupporterUnlockLevel; }
	}
	public float SupporterPriceSaltValue{ //サポーターの価格塩分値
		get { return m_supporterPriceSaltValue; }
	}
	public float MaxOffTime{ //最大のOFF時間
		get { return m_maxOffTime; }
	}
	public float MaxCompanyOffTime{ //最大の勤務会社OFF時間
		get { return m_maxCompanyOffTime; }
	}
	public float EarningInOffTimeRate{ //オフ中に得られる補正割合
		get { return m_earningInOffTimeRate; }
	}
	public float CompanyIncreaseInOffTimeRate{ //オフ中に経験値が増えるときの補正割合
		get { return m_companyIncreaseInOffTimeRate; }
	}
	/// <summary>
	/// The backing field is an int, so the default 120 is returned as 120f through an implicit
	/// conversion.
	/// </summary>
	public float MinEarningInOffDialogShowTime{ //OFF中コイン獲得ダイアログを出すための最小時間
		get { return m_minEarningInOffDialogShowTime; }
	}
	public int MinEarningInOffDialogShowMoney{ //OFF中コイン獲得ダイアログを出すための最小金額
		get { return m_minEarningInOffDialogShowMoney; }
	}
	public int[] GachaPercentageList{ //ガチャの確立
		get { return m_gachaPercentageList; }
	}
	public int GoodsRefundGemCount{ //グッツを新規で買った時の返品ジェム
		get { return m_goodsRefundGemCount; }
	}
	public int AdRewardCount{ //広告で1日に貰える回数
		get { return m_adRewardCount; }
	}
	public int DeliveryGemReward{ //デリバリーで無料で得られるジェム
		get { return m_deliveryGemReward; }
	}
	public int DeliveryGemRewardAfterAds{ //デリバリーで広告見て受け取るジェム
		get { return m_deliveryGemRewardAfterAds; }
	}
	public int DeliverySuperGemRewardAfterAds{ //デリバリーで広告見て受け取るスペシャルジェム
		get { return m_deliverySuperGemRewardAfterAds; }
	}
	public int GemSpawnPercentageInLootBoxRealTouch{ //ロットボックスにお宝ジェムが入っている確率(実タップ)
		get { return m_gemSpawnPercentageInLootBoxRealTouch; }
	}
	public int GemSpawnPercentageInLootBoxAtAutoTouch{ //ロットボックスにお宝ジェムが入っている確率(自動タップ)
		get { return m_gemSpawnPercentageInLootBoxAtAutoTouch; }
	}
	public float EarningRefreshTime{ //画面上部のコインゲインのインターバル
		get { return m_earningRefreshTime; }
	}
	public float RapidTapIntervalTime{ // コイン増加連打ボタンタップ用の時間間隔
		get { return m_rapidTapIntervalTime; }
	}
	public int BaseRageMaxCount{ //怒りゲージの貯まる最大基本タップ数(スーパーダイダイは+1される)
		get { return m_baseRageMaxCount; }
	}
	/// <summary>
	/// Reads m_baseGpGainTouchedCount; the property name and field name differ, so search by the
	/// field name when tracing it.
	/// </summary>
	public int BaseGpTouchedCount{ //お宝の卵獲得用の獲得数
		get { return m_baseGpGainTouchedCount; }
	}
	public int DefaultKillPercentage{ //敵の塵になる確率のデフォ値
		get { return m_defaultKillPercentage; }
	}
	public float FruitAppearPercentage{ // 果物アイテム自体の出現割合
		get { return m_fruitAppearPercentage; }
	}
	public float ItemDeployMinForce{ //アイテム出現時のランダムでかかる角度の最小値
		get { return m_itemDeployMinForce; }
	}
	public float ItemDeployMaxForce{ //アイテム出現時のランダムでかかる角度の最大値
		get { return m_itemDeployMaxForce; }
	}
	public Vector2 ItemDeployMinVector{ //アイテム出現時のランダムでかかるvectorの最小値
		get { return m_itemDeployMinVector; }
	}
	public Vector2 ItemDeployMaxVector{ //アイテム出現時のランダムでかかるvectorの最大値
		get { return m_itemDeployMaxVector; }
	}
	public float PowerRechargeAmountPerSec{ //1秒あたりに回復するパワーの割合
		get { return m_powerRechargeAmountPerSec; }
	}
	public float PowerReduceAmountPerSec{ //1秒ごとに減るパワーの量
		get { return m_powerReduceAmountPerSec; }
	}
	public int BonusCoin{ //ガチャでもらえるコインBonus
		get { return m_bonusCoin; }
	}
	public int DanceCount{ //ガチャでダンスを踊る数
		get { return m_danceCount; }
	}
	/// <summary>
	/// With the defaults, 10 stages × 5 chapters gives 50 campaign stages.
	/// </summary>
	public int CampaignStageCountPerChapter{ //箱庭のチャプターにあるステージ数
		get { return m_campaignStageCountPerChapter; }
	}
	public int CampaignChapterCount{ //箱庭のチャプター数
		get { return m_campaignChapterCount; }
	}
	public float BodyColorChangeTimeWhenBeAttacked{ //敵の攻撃を受けた時の色変更時間
		get { return m_bodyColorChangeTimeWhenBeAttacked; }
	}
	public float WaitWaveTimeWhenAllEnemyDead{ //敵全滅時の待機時間
		get { return m_waitWaveTimeWhenAllEnemyDead; }
	}
	public float ShieldTime{ //シールド全損後のシールド回復時間
		get { return m_shieldTime; }
	}
	/// <summary>
	/// Defaults: speed × 1.5 for 5 seconds.
	/// </summary>
	public float SpeedUpTime{ //加速状態の効果時間
		get { return m_speedUpTime; }
	}
	public float SpeedUpRate{ //加速状態の速度向上率
		get { return m_speedUpRate; }
	}
	public int GachaPrice{ //ガチャを引くのに必要な金額
		get { return m_gachaPrice; }
	}
	public float BodySpriteShakeDistanceWhenHit{ //攻撃を食らった時に体が振動する距離
		get { return m_bodySpriteShakeDistanceWhenHit; }
	}
	public float CameraDampTraceWhenHeroAttack{ //カメラがヒーローにトレースするスピード(攻撃時)
		get { return m_cameraDampTraceWhenHeroAttack; }
	}
	/// <summary>
	/// The run value, 100, is twenty times the attack value, 5.
	/// </summary>
	public float CameraDampTraceWhenHeroRun{ //カメラがヒーローにトレースするスピード(走行時)
		get { return m_cameraDampTraceWhenHeroRun; }
	}
	public float EnemySpawnBaseDistanceFromHero{ //ヒーローから敵のスポーン地点までの最小距離（視界内にスポーンしないようにする）
		get { return m_enemySpawnBaseDistanceFromHero; }
	}
	public float HeroNormalAttackRangeDistance{ //ヒーローが普通に攻撃できる距離
		get { return m_heroNormalAttackRangeDistance; }
	}
	/// <summary>
	/// Defaults: normal range 4.0, critical range 2.0 and approach distance 1.5, each measured from
	/// the hero.
	/// </summary>
	public float HeroCriticalAttackRangeDistance{ //ヒーローがクリティカルで攻撃できる距離
		get { return m_heroCriticalAttackRangeDistance; }
	}
	public float HeroAttackApproachDistance{ //ヒーローが攻撃する時に敵に近づく距離
		get { return m_heroAttackApproachDistance; }
	}
	public float EnemyDodgeDistanceFromHero{ //ハテナ敵が逃げる時にヒーローから離れる距離
		get { return m_enemyDodgeDistanceFromHero; }
	}
	public float EnemyQuestionDistance{ //ハテナ敵がヒーローから離れる距離
		get { return m_enemyQuestionDistance; }
	}
	public float EnemyAttackDistance{ //弓敵や魔法敵が攻撃ができる距離
		get { return m_enemyAttackDistance; }
	}
	public float BomberRange{ //爆弾敵の攻撃が当たる距離
		get { return m_bomberRange; }
	}
	public float RepeatTapIntervalTime{
		get { return m_repeatTapIntervalTime; }
	}
	public float WeaponPriceSaltValue{
		get { return m_weaponPriceSaltValue; }
	}

	/// <summary>
	/// An auto-property, so Unity does not serialize it; it starts false on every launch and is set
	/// by other code.
	/// </summary>
	public bool IsEventCouponRegistered { get; set; }
	/// <summary>
	/// Backed by m_timeCheatingAllowCount, default 1.
	/// </summary>
	public int TimeCheatingAllowCount { get { return m_timeCheatingAllowCount; } } //チキンカウンターを獲得して良い回数

	/// <summary>
	/// A const, so its value is fixed at compile time and inlined into every place that uses it.
	/// </summary>
	public const string AesKey = "<AES_KEY_PLACEHOLDER>"; //セーブ用の暗号キー

	/// <summary>
	/// These defaults apply only when the component is first added; values saved in the scene or
	/// prefab take precedence.
	/// </summary>
	[SerializeField] int m_heroMaxLevel = 500; //ヒーローの最大レベル
	[SerializeField] int m_supporterMaxLevel = 500; //サポーターの最大レベル
	[SerializeField] float m_gravityForce = 9.81f; //プレイヤー群の出現用距離 デフォ値:9.81f
	[SerializeField] int m_maxServerLoadCountInOneDay = 2; //サーバーから読み込める回数(１日)
	[SerializeField] int m_maxTouchCountAtOnce = 3; //同時にタップできる最大数
	[SerializeField] int m_maxTapCountInOneSec = 25; //1秒間にタップできる最大数
	[SerializeField] int m_maxLootBoxCountOnField = 2; //フィールド上に出せるロットボックスの最大数
	[SerializeField] int m_minLootBoxSpawnIntervalTime = 7; //ロットボックスの出現10秒間隔のひとつ前のもの
	[SerializeField] int m_itemMoneyValueRate = 5; //アイテムの金は攻撃力の*(アイニクと同)%
	[SerializeField] int m_balloonMoneyValueTime = 30; //風船の金は攻撃力の*(アイニクと同)%％
	/// <summary>
	/// Default 3 seconds; the per-level increase described in the comment is applied elsewhere.
	/// </summary>
	[SerializeField] float m_autoTapBaseIntervalTime = 3.0f; // 自動タタキの時間間隔(100レベル毎に+0.5秒させる)
	[SerializeField] int m_nextSupporterUnlockLevel = 3; //次のサポーターのアンロックレベル差
	[SerializeField] float m_supporterPriceSaltValue = 0.06f; //指数的なサポーター価格の塩分値
	/// <summary>
	/// 36000 seconds is 10 hours; the company cap of 18000 seconds below is 5 hours.
	/// </summary>
	[SerializeField] float m_maxOffTime = 36000; //最大の会社OFF時間（秒）
	[SerializeField] float m_maxCompanyOffTime = 18000; //経験値付与の最大の会社OFF時間（秒）
	/// <summary>
	/// 0.01 gives 1%, so 10000 coins of normal earnings would give 100 while the player is away.
	/// </summary>
	[SerializeField] float m_earningInOffTimeRate = 0.01f; //オフ中に得られる割合
	[SerializeField] float m_companyIncreaseInOffTimeRate = 0.01f; //オフ中の経験値倍率
	[SerializeField] int m_minEarningInOffDialogShowTime = 120; //オフ中コイン獲得ダイアログを出す最小時間
	/// <summary>
	/// Together with the field above, this sets both a time threshold and an amount threshold for
	/// showing the away-earnings dialog.
	/// </summary>
	[SerializeField] int m_minEarningInOffDialogShowMoney = 10000; //オフ中コイン獲得ダイアログを出す最小金額
	[SerializeField] int m_goodsRefundGemCount = 3; //グッツを新規で買った時の返品ジェム個数
	[SerializeField] int m_deliveryGemReward = 3; //デリバリーで無料で得られるジェム
	[SerializeField] int m_deliveryGemRewardAfterAds = 30; //デリバリーで広告見て受け取るジェム
	[SerializeField] int m_deliverySuperGemRewardAfterAds = 2; //デリバリーで広告見て受け取るスペシャルジェム
	/// <summary>
	/// The real-tap chance of 20 is twice the auto-tap chance of 10.
	/// </summary>
	[SerializeField] int m_gemSpawnPercentageInLootBoxRealTouch = 20; //ロットボックスにお宝ジェムが入っている確率(実タップ)
	[SerializeField] int m_gemSpawnPercentageInLootBoxAtAutoTouch = 10; //ロットボックスにお宝ジェムが入っている確率(自動タップ)
	[SerializeField] float m_earningRefreshTime = 0.5f; //コインゲインの画面表示を更新する時間
	[SerializeField] float m_rapidTapIntervalTime = 0.1f; //coin増加の連打に使う時間間隔
	[SerializeField] int m_baseGpGainTouchedCount = 10; //お宝の卵獲得用の獲得数
	[SerializeField] int m_defaultKillPercentage = 2; //敵の塵になる確率のデフォ値
	/// <summary>
	/// Recharge (30 per second) is three times the per-second drain (10).
	/// </summary>
	[SerializeField] float m_powerRechargeAmountPerSec = 30; //1秒あたりに回復するパワーの割合
	[SerializeField] float m_powerReduceAmountPerSec = 10; //1秒ごとに減るパワーの量
	[SerializeField] int m_campaignStageCountPerChapter = 10; //箱庭のチャプターにあるステージ数
	[SerializeField] int m_campaignChapterCount = 5; //箱庭のチャプター数
	[SerializeField] float m_waitWaveTimeWhenAllEnemyDead = 2.0f; //敵全滅時の待機時間
	[SerializeField] float m_speedUpTime = 5.0f; //加速の効果時間
	[SerializeField] float m_speedUpRate = 1.5f; //加速の速度向上率
	[SerializeField] float m_cameraDampTraceWhenHeroAttack = 5.0f; //カメラがヒーローにトレースするスピード(攻撃時)
	[SerializeField] float m_cameraDampTraceWhenHeroRun = 100.0f; //カメラがヒーローにトレースするスピード(走行時)
	/// <summary>
	/// Default 10 units from the hero.
	/// </summary>
	[SerializeField] float m_enemySpawnBaseDistanceFromHero = 10.0f; //ヒーローから敵のスポーン地点までの最小距離（視界内にスポーンしないようにする）
	[SerializeField] float m_heroNormalAttackRangeDistance = 4.0f; //ヒーローが普通に攻撃できる距離
	[SerializeField] float m_heroCriticalAttackRangeDistance = 2.0f; //ヒーローがクリティカルで攻撃できる距離
	[SerializeField] float m_heroAttackApproachDistance = 1.5f; //ヒーローが攻撃する時に敵に近づく距離
	[SerializeField] float m_bomberRange = 10f; //爆弾敵の攻撃が当たる距離
	[SerializeField] int m_timeCheatingAllowCount = 1;

	//変数
	protected DDGameVersion m_gameVersion;

	//定数
	public static int MaxVolumeLevel = 10;
	public static int HeroCount = 3; //ヒーローの総人数
	public static int GearCountPerSet = 20; //ギアを作る１組の数
	/// <summary>
	/// Unlike GearCountPerSet, this counts sets, not items per set.
	/// </summary>
	public static int GearSetCount = 6; //1段階目でのギアを作れる数 (3.4.0更新の4種集めるギアを6種類に変更)
	public static int PetCountPerSet = 8; //ペットを作る１組の数
	public static int PetSetCount = 2; //1段階目でのペットを作れる数
	//注意：サポーターの数を増やす場合、Database_SupporterData.インポートさせるjsonファイルとDDChickenManagerの中にチキンで探す分を追記する必要がある

	//──────────────────────────────────────
	// 関数群 : Unity制御のもの
	//──────────────────────────────────────
	void Awake()
	{
		Instance = this;
		// NeverSleep keeps the display on for the whole session, because nothing in this class
		// restores it.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
