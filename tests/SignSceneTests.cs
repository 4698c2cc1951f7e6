/*
 * Checks the sign-in scene. Each test boots a fresh GameSession against the shared API server, a
 * second server, or none, then inspects the shown text, the active scene and the saved account
 * data. Passing an earlier session's Profile to a new session acts as relaunching the same device.
 */
using System.IO;
using GameServer;
using Xunit;

/// <summary>
/// 登录场景——版本检查、游客登录、手机登录、自动登录、载入画面
/// </summary>
public class SignSceneTests
{
    [Fact]
    public void StartWithAServerOfTheSameVersionShowsTheSignPanel()
    {
        GameSession game = new GameSession();
        game.Wait(0.1f);
        Assert.NotNull(Host.Find("SignPanel"));
        Assert.DoesNotContain("版本过低", game.Show());
    }

    [Fact]
    public void StartWithANewerServerVersionStopsAtTheUpdatePrompt()
    {
        ApiServer newer = new ApiServer(GameSession.ApiPort + 1, "1.0.0.005", null, TextWriter.Null);
        newer.Start();
        try
        {
            GameSession game = new GameSession(api: newer.Prefix);
            game.Wait(0.1f);
            Assert.Contains("版本过低，请到应用市场下载更新！", game.Show());
            Assert.Null(Host.Find("SignPanel"));
        }
        finally
        {
            newer.Stop();
        }
    }

    [Fact]
    public void StartWithoutAServerShowsANetworkError()
    {
        // With withServer false, the API address points where no test server is started, so the
        // version check cannot succeed.
        GameSession game = new GameSession(withServer: false);
        game.Wait(0.1f);
        Assert.Contains("网络错误！", game.Show());
        Assert.Null(Host.Find("SignPanel"));
    }

    [Fact]
    public void GuestLoginReachesTheHomePageAndKeepsItsAccount()
    {
        GameSession game = new GameSession();
        game.Wait(0.1f);
        game.Run("click SignPanel.VisitorLogin");
        Assert.Equal("LoadingScene", game.Scene);
        game.WaitFor("HomePageScene");
        int id = GlobalManager.GetBriefUser().UserID;
        Assert.NotEqual(0, id);

        // Without the prefs file, the relaunch shows the sign panel instead of logging in by
        // itself (compare the saved-account test). A guest login there must still return the same
        // UserID.
        File.Delete(Path.Combine(game.Profile, "PlayerPrefs.txt"));
        GameSession again = new GameSession(game.Profile);
        again.Wait(0.1f);
        again.Run("click SignPanel.VisitorLogin");
        Assert.Equal(id, GlobalManager.GetBriefUser().UserID);
    }

    [Fact]
    public void PhoneLoginChecksNumberAndCodeThenSignsIn()
    {
        GameSession game = new GameSession();
        game.Wait(1.1f);
        game.Run("click SignPanel.SendVerificationCode");
        Assert.Contains("请输入手机号！", game.Show());
        game.Wait(1.1f);
        // A seven-digit number is rejected as malformed; the eleven-digit one below is accepted.
        game.Run("type SignPanel.cellPhoneNumber 1380013");
        game.Run("click SignPanel.SendVerificationCode");
        Assert.Contains("手机号格式不正确！", game.Show());
        game.Wait(1.1f);
        game.Run("type SignPanel.cellPhoneNumber 13800138000");
        game.Run("click SignPanel.SendVerificationCode");
        string shown = game.Show();
        Assert.Contains("验证码已发送！", shown);
        Assert.Contains("signPanel/cooling: 60秒后重新获取", shown);
        // After 61 seconds the 60-second cooldown has run out and the button text is back.
        game.Wait(61);
        Assert.Contains("signPanel/cooling: 获取验证码", game.Show());

        game.Run("click SignPanel.SignIn");
        Assert.Contains("请输入验证码！", game.Show());
        game.Wait(1.1f);
        game.Run("type SignPanel.verification 000000x");
        game.Run("click SignPanel.SignIn");
        Assert.Contains("验证码错误！", game.Show());
        Assert.Equal("SignScene", game.Scene);

        // CodeFor reads the newest code the server logged for this number.
        game.Run("type SignPanel.verification " + GameSession.CodeFor("13800138000"));
        game.Run("click SignPanel.SignIn");
        game.WaitFor("HomePageScene");
    }

    [Fact]
    public void ASavedAccountLogsInByItselfWithItsSave()
    {
        GameSession game = new GameSession();
        game.Wait(0.1f);
        game.Run("click SignPanel.VisitorLogin");
        game.WaitFor("HomePageScene");
        // The call with 777 is expected to store that gold. The relaunch on the same profile must
        // go to loading without any click and come back with it.
        GlobalManager.GetGoldCoinDisPlay(777);

        GameSession again = new GameSession(game.Profile);
        again.Wait(0.1f);
        Assert.Equal("LoadingScene", again.Scene);
        again.WaitFor("HomePageScene");
        Assert.Equal(777, GlobalManager.getUserData().PlayerGold);
    }

    [Fact]
    public void TheLoadingScreenShowsProgressAndATipThenActivatesTheScene()
    {
        GameSession game = new GameSession();
        game.Wait(0.1f);
        game.Run("click SignPanel.VisitorLogin");
        game.Wait(1);
        string shown = game.Show();
        // One second in, progress must read 1 to 99 percent. Array.Find returns null when no known
        // tip is shown, which makes the Contains check fail.
        Assert.Matches("UI/AsyncLoadScene/loadingText: 载入中... [1-9][0-9]?%", shown);
        Assert.Contains(System.Array.Find(Consts.LoginTips, t => shown.Contains("UI/AsyncLoadScene/tips: " + t)), Consts.LoginTips);
        game.WaitFor("HomePageScene");
    }
}
