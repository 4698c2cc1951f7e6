/*
 * Walks a player through the home page from first launch: naming, the story, daily sign-in, the
 * tutorial, settings, logout and the gift code. Tests start either from a blank session brought to
 * the home scene or from a player past the story. Anything meant to last is checked by opening a
 * second GameSession on the same Profile and reading the save it loads. The sign-in test moves the
 * server clock ahead one day through GameSession.Server.Today and sets it back in finally, so
 * later tests see the real date.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// 主页——名字、每日签到、故事、新手教程、设置、登出、礼包码
/// </summary>
public class HomePageTests
{
    static UserData Save { get { return GlobalManager.getUserData(); } }

    [Fact]
    public void ANewPlayerNamesHimselfAndTheNameIsKept()
    {
        GameSession game = new GameSession().Home();
        // An empty name is refused and the panel stays open until a name is accepted.
        game.Run("click NameRegistrationPanel.RegisteredName");
        Assert.Contains("名字不能为空！", game.Show());
        Assert.NotNull(Host.Find("NameRegistrationPanel"));

        game.Wait(1.1f);
        game.Run("type NameRegistrationPanel.nameInput 火之守护");
        game.Run("click NameRegistrationPanel.RegisteredName");
        Assert.Null(Host.Find("NameRegistrationPanel"));
        Assert.Contains("playerName: 火之守护", game.Show());

        // A new session on the same profile loads the stored name and does not ask again.
        GameSession again = new GameSession(game.Profile);
        again.WaitFor("HomePageScene");
        again.Wait(1.1f);
        Assert.Equal("火之守护", Save.PlayerName);
        Assert.Null(Host.Find("NameRegistrationPanel"));
    }

    [Fact]
    public void ANameWithFormCharactersReachesTheServerAndTheSaveWhole()
    {
        GameSession game = new GameSession().Home();
        // +, &, = and % carry meaning in URL-encoded form data, so the name must reach the server
        // account and the save without being split or decoded.
        game.Run("type NameRegistrationPanel.nameInput 火+守&护=1%");
        game.Run("click NameRegistrationPanel.RegisteredName");
        GameSession again = new GameSession(game.Profile);
        again.WaitFor("HomePageScene");
        Assert.Equal("火+守&护=1%", Save.PlayerName);
        Assert.Equal("火+守&护=1%", ApiManager.AccountInfo(GlobalManager.GetBriefUser().UserID).UserName);
    }

    [Fact]
    public void ATipAskedForTooSoonFollowsTheOneOnScreenAndShowTipsShowsItsText()
    {
        GameSession game = GameSession.Player();
        // The invite tip is still on screen when the bind tip is asked for, so the bind tip
        // appears only after the first one leaves, within 3.5 s.
        game.Run("click SocialPanel.InviteFriends");
        game.Run("click SocialPanel.ConfirmBind");
        Assert.DoesNotContain("ID不能为空！", game.Show());
        game.Wait(3.5f);
        Assert.Contains("Tips(Clone)/text: ID不能为空！", game.Show());

        TipsUtils.ShowTips("提示");
        game.Wait(0.1f);
        Assert.Contains("Tips(Clone)/text: 提示", game.Show());
    }

    [Fact]
    public void TheStoryPagesThroughFourPagesThenOpensTheSignIn()
    {
        GameSession game = new GameSession().Home();
        // The first page has no 上一页 button and no sign-in panel yet; it gains the button after one
        // step forward.
        Assert.Contains(GameData.getSingleData<StoryData>(1).Introduce, game.Show());
        Assert.DoesNotContain("上一页", game.Show());
        Assert.Null(Host.Find("SignInPanel"));
        game.Run("click StoryPanel.Click");
        Assert.Contains("btngane/btntext: 上一页", game.Show());
        game.Run("click StoryPanel.CkickBtn");
        Assert.Contains(GameData.getSingleData<StoryData>(1).Introduce, game.Show());
        // After going back to page 1, three steps reach page 4 and a fourth closes the story.
        for (int i = 0; i < 3; i++) game.Run("click StoryPanel.Click");
        Assert.Contains(GameData.getSingleData<StoryData>(4).Introduce, game.Show());
        game.Run("click StoryPanel.Click");
        Assert.Null(Host.Find("StoryPanel"));
        // Closing the story sets Novice to 0 and opens the sign-in panel.
        Assert.Equal(0, Save.Novice);
        Assert.NotNull(Host.Find("SignInPanel"));
    }

    [Fact]
    public void TheHomePageCompletesASaveWithoutItsRecordLists()
    {
        new GameSession().Home();
        // With all three record lists removed, DataModificationReplacement rebuilds them with 13,
        // 6 and 4 entries.
        Save.combatRecordDatas = null;
        Save.usageRecordDatas = null;
        Save.currencyRecordDatas = null;
        GlobalManager.DataModificationReplacement();
        Assert.Equal(13, Save.combatRecordDatas.Count);
        Assert.Equal(6, Save.usageRecordDatas.Count);
        Assert.Equal(4, Save.currencyRecordDatas.Count);
    }

    [Fact]
    public void DailySignInPaysOncePerDay()
    {
        GameSession game = GameSession.AfterStory();
        game.Wait(2);
        game.Run("click SignInPanel.Click");
        // Day one pays the first entries of the gold and diamond tables and shows that gold on the
        // panel.
        Assert.Equal(Consts.SignRewardGold[0], Save.PlayerGold);
        Assert.Equal(Consts.SignRewardDiam[0], Save.PlayerDiamonds);
        Assert.Contains("goldText: " + Consts.SignRewardGold[0], game.Show());

        GameSession sameDay = new GameSession(game.Profile);
        sameDay.WaitFor("HomePageScene");
        sameDay.Wait(1.1f);
        // Reloading on the same day shows no panel and keeps the check-in count at 1.
        Assert.Null(Host.Find("SignInPanel"));
        Assert.Equal(1, Save.CheckDays);

        GameSession.Server.Today = () => DateTime.Now.AddDays(1);
        try
        {
            GameSession nextDay = new GameSession(game.Profile);
            nextDay.WaitFor("HomePageScene");
            nextDay.Wait(2);
            nextDay.Run("click SignInPanel.Click");
            // A day later the second gold entry is added on top of the first.
            Assert.Equal(Consts.SignRewardGold[0] + Consts.SignRewardGold[1], Save.PlayerGold);
        }
        finally
        {
            GameSession.Server.Today = () => DateTime.Now;
        }
    }

    [Fact]
    public void TheTutorialPagesThroughFivePagesAndCloses()
    {
        GameSession game = GameSession.AfterStory();
        game.Run("click SignInPanel.ClosePanel");
        game.Run("click CombatPanel.SetUp");
        game.Run("click SettingsPanel.NoviceCouresPlay");
        // Four steps reach page 5, whose button reads 关闭. Stepping back shows 下一页, and two more
        // steps close the tutorial.
        for (int i = 0; i < 4; i++) game.Run("click NovicePanel.Click");
        Assert.Contains("textBtn: 关闭", game.Show());
        game.Run("click NovicePanel.CkickBtn");
        Assert.Contains("textBtn: 下一页", game.Show());
        game.Run("click NovicePanel.Click");
        game.Run("click NovicePanel.Click");
        Assert.Null(Host.Find("NovicePanel"));
        Assert.True(GlobalManager.NoviceCourse);
    }

    [Fact]
    public void SettingsTogglesAreSavedAndTheMusicStopsAndStarts()
    {
        // Music plays on arrival. Turning music, sound and tutorial playback off must be stored as
        // 0 and keep the music silent after a reload.
        GameSession game = GameSession.AfterStory();
        game.Run("click SignInPanel.ClosePanel");
        AudioSource music = AudioUIController.Instance.audioMU;
        Assert.True(music.isPlaying);
        game.Run("click CombatPanel.SetUp");
        Assert.Contains("Version: v1.0.0.004", game.Show());
        game.Run("click SettingsPanel.Music");
        Assert.False(music.isPlaying);
        game.Run("click SettingsPanel.Sound");
        game.Run("click SettingsPanel.NoviceCouresDisplay");
        game.Run("click SettingsPanel.SwitchInterface 1");
        Assert.NotNull(Host.Find("GiftBag"));

        GameSession again = new GameSession(game.Profile);
        again.WaitFor("HomePageScene");
        again.Wait(1.1f);
        Assert.Equal(0, Save.IsMusic);
        Assert.Equal(0, Save.IsSound);
        Assert.Equal(0, Save.NoviceCouresPlay);
        Assert.False(AudioUIController.Instance.audioMU.isPlaying);
        again.Run("click CombatPanel.SetUp");
        again.Run("click SettingsPanel.Music");
        Assert.True(AudioUIController.Instance.audioMU.isPlaying);
        // The settings panel can reopen the story even after it has been seen.
        again.Run("click SettingsPanel.PlayBackgroundStory");
        Assert.NotNull(Host.Find("StoryPanel"));
    }

    [Fact]
    public void LogOutReturnsToTheSignSceneWithNoSavedAccount()
    {
        GameSession game = GameSession.AfterStory();
        game.Run("click SignInPanel.ClosePanel");
        game.Run("click CombatPanel.SetUp");
        game.Run("click SettingsPanel.LogOut");
        game.WaitFor("SignScene");
        // Logging out clears the saved account, so the brief user ID reads 0 in the sign scene.
        Assert.Equal(0, GlobalManager.GetBriefUser().UserID);
        game.Wait(0.5f);
        Assert.NotNull(Host.Find("SignPanel"));
    }

    [Fact]
    public void TheGiftCodeIsCopiedToTheClipboard()
    {
        GameSession game = GameSession.AfterStory();
        game.Run("click SignInPanel.ClosePanel");
        game.Run("click CombatPanel.SetUp");
        game.Run("click SettingsPanel.SwitchInterface 1");
        game.Run("click GiftBag.Click");
        // The gift panel copies a fixed code to the system clipboard.
        Assert.Equal("YSTD2021", GUIUtility.systemCopyBuffer);
    }
}
