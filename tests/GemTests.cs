/*
 * Tests for boosters, reward ads, deliveries, achievements and the in-app shop, each driven
 * through the Game helpers. Every test first calls Game.StartMain, which opens a fresh prefs
 * folder. It then sends host commands (click, wait, tap) and checks three things: the static
 * DDPlayerData totals, the scene singletons, and the hit log in GoogleAnalyticsV4. A "wait" lets
 * frames run for that many seconds, so timed features such as boosters, ad intervals and
 * deliveries are reached by waiting. Store purchases fail unless
 * UnityPurchasing.PayNextPurchaseForTest is called just before the buy click.
 */
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>Boosters, reward ads, deliveries, achievements, the in-app shop, analytics.</summary>
public class GemTests
{
    /// <summary>
    /// Loads the save behind the main panel's JSON button. The booster, tap and shop tests rely on
    /// its gem totals and on it having per-second income.
    /// </summary>
    static void StartWithTestSave()
    {
        Game.StartMain();
        Game.Run("click DDMainPanel.OnLoadFromJsonButtonClicked", "wait 0.1");
    }

    /// <summary>
    /// After booster 1, the save's gems come to 40 and per-tap earning triples. A second press
    /// while it runs leaves 40, so the running booster is not bought again.
    /// </summary>
    [Fact]
    public void BoosterCostsItsCurrencyRunsForItsTimeAndMultipliesEarning()
    {
        StartWithTestSave();
        BigInteger perTap = DDMainScene.Instance.GetFinalEarningPerTap();
        Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 1", "wait 0.5");
        Assert.Equal(40, (int)DDPlayerData.TotalGem);
        Assert.Equal(perTap * 3, DDMainScene.Instance.GetFinalEarningPerTap());
        Assert.Contains("피자 파워!~~", Game.Show());

        Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 1");
        Assert.Equal(40, (int)DDPlayerData.TotalGem);

        // Booster 4 is paid in super gems, leaving 2, and the asserted per-second earning is six
        // times the earning without boosters.
        Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 4");
        Assert.Equal(2, (int)DDPlayerData.TotalSuperGem);
        Assert.Equal(DDPlayerData.TotalEarningPerSecWithoutBooster * 6, DDMainScene.Instance.GetFinalEarningPerSec());

        // Waiting 61 seconds outlasts booster 1, so per-tap earning is back at the value taken
        // before it.
        Game.Run("wait 61");
        Assert.Equal(perTap, DDMainScene.Instance.GetFinalEarningPerTap());
    }

