/*
 * Covers the intro, tapping, the per-second tap cap, the rage gauge, idle income, hero level-up
 * and grade-up, and auto-save, mostly from a fresh start by Game.StartMain. Tests read state
 * directly from DDPlayerData and DDMainScene, and private counters through Scenes.Get. The text
 * the harness shows is also checked. The auto-save test quits and starts again from
 * Game.PrefsFolder to show that progress is kept.
 */
using System.Numerics;
using UnityEngine;
using Xunit;

/// <summary>Start, tapping, idle income, hero level-up, saving.</summary>
public class StartTests
{
    [Fact]
    public void IntroShowsItsTextsThenStartButtonLoadsTheMainPanelWithTheClickHint()
    {
        string intro = Game.Start() + Game.Run("wait 3");
        Assert.Contains("IntroScene/m_introText", intro);
        // After three seconds the start button still can't be pressed. After three more it loads
        // the main panel with grade 0 and the touch hint.
        Assert.Contains("(m_startButton can't be pressed now)", Game.Run("click DDIntroScene.OnStartButtonClicked"));

        string main = Game.Run("wait 3", "click DDIntroScene.OnStartButtonClicked", "wait 0.1");
        Assert.Contains("MainPanel/m_moneyText: ", main);
        Assert.Contains("MainPanel/m_gemText: x0", main);
        Assert.Contains("MainPanel/m_gradeText: 백수", main);
        Assert.Contains("MainPanel/m_hintText: 화면을 터치해서 돈을 버세요!", main);
        Assert.True(DDUpgradeDataManager.GetGradeCount() > 1);
    }

    [Fact]
    public void TapEarnsPerTapShowsTheSignAndMovesTheHintOn()
    {
        Game.StartMain();
        BigInteger before = DDPlayerData.TotalMoney;
        Game.Run("tap");
        // At level 0 a tap earns 1, shows a +1 sign and moves the next hint to Gear.
        Assert.Equal(before + DDMainScene.Instance.GetFinalEarningPerTap(), DDPlayerData.TotalMoney);
        Assert.Contains("/m_text: +1", Game.Show());
        Assert.Equal(HintTypes.Gear, DDPlayerData.NextHintType);
    }

    [Fact]
    public void TapsPastTheCapInOneSecondEarnNothing()
    {
        Game.StartMain();
        // The one-second wait starts a new window. counted holds the taps already counted in it.
        Game.Run("wait 1");
        int counted = (int)Scenes.Get(DDMainScene.Instance, "m_totalTappedCountInOneSec");
        BigInteger before = DDPlayerData.TotalMoney;
        for (int i = 0; i < 30; i++) DDMainScene.Instance.Tap(true);
        // Only the taps below the cap earn, at 1 each; for example, with a cap of 20 and counted
        // at 0, the 30 taps pay 20.
        Assert.Equal(before + DDGameManager.Instance.MaxTapCountInOneSec - counted, DDPlayerData.TotalMoney);
    }

    [Fact]
    public void ManualTapsFillTheRageGaugeAndRageTapsByItself()
    {
        Game.StartMain();
        // Twenty taps fill the gauge to 20 of 30. Ten more after a second fill it and start rage.
        Assert.Contains("m_rageGaugeValueText: 20/30", Game.Run("tap 20", "wait 0.1"));
        Game.Run("wait 1", "tap 10");
        Assert.True(DDMainScene.Instance.RemainRageTime > 0);
        BigInteger before = DDPlayerData.TotalMoney;
        Game.Run("wait 2");
        // During rage the game taps by itself, earning more than 20 in two seconds. After four
        // more seconds rage is over and the touch count is reset.
        Assert.True(DDPlayerData.TotalMoney - before > 20);
        Game.Run("wait 4");
        Assert.True(DDMainScene.Instance.RemainRageTime <= 0);
        Assert.Equal(0, DDMainScene.Instance.RageTouchedCount);
    }

