/*
 * Runs the game against a real GameServer on a loopback port. The constructor starts the server
 * and points the game at it through the PROGRAM_SERVER_URL and SOCIAL_PLAYER_ID environment
 * variables, and Dispose stops it and clears both. xUnit creates a new class instance for each
 * test, so each test gets its own server and its own temporary data folder. Coupon drives the
 * coupon UI and appends WaitForServer output, so the reply dialog appears in the returned text.
 * JunkServer provides an endpoint whose replies cannot be read as the game's data, which exercises
 * the server-error path.
 */
extern alias server;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

/// <summary>Settings, coupons, cloud save and load, sign-in, against the server stand-in on loopback.</summary>
public class ServerTests : IDisposable
{
    /// <summary>
    /// One server per test instance, started in the constructor and stopped in Dispose.
    /// </summary>
    readonly GameServer m_server;

    public ServerTests()
    {
        int port = FreePort();
        // A fresh Guid folder means coupon use recorded in one test is not seen by another. The
        // coupon list is read from the build output.
        m_server = new GameServer(port, Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N")), Path.Combine(AppContext.BaseDirectory, "coupons.json"));
        m_server.Start();
        Environment.SetEnvironmentVariable("PROGRAM_SERVER_URL", "http://127.0.0.1:" + port);
        Environment.SetEnvironmentVariable("SOCIAL_PLAYER_ID", "player1");
    }

    static int FreePort()
    {
        // Binding to port 0 lets the OS choose a free port, which is read and then released for
        // the server to use.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>A server that answers every request with a body that is not the game's encrypted JSON.</summary>
    static string JunkServer()
    {
        string url = "http://127.0.0.1:" + FreePort() + "/";
        HttpListener junk = new HttpListener();
        junk.Prefixes.Add(url);
        junk.Start();
        // Each request gets the plain body "hello" and is then closed. The loop runs on a
        // background task for as long as the process lives.
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await junk.GetContextAsync();
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("hello"));
                context.Response.Close();
            }
        });
        return url;
    }

    /// <summary>
    /// Clearing the variables stops later tests in the process from reaching a server that has been
    /// stopped.
    /// </summary>
    public void Dispose()
    {
        m_server.Stop();
        Environment.SetEnvironmentVariable("PROGRAM_SERVER_URL", null);
        Environment.SetEnvironmentVariable("SOCIAL_PLAYER_ID", null);
    }

    static string Coupon(string code)
    {
        // The panel is opened, the code is typed and sent, and then the server reply is awaited,
        // so callers see the result dialog in the returned text.
        return Game.Run("click DDSettingPanel.OnCouponButtonClicked", "type DDCouponPanel.m_couponInputField " + code, "click DDCouponPanel.OnRequestButtonClicked") + Game.WaitForServer();
    }

    [Fact]
    public void SettingButtonsOpenTheCouponPanelTheMailAndTheCafe()
    {
        Game.StartMain();
        Game.Run("click DDMainPanel.OnSettingButtonClicked", "click DDSettingPanel.OnContactButtonClicked", "click DDSettingPanel.OnCafeButtonClicked");
        // The contact mail link is opened second to last and the cafe address last.
        Assert.StartsWith("mailto:help%40example.com?subject=", Application.OpenedUrls[Application.OpenedUrls.Count - 2]);
        Assert.Equal(DDGameManager.Instance.CafeAddress, Application.OpenedUrls[Application.OpenedUrls.Count - 1]);
        // With an empty input, OK can't be pressed. Typed text is upper-cased, and once there is
        // text no m_okButton line appears in the panel's output.
        Assert.Contains("CouponPanel/m_okButton: (can't be pressed)", Game.Run("click DDSettingPanel.OnCouponButtonClicked"));
        Game.Run("type DDCouponPanel.m_couponInputField abc");
        Assert.Equal("ABC", ((UnityEngine.UI.InputField)Scenes.Get(DDCouponPanel.Instance, "m_couponInputField")).text);
        Assert.DoesNotContain("m_okButton", Game.Show("DDCouponPanel"));
    }

    [Fact]
    public void RepeatablePackPaysOncePerPlayerAndOneTimeCodesAreRecordedThenPaid()
    {
        Game.StartMain();
        Game.Run("click DDMainPanel.OnSettingButtonClicked");
        // Codes are compared without case, so the upper-case code is rejected as already used.
        Assert.Contains("쿠폰 보상을 받았습니다!", Coupon("welcome2026"));
        Assert.Equal(30, (int)DDPlayerData.TotalGem);
        Game.Run("click DDValueDialogPanel.OnOkButtonClicked");
        Assert.Contains("이미 사용한 쿠폰입니다.", Coupon("WELCOME2026"));
        Game.Run("click DDDialogPanel.OnOkButtonClicked");

        // The gift codes belong to one pack, so the first pays 100 gems (30 to 130) and a second
        // code from that pack is refused.
        Assert.Contains("쿠폰 보상을 받았습니다!", Coupon("gift0001"));
        Game.Run("click DDValueDialogPanel.OnOkButtonClicked");
        Assert.Equal(130, (int)DDPlayerData.TotalGem);
        Assert.Contains("이미 같은 묶음의 쿠폰을 사용했습니다.", Coupon("gift0002"));
        Game.Run("click DDDialogPanel.OnOkButtonClicked");

        // another player on the same server: the one-time code is spent
        DDPlayerData.UsedCouponPackList = "";
        Assert.Contains("이미 사용한 쿠폰입니다.", Coupon("gift0001"));
        Assert.False(DDLoadingLockPanel.Instance.isActiveAndEnabled);
    }

    [Fact]
    public void ServerErrorCodesReachTheirDialogsAndAServerDownShowsTheConnectionDialog()
    {
        Game.StartMain();
        Game.Run("click DDMainPanel.OnSettingButtonClicked");
        Assert.Contains("잘못된 쿠폰입니다.", Coupon("nosuch"));
        Game.Run("click DDDialogPanel.OnOkButtonClicked");
        Assert.Contains("기간이 지난 쿠폰입니다.", Coupon("spring2025"));
        Game.Run("click DDDialogPanel.OnOkButtonClicked");
        // Both error codes are shown through ShowServerErrorCode, each followed by a short wait so
        // the dialog is drawn.
        Assert.Contains("서버 오류가 발생했습니다.", Game.Run("wait 0.1") + ShowError(ServerCodeTypes.ERROR_DBCONN));
        Assert.Contains("서버 데이터가 올바르지 않습니다.", ShowError(ServerCodeTypes.ERROR_MAIN_LOAD));
        Game.Run("click DDDialogPanel.OnOkButtonClicked");

        // a reply that can't be read, to the save of a one-time code (and to the check, below), is a server error
        string junk = JunkServer();
        // The check on the real server passes, but the reply to the save cannot be read, so a
        // server error shows and the coupon panel closes.
        Scenes.Set(DDGameManager.Instance, "m_couponSaveUrl", junk);
        string unread = Coupon("vip0001");
        Assert.Contains("서버 오류가 발생했습니다.", unread);
        Assert.Contains("CouponPanel: (closed)", unread);
        Game.Run("click DDDialogPanel.OnOkButtonClicked");

        // With the server stopped, the request fails to connect and the connection dialog shows.
        m_server.Stop();
        string down = Coupon("gift0001");
        Assert.Contains("인터넷 연결을 확인해 주세요.", down);
        Assert.Contains("CouponPanel: (closed)", down);
        Game.Run("click DDDialogPanel.OnOkButtonClicked");
        // Pointing the check URL at the junk endpoint gives a server error at the check step, and
        // no gems were paid at any point.
        Scenes.Set(DDGameManager.Instance, "m_couponCheckUrl", junk);
        Assert.Contains("서버 오류가 발생했습니다.", Coupon("gift0001"));
        Assert.False(DDLoadingLockPanel.Instance.isActiveAndEnabled);
        Assert.Equal(0, (int)DDPlayerData.TotalGem);
    }

    static string ShowError(ServerCodeTypes code)
    {
        DDMainScene.Instance.ShowServerErrorCode(code);
        return Game.Run("wait 0.1");
    }

    /// <summary>
    /// Loading from the cloud needs sign-in, and the leaderboard button signs in. A save stores the
    /// account as SOCIAL_PLAYER_ID. The third load of the day is refused.
    /// </summary>
    [Fact]
    public void CloudSaveNeedsSignInAndCloudLoadBringsTheSaveBackAtMostTwiceADay()
    {
        Game.StartMain();
        Game.Run("click DDMainPanel.OnSettingButtonClicked");
        Assert.Contains("로그인이 필요합니다.", Game.Run("click DDSettingPanel.OnCloudLoadButtonClicked", "wait 0.1") + Game.WaitForServer());
        Game.Run("click DDDialogPanel.OnOkButtonClicked", "click DDMainPanel.OnLeaderboardButtonClicked", "wait 0.1");
        Assert.True(DDSocialManager.Instance.IsLoggedIn);
        Assert.Contains("서버에 저장된 데이터가 없습니다.", Game.Run("click DDSettingPanel.OnCloudLoadButtonClicked", "wait 0.1") + Game.WaitForServer());

        Game.Run("click DDDialogPanel.OnOkButtonClicked", "tap 10");
        DDPlayerData.Nickname = "철수";
        BigInteger saved = DDPlayerData.TotalMoney;
        Assert.Contains("서버에 저장했습니다.", Game.Run("click DDSettingPanel.OnCloudSaveButtonClicked", "wait 0.1") + Game.WaitForServer());
        Assert.Equal("player1", (string)DDPlayerData.UserAccount);

        Game.Run("click DDDialogPanel.OnOkButtonClicked", "tap 10");
        Assert.Contains("서버에서 불러왔습니다.", Game.Run("click DDSettingPanel.OnCloudLoadButtonClicked", "wait 0.1") + Game.WaitForServer());
        // The upper bound of saved + 3 allows for idle income earned during the waits.
        Assert.InRange((int)DDPlayerData.TotalMoney, (int)saved, (int)saved + 3);
        Assert.Equal("철수", DDPlayerData.Nickname);
        Game.Run("click DDDialogPanel.OnOkButtonClicked");

        // This is the second load today, so the next one hits the limit of two loads a day.
        Game.Run("click DDSettingPanel.OnCloudLoadButtonClicked"); Game.WaitForServer(); Game.Run("click DDDialogPanel.OnOkButtonClicked");
        Assert.Contains("하루 2번까지", Game.Run("click DDSettingPanel.OnCloudLoadButtonClicked", "wait 0.1") + Game.WaitForServer());
    }

    [Fact]
    public void SignedInScoresReachTheLeaderboardAndTheSavedGamesListOpens()
    {
        Game.StartMain();
        Game.Run("click DDMainPanel.OnLeaderboardButtonClicked", "wait 0.1");
        DDPlayerData.TotalMoney = 1000;
        Game.Run("wait 0.1", "click DDHeroPanel.OnLevelUpButtonClicked");
        // A hero level-up while signed in posts GetMainScore to the main leaderboard.
        Assert.Equal(DDPlayerData.GetMainScore(), (int)Social.Scores["main"]);
        // The leaderboard and saved-games calls write their traces to Console, so Out is
        // redirected around the clicks and then put back.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Game.Run("click DDMainPanel.OnLeaderboardButtonClicked", "click DDMainPanel.OnShowSavedGameUIButtonClicked");
        Console.SetOut(console);
        Assert.Contains("[Social] leaderboard of player1: main", output.ToString());
        Assert.Contains("[PlayGames] saved games of player1", output.ToString());
    }
}
