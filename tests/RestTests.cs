/*
 * Drives the game through the Game harness's scripted commands (pause, resume, tap, click, back,
 * quit, wait) and then checks static player data, singleton panels and private fields read or
 * written through Scenes.Get and Scenes.Set. Each test starts from Game.Start or Game.StartMain,
 * and any prefs or fields it changes must be set before the command that reads them. The tests
 * cover pay for time away on resume, the auto-click quiz, reminder scheduling from launch-hour
 * counts, sound toggles kept across a restart, the order in which back closes popups, the debug
 * panel, and small helpers such as the obstacle pool and the fixed queue.
 */
using System;
using System.Linq;
using System.Numerics;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Time away, the auto-clicker check, reminders, sound, quit, pause, debug tools, left-over parts.</summary>
public class RestTests
{
    /// <summary>
    /// Time away is paid at perSec * 10 / 1000 a second, multiplied out before dividing, so a
    /// perSec of 250 gives 2500 / 1000 = 2, and one hour pays 2 * 3600 = 7200.
    /// </summary>
    [Fact]
    public void ResumePaysTheTimeAwayAtTheOffRateCappedAndShowsTheDialog()
    {
        Game.StartMain();
        // The pet level is set before CalculateAll so that the per-second rate captured next,
        // before pausing, includes it.
        DDPlayerData.CurrentPetLevel = 10;
        DDPlayerData.CalculateAll();
        BigInteger perSec = DDPlayerData.TotalEarningPerSecWithoutBooster;
        Game.Run("pause");
        Assert.True(ObscuredPrefs.GetLong("PauseTime") > 0);

        // Writing a PauseTime one hour in the past makes resume see 3600 seconds away without the
        // test having to wait.
        ObscuredPrefs.SetLong("PauseTime", DateTime.Now.AddHours(-1).Ticks);
        BigInteger before = DDPlayerData.TotalMoney;
        string output = Game.Run("resume");
        Assert.Equal(perSec * 10 / 1000 * 3600, DDPlayerData.TotalMoney - before);
        Assert.Contains("쉬는 동안", output);
        // a new scene's start does not pay the same time away again
        Game.Run("click DDDialogPanel.OnOkButtonClicked");
        // The dialog is closed and MainScene is loaded again, and the dialog must not come back,
        // so the time away is paid only once.
        DDMainScene.Instance.ChangeScene("MainScene");
        Assert.DoesNotContain("쉬는 동안", Game.Run("wait 0.1"));

        // Each round closes the previous dialog, pauses, and then overwrites PauseTime, because
        // pause itself writes the current time.
        Game.Run("click DDDialogPanel.OnOkButtonClicked", "pause");
        ObscuredPrefs.SetLong("PauseTime", DateTime.Now.AddHours(-20).Ticks);
        before = DDPlayerData.TotalMoney;
        Game.Run("resume");
        // Twenty hours is longer than the cap, so the expected pay uses MaxOffTime seconds, cast
        // to int, in place of the full time away.
        Assert.Equal(perSec * 10 / 1000 * (int)DDGameManager.Instance.MaxOffTime, DDPlayerData.TotalMoney - before);

        // below the minimum time no dialog shows
        Game.Run("click DDDialogPanel.OnOkButtonClicked", "pause");
        // Sixty seconds away is below the minimum, so resume shows no dialog.
        ObscuredPrefs.SetLong("PauseTime", DateTime.Now.AddSeconds(-60).Ticks);
        Assert.DoesNotContain("쉬는 동안", Game.Run("resume"));
    }

    /// <summary>
    /// While the quiz is open, per-tap earning is zero and the detector's per-minute tap count is
    /// reset. Only the right answer closes the quiz.
    /// </summary>
    [Fact]
    public void TooManyTapsOpenTheQuizThatEarnsNothingUntilTheRightAnswer()
    {
        Game.StartMain();
        Game.Run("tap 90 3");
        Assert.True(DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled);
        Assert.Equal(0, (int)DDMainScene.Instance.GetFinalEarningPerTap());
        Assert.Equal(0, (int)Scenes.Get(DDAutoMouseDetector.Instance, "m_tappedCountForMin"));

        // (answer + 1) % 3 always picks a different one of the three buttons; for example, answer
        // 2 sends button 0.
        int answer = (int)Scenes.Get(DDAutoMouseQuestionPanel.Instance, "m_answerIdx");
        Game.Run("click DDAutoMouseQuestionPanel.OnAnswerButtonClicked " + ((answer + 1) % 3));
        Assert.True(DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled);
        // The index is read again so that the right click uses the value held after the wrong
        // answer.
        answer = (int)Scenes.Get(DDAutoMouseQuestionPanel.Instance, "m_answerIdx");
        Game.Run("click DDAutoMouseQuestionPanel.OnAnswerButtonClicked " + answer);
        Assert.False(DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled);
        Assert.True(DDMainScene.Instance.GetFinalEarningPerTap() > 0);

        // The main panel's auto-mouse button opens the same quiz directly.
        Game.Run("click DDMainPanel.OnAutoMouseButtonClicked");
        Assert.True(DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled);
    }