    /// <summary>
    /// A fresh game has no per-second income and no gems, so boosters 2 and 4 give a notice,
    /// booster 1 offers an ad and booster 3 reports missing super gems.
    /// </summary>
    [Fact]
    public void BoosterRefusalsOfferTheAdOrANoticeAndThePerSecondBoosterNeedsIncome()
    {
        Game.StartMain();
        Assert.Contains("초당 수익이 없으면 쓸 수 없습니다", Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 2"));
        Game.Run("click DDDialogPanel.OnOkButtonClicked");
        Assert.Contains("광고를 보고 보석을 받을까요?", Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 1"));
        Game.Run("click DDDialogPanel.OnNoButtonClicked");
        Assert.Contains("슈퍼 보석이 부족합니다.", Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 3"));
        Game.Run("click DDDialogPanel.OnOkButtonClicked");
        // With 5 super gems in hand, the refusal of booster 4 can only come from the missing
        // income, and 563 shows that none were spent.
        DDPlayerData.AddSuperGem(5);
        Assert.Contains("초당 수익이 없으면 쓸 수 없습니다", Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 4"));
        Assert.Equal(5, (int)DDPlayerData.TotalSuperGem);
        Assert.True(DDMainScene.Instance.RemainBoosterTimeList.All(t => t <= 0));
    }

    [Fact]
    public void RapidTapBoosterTapsByItself()
    {
        StartWithTestSave();
        Game.Run("click DDMainPanel.OnUseBoosterButtonClicked 0", "wait 1.2");
        // Measured after the 1.2-second warm-up: within one more second, the booster alone adds at
        // least ten taps' worth of money.
        BigInteger before = DDPlayerData.TotalMoney;
        Game.Run("wait 1");
        Assert.True(DDPlayerData.TotalMoney - before >= DDMainScene.Instance.GetFinalEarningPerTap() * 10);
        Assert.Equal(1, (int)DDPlayerData.CurrentAchievedValue(AchievementTypes.TotalChickenCount));
    }

    [Fact]
    public void AReadyRewardVideoPaysGemsCountsTheAchievementAndLogsTheEvent()
    {
        Game.StartMain();
        // Right after start the reward button is refused. After 11 seconds a video is ready and
        // pays AdRewardCount gems.
        Assert.Contains("can't be pressed now", Game.Run("click DDMainPanel.OnRewardAdButtonClicked"));
        Game.Run("wait 11");
        int gems = DDPlayerData.TotalGem;
        string output = Game.Run("click DDMainPanel.OnRewardAdButtonClicked", "wait 0.1");
        Assert.Equal(gems + DDGameManager.Instance.AdRewardCount, (int)DDPlayerData.TotalGem);
        Assert.Contains("광고 보상으로 보석을 받았습니다!", output);
        Assert.Equal(1, (int)DDPlayerData.CurrentAchievedValue(AchievementTypes.TotalAdViewCount));
        Assert.Contains("event @Ad !Ad_Normal_Completed  1", GoogleAnalyticsV4.Hits);
        // the video just shown is gone, and the next waits for the minimum interval
        Assert.Contains("can't be pressed now", Game.Run("click DDMainPanel.OnRewardAdButtonClicked"));
    }

    [Fact]
    public void AdMobServesTheVideoWhenUnityAdsIsSkipped()
    {
        Game.StartMain();
        // Sets the private field through Scenes.Set, so the wait of 31 plus 4 seconds gives AdMob
        // time to have its own video ready.
        Scenes.Set(DDGameManager.Instance, "m_skipUnityAds", true);
        Game.Run("wait 31", "wait 4");
        Assert.True(DDAdMobManager.Instance.IsReadyRewardVideoAd());
        int gems = DDPlayerData.TotalGem;
        Game.Run("click DDMainPanel.OnRewardAdButtonClicked", "wait 0.1");
        Assert.Equal(gems + DDGameManager.Instance.AdRewardCount, (int)DDPlayerData.TotalGem);
        // The video's reward must also release the loading lock and use up AdMob's ready video.
        Assert.False(DDLoadingLockPanel.Instance.isActiveAndEnabled);
        Assert.False(DDAdMobManager.Instance.IsReadyRewardVideoAd());
    }

    [Fact]
    public void DeliveryComesOnItsTimeGivesFreeGemsAndAnUnclaimedOneLeaves()
    {
        // A fresh game starts with 0 gems, so after receiving the delivery the total equals
        // DeliveryGemReward exactly.
        Game.StartMain();
        Assert.Contains("배달 왔습니다!", Game.Run("wait 11"));
        Game.Run("click DDDeliveryManager.OnReceiveGemButtonClicked");
        Assert.Equal(DDGameManager.Instance.DeliveryGemReward, (int)DDPlayerData.TotalGem);
        // Two seconds later the countdown for the next delivery reads between 20 and 29 seconds.
        Assert.Contains("m_deliveryTimeText: 00:2", Game.Run("wait 2"));

        // The next delivery shows its receive timer after 30 seconds. After another 32 seconds
        // that timer is gone and the gem total is unchanged, so an unclaimed delivery pays
        // nothing.
        Game.Run("click DDValueDialogPanel.OnOkButtonClicked", "wait 30");
        Assert.Contains("m_deliveryReceiveTimeText", Game.Show());
        Game.Run("wait 32");
        Assert.DoesNotContain("m_deliveryReceiveTimeText", Game.Show());
        Assert.Equal(DDGameManager.Instance.DeliveryGemReward, (int)DDPlayerData.TotalGem);
    }

    [Fact]
    public void DeliveryAdChoicePaysSuperGemsAfterTheVideo()
    {
        Game.StartMain();
        Game.Run("wait 12");
        // Picking the ad choice pays DeliverySuperGemRewardAfterAds super gems once the video
        // ends, and the offer leaves the screen.
        Game.Run("click DDDeliveryManager.OnRewardSuperGemAfterAdsButtonClicked", "wait 0.1");
        Assert.Equal(DDGameManager.Instance.DeliverySuperGemRewardAfterAds, (int)DDPlayerData.TotalSuperGem);
        Assert.Contains("event @Ad !Ad_Special_Completed  1", GoogleAnalyticsV4.Hits);
        Assert.DoesNotContain("m_deliveryReceiveTimeText", Game.Show());
    }

    [Fact]
    public void AchievementsAccumulateOrKeepTheHighestAndPayTheirLevelsInTurn()
    {
        Game.StartMain();
        // TotalTapCount adds up: 20 taps plus a check of 80 give 100. HeroLevel keeps its highest
        // value: 12, then 3, stays 12.
        Game.Run("tap 20");
        Assert.Equal(20, (int)DDPlayerData.CurrentAchievedValue(AchievementTypes.TotalTapCount));
        DDPlayerData.CheckAchievement(AchievementTypes.TotalTapCount, 80);
        Assert.Equal(100, (int)DDPlayerData.CurrentAchievedValue(AchievementTypes.TotalTapCount));
        DDPlayerData.CheckAchievement(AchievementTypes.HeroLevel, 12);
        DDPlayerData.CheckAchievement(AchievementTypes.HeroLevel, 3);
        Assert.Equal(12, (int)DDPlayerData.CurrentAchievedValue(AchievementTypes.HeroLevel));
        Assert.True(((Image)Scenes.Get(DDMainPanel.Instance, "m_achievementNoticeMark")).enabled);

        Game.Run("click DDMainPanel.OnAchievementButtonClicked", "wait 0.1");
        // Items #1 and #6 each pay 5 gems (5, then 10). A second claim on #1 is refused, and once
        // both are paid the notice mark goes out.
        Assert.Contains("업적 보상을 받았습니다!", Game.Run("click DDAchievementScrollItem#1.OnRewardButtonClicked"));
        Assert.Equal(5, (int)DDPlayerData.TotalGem);
        Assert.Contains("can't be pressed now", Game.Run("click DDAchievementScrollItem#1.OnRewardButtonClicked"));
        Game.Run("click DDAchievementScrollItem#6.OnRewardButtonClicked");
        Assert.Equal(10, (int)DDPlayerData.TotalGem);
        Assert.False(((Image)Scenes.Get(DDMainPanel.Instance, "m_achievementNoticeMark")).enabled);

        // After three rewards CollectPet counts as fully rewarded. Clicking the panel button twice
        // rebuilds the list, and item #8 then shows 16 with its completed mark.
        DDPlayerData.CheckAchievement(AchievementTypes.CollectPet, 16);
        for (int i = 0; i < 3; i++) DDPlayerData.RewardAchievement(AchievementTypes.CollectPet);
        Assert.True(DDPlayerData.IsAllRewardedAchievement(AchievementTypes.CollectPet));
        Game.Run("click DDMainPanel.OnAchievementButtonClicked", "click DDMainPanel.OnAchievementButtonClicked");
        Assert.Contains("AchievementScrollItem#8/m_descText: 16 (완료)", Game.Show());
    }

    [Fact]
    public void TheStoreAnswersUnpaidUnlessATestPaysThenGemsAndMoneyAreGranted()
    {
        StartWithTestSave();
        Game.Run("click DDMainPanel.OnShopButtonClicked");
        int gems = DDPlayerData.TotalGem;
        // Without a test payment the store declines the purchase: the gems stay the same and
        // IAP_Fail is logged.
        Game.Run("click DDIAPScrollItem#1.OnBuyButtonClicked", "wait 0.1");
        Assert.Equal(gems, (int)DDPlayerData.TotalGem);
        Assert.Contains("event @IAP !IAP_Fail gem_pack_01 0", GoogleAnalyticsV4.Hits);

        UnityPurchasing.PayNextPurchaseForTest();
        Assert.Contains("구매해 주셔서 감사합니다!", Game.Run("click DDIAPScrollItem#1.OnBuyButtonClicked", "wait 0.1"));
        // A paid purchase of gem_pack_01 adds 110 gems and logs IAP_Success.
        Assert.Equal(gems + 110, (int)DDPlayerData.TotalGem);
        Assert.Contains("event @IAP !IAP_Success gem_pack_01 0", GoogleAnalyticsV4.Hits);

        BigInteger money = DDPlayerData.TotalMoney;
        UnityPurchasing.PayNextPurchaseForTest();
        // The thank-you dialog is closed first. Item #3 then grants at least 3600 seconds of the
        // per-second earning without boosters.
        Game.Run("click DDValueDialogPanel.OnOkButtonClicked", "click DDIAPScrollItem#3.OnBuyButtonClicked", "wait 0.1");
        Assert.True(DDPlayerData.TotalMoney >= money + DDPlayerData.TotalEarningPerSecWithoutBooster * 3600);
    }
}