    [Fact]
    public void IdleIncomeFromTheTestSavePaysPerSecondAndAutoTaps()
    {
        Game.StartMain();
        Game.Run("click DDMainPanel.OnLoadFromJsonButtonClicked", "wait 0.1");
        Assert.Equal(4, (int)DDPlayerData.TotalEarningPerSecWithoutBooster);
        BigInteger before = DDPlayerData.TotalMoney;
        Game.Run("wait 6");
        BigInteger perTap = DDMainScene.Instance.GetFinalEarningPerTap();
        BigInteger earned = DDPlayerData.TotalMoney - before;
        // six seconds of 4 per second, plus two auto taps (every 3 s)
        Assert.InRange((int)earned, (int)(20 + perTap * 2), (int)(28 + perTap * 2));
    }

    [Fact]
    public void LevelUpTakesThePriceOnlyWithEnoughMoneyAndOpensTheGradeUpPanelAtTheGrade()
    {
        Game.StartMain();
        // With no money the button is disabled and the level stays at 0.
        Assert.Contains("can't be pressed now", Game.Run("click DDHeroPanel.OnLevelUpButtonClicked"));
        Assert.Equal(0, (int)DDPlayerData.CurrentHeroLevel);

        DDPlayerData.TotalMoney = 1000;
        BigInteger price = DDPlayerData.NextHeroLevelUpPrice;
        string output = Game.Run("wait 0.1", "click DDHeroPanel.OnLevelUpButtonClicked");
        Assert.Equal(1, (int)DDPlayerData.CurrentHeroLevel);
        Assert.Contains("HeroPanel/m_titleText: 주인공 Lv.2", output);
        Assert.Equal(2, (int)DDPlayerData.HeroEarningPerTap);
        // The extra 1 allows for a tap or income arriving during the wait.
        Assert.True(DDPlayerData.TotalMoney <= 1000 - price + 1);

        DDPlayerData.TotalMoney = 5000000;
        // Levelling up to NeededHeroLevel of grade 1 opens the grade-up panel and shows the
        // grade-1 booster of 2x.
        for (int i = 1; i < DDUpgradeDataManager.GetGradeInfo(1).NeededHeroLevel; i++) Game.Run("click DDHeroPanel.OnLevelUpButtonClicked");
        Assert.Contains("GradeUpPanel/m_titleText: 등급 상승! 알바", Game.Show());
        Assert.Contains("MainPanel/m_gradeText: 알바     (부스터 2배)", Game.Show());

        // The level-up that reaches the last grade opens the panel too, with no next grade.
        Game.Run("wait 2.5", "click DDGradeUpPanel.Close");
        // The hero is set one level below the last grade, with enough money, so the next level-up
        // reaches it. The panel then shows no next grade, and the next-grade text shows MAX.
        DDPlayerData.CurrentHeroLevel = DDUpgradeDataManager.GetGradeInfo(DDUpgradeDataManager.GetGradeCount() - 1).NeededHeroLevel - 1;
        DDPlayerData.TotalMoney = BigInteger.Pow(10, 30);
        DDPlayerData.CalculateAll();
        string last = Game.Run("wait 0.1", "click DDHeroPanel.OnLevelUpButtonClicked", "wait 2.5");
        Assert.Contains("GradeUpPanel/m_titleText: 등급 상승! 대리", last);
        Assert.DoesNotContain("m_nextDescText", last);
        Assert.Contains("MainPanel/m_nextGradeLevelText: MAX", last);
    }

    [Fact]
    public void AutoSaveWritesThePrefsFileAndTheNextStartHasTheSameProgress()
    {
        Game.StartMain();
        Game.Run("tap 5");
        string money = Game.Text("MainPanel/m_moneyText");
        // One second after start the notice shows 29 seconds, so the 32-second wait passes the
        // auto-save.
        Assert.Contains("MainPanel/AutoSaveManager/m_saveNoticeText: 29초 뒤 자동 저장", Game.Run("wait 1"));
        Game.Run("wait 32", "quit");
        // The save keeps money as text under BigTotalMoney in ObscuredPrefs.
        BigInteger saved = BigInteger.Parse(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("BigTotalMoney"));
        Assert.True(saved > 5);

        Game.StartMain(Game.PrefsFolder);
        // The upper bound of saved + 2 allows for income earned before the check.
        Assert.InRange((int)DDPlayerData.TotalMoney, (int)saved, (int)saved + 2);
        Assert.Equal(HintTypes.Gear, DDPlayerData.NextHintType);
        Assert.NotNull(money);
    }
}