    /// <summary>
    /// Launch counts per hour are kept in the execute_hour_ prefs. Only allowed hours count, and
    /// the hour with the most launches sets the reminder time.
    /// </summary>
    [Fact]
    public void GoingToTheBackgroundSchedulesThreeRemindersAtTheMostFrequentAllowedHour()
    {
        Game.Start();
        // Pending is cleared so that only reminders scheduled by this run are counted.
        LocalNotification.Pending.Clear();
        PlayerPrefs.SetInt("execute_hour_08", 9);     // out of the allowed hours
        // The chosen hours avoid the current hour because this launch adds one count there, which
        // could otherwise break the tie.
        int early = DateTime.Now.Hour == 14 ? 15 : 14, late = DateTime.Now.Hour == 20 ? 21 : 20;   // this launch counts at the current hour
        PlayerPrefs.SetInt("execute_hour_" + early, 3);
        PlayerPrefs.SetInt("execute_hour_" + late, 3);     // a tie keeps the earlier hour
        Game.Run("click DDIntroScene.OnSkipButtonClicked", "wait 0.1", "pause");
        Assert.Equal(3, LocalNotification.Pending.Count);
        Assert.All(LocalNotification.Pending, n => Assert.Equal(early, DateTime.Now.AddSeconds(n.DelaySeconds).Hour));
        // After resume and quit, three reminders are pending again, and their ids continue from
        // the highest earlier id.
        int lastId = LocalNotification.Pending.Max(n => n.Id);

        Game.Run("resume", "quit");
        Assert.Equal(3, LocalNotification.Pending.Count);
        Assert.Equal(new[] { lastId + 1, lastId + 2, lastId + 3 }, LocalNotification.Pending.Select(n => n.Id).OrderBy(i => i));
    }

    /// <summary>
    /// A single launch count at hour 13 is too few, so the reminders fall back to hour 19.
    /// </summary>
    [Fact]
    public void TooFewLaunchesUseTheDefaultReminderHour()
    {
        Game.Start();
        LocalNotification.Pending.Clear();
        // When the current hour is 13, hour 15 is used instead, so the launch added now does not
        // raise this count to two.
        PlayerPrefs.SetInt("execute_hour_" + (DateTime.Now.Hour == 13 ? 15 : 13), 1);
        Game.Run("click DDIntroScene.OnSkipButtonClicked", "wait 0.1", "pause");
        Assert.Equal(3, LocalNotification.Pending.Count);
        Assert.All(LocalNotification.Pending, n => Assert.Equal(19, DateTime.Now.AddSeconds(n.DelaySeconds).Hour));
    }

    [Fact]
    public void TheBgmPlaysAndTheFxToggleSilencesEffectsAndIsKept()
    {
        Game.StartMain();
        AudioSource[] sources = DDSoundManager.Instance.GetComponentsInChildren<AudioSource>();
        // Single throws unless there is exactly one looping source (the BGM) and exactly one
        // non-looping source (effects).
        AudioSource bgm = sources.Single(s => s.loop), fx = sources.Single(s => !s.loop);
        Assert.True(bgm.isPlaying);
        Assert.Equal(1f, bgm.volume);
        Game.Run("tap");
        Assert.Contains(fx.PlayedOneShots, shot => shot.volume == 1f);

        Assert.Contains("HeroPanel/m_fxToggleButton: (off)", Game.Run("click DDHeroPanel.OnFxToggleButtonClicked"));
        // The count is taken after the FX toggle, so the three taps that follow must add no
        // one-shots.
        int played = fx.PlayedOneShots.Count;
        Game.Run("tap 3");
        Assert.Equal(played, fx.PlayedOneShots.Count);
        Game.Run("click DDHeroPanel.OnBgmToggleButtonClicked");
        Assert.Equal(0f, bgm.volume);
        Game.Run("quit");

        // Restarting from PrefsFolder reads the settings written at quit, so the BGM volume of 0
        // and the FX off state persist.
        Game.StartMain(Game.PrefsFolder);
        Assert.Equal(0f, DDSoundManager.Instance.GetComponentsInChildren<AudioSource>().Single(s => s.loop).volume);
        Assert.Contains("HeroPanel/m_fxToggleButton: (off)", Game.Show());
    }

    /// <summary>
    /// Back first closes the top popup, then the popup under it. A newly opened grade-up panel
    /// ignores back for a while. With nothing open, back opens the quit panel.
    /// </summary>
    [Fact]
    public void BackClosesTheTopPopupFirstThenAsksToQuitAndQuitEndsTheGame()
    {
        Game.StartMain();
        Assert.Contains("PausePanel/m_titleText: 일시 정지", Game.Run("click DDMainPanel.OnPauseButtonClicked"));
        Game.Run("click DDMainPanel.OnGearButtonClicked");
        // The gear panel was opened last, so it closes before the pause panel beneath it.
        Assert.Contains("GearPanel: (closed)", Game.Run("back"));
        Assert.Contains("PausePanel: (closed)", Game.Run("back"));

        DDGradeUpPanel.Instance.Open();
        Game.Run("back");
        Assert.True(DDGradeUpPanel.Instance.isActiveAndEnabled);
        // After three seconds the grade-up panel does accept back.
        Game.Run("wait 3", "back");
        Assert.False(DDGradeUpPanel.Instance.isActiveAndEnabled);

        Assert.Contains("QuitPanel/m_otherAppNameTextList[1]: 방치 타이쿤", Game.Run("back"));
        Game.Run("click DDQuitPanel.OnOtherAppDownloadButtonClicked 0");
        Assert.Equal("https://play.google.com/store/apps/details?id=TapFarm&hl=ko", Application.OpenedUrls.Last());
        // PauseTime is reset to 0, so the check after quitting shows that quitting wrote a new
        // pause time.
        ObscuredPrefs.SetLong("PauseTime", 0);
        Game.Run("click DDQuitPanel.OnQuitButtonClicked");
        Assert.True(Player.Quit);
        Assert.True(ObscuredPrefs.GetLong("PauseTime") > 0);
    }

    [Fact]
    public void DebugPanelShowsTheEarningBreakdown()
    {
        Game.StartMain();
        // Loading the test save sets the hero level to 98. Base tap earning is the level plus one,
        // so the screen shows 99.
        Game.Run("click DDMainPanel.OnLoadFromJsonButtonClicked", "wait 0.1");
        Assert.Equal(98, (int)DDPlayerData.CurrentHeroLevel);
        Game.Run("click DDDebugPanel.ShowTapEarning", "click DDDebugPanel.ShowFinalSecEarning");
        string screen = Game.Show("DDDebugPanel");
        Assert.Contains("탭 기본(히어로) : 99", screen);
        Assert.Contains("초 최종 : 4", screen);
    }

    [Fact]
    public void LeftOverPartsDoTheirWork()
    {
        Game.StartMain();
        DDPlayerData.TotalMoney = 12345;
        int loads = Engine.SceneLoadCount;
        // RestartScene loads the current scene once, and the short wait lets the load finish
        // before the load count is read.
        DDScene.CurrentScene.RestartScene();
        Game.Run("wait 0.1");
        Assert.Equal(loads + 1, Engine.SceneLoadCount);
        Assert.Equal("MainScene", Engine.ActiveSceneName);

        // analytics without its prefab logs nothing and throws nothing
        new GameObject("GAManager").AddComponent<DDGAManager>().LogEvent(GACategoryCodes.Main, GAActionCodes.MainStart);

        // Two CheckCombo calls in a row count as a 2 combo on the sign.
        DDComboManager.Instance.CheckCombo();
        DDComboManager.Instance.CheckCombo();
        Assert.Contains("ComboSign/m_comboText: 2 COMBO", Game.Run("wait 0.1"));

        // The prefab is registered under the path that the pool reads from m_prefabPath, and Awake
        // is sent by hand so the pool loads it after the path is set.
        GameObject obstacle = Engine.MakePrefab("None", go => go.AddComponent<DDObstacle>());
        Resources.Register("Obstacles", obstacle);
        DDObstaclePool pool = new GameObject("ObstaclePool").AddComponent<DDObstaclePool>();
        Scenes.Set(pool, "m_prefabPath", "Obstacles");
        pool.SendMessageUpwards("Awake");
        DDObstacle first = pool.GetObstacle(ObstacleCodes.None);
        // While the first obstacle is active, the pool hands out a new one. Once the first is
        // deactivated, it is returned again.
        Assert.NotSame(first, pool.GetObstacle(ObstacleCodes.None));
        first.gameObject.SetActive(false);
        Assert.Same(first, pool.GetObstacle(ObstacleCodes.None));

        DDFixedQueue queue = new DDFixedQueue(2, true);
        queue.Enqueue("a"); queue.Enqueue("b"); queue.Enqueue("a"); queue.Enqueue("c");
        // After a, b, a, c, only the last two entries, a then c, remain.
        Assert.Equal(new object[] { "a", "c" }, queue.ToArray());
    }
}
