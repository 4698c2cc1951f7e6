/*
 * Checks the home-page mode cards, the reward list for each mode, daily tasks, the leaderboard and
 * invitations through GameSession commands and the rendered text. The mode and reward tests change
 * the save directly, then refresh or open a panel to see the effect. The leaderboard test posts
 * scores from two sessions through ApiManager and polls for a list fetched off the main thread.
 * The invitation test moves from an inviter to an invitee session and back to the inviter's
 * profile to collect both payments.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// 模式卡、奖励列表、每日任务、排行榜、邀请
/// </summary>
public class HomeModesAndSocialTests
{
    static UserData Save { get { return GlobalManager.getUserData(); } }

    [Fact]
    public void ModeCardsShowLocksSavedProgressAndTheAdBonus()
    {
        GameSession game = GameSession.Player();
        // Card 4 is normal mode and unlocked; card 5 is masked until normal mode reaches wave 10.
        Mode normal = (Mode)Host.Find("Mode#4"), locked = (Mode)Host.Find("Mode#5");
        Assert.Equal(GameMode.普通模式, normal.gameMode);
        Assert.False(normal.maskImage.gameObject.activeSelf);
        Assert.True(locked.maskImage.gameObject.activeSelf);
        Assert.Contains("maskText: 普通模式通过第10波解锁", game.Show());
        Assert.True(normal.buttons[0].gameObject.activeSelf);

        // A saved record for normal mode makes the refreshed card show wave 7 and swap its start
        // button for the other two buttons.
        Save.recordDatas.Add(new RecordData { replicaMode = GameMode.普通模式, Wave = 7, ElementIDs = new System.Collections.Generic.List<ElementPlaceData>() });
        game.Run("click CombatPanel.RefreshInterface");
        Assert.Contains("今日已保存进度：7波", game.Show());
        Assert.False(normal.buttons[0].gameObject.activeSelf);
        Assert.True(normal.buttons[1].gameObject.activeSelf && normal.buttons[2].gameObject.activeSelf);

        Assert.Contains("看广告 伤害+20%", game.Show());
        game.Run("click Mode#4.Advertisement");
        // The ad bonus is kept per mode, indexed by the mode value, as a damage multiplier: 1.2
        // for +20%.
        Assert.Equal(1.2f, GlobalManager.ModeAdvertisingBonus[(int)GameMode.普通模式]);
        Assert.Contains("adAfter: 伤害+20%", game.Show());
    }

    [Fact]
    public void TheRewardListMarksWavesPassedToday()
    {
        GameSession game = GameSession.Player();
        // With wave 15 reached today, only the first entry, the wave-10 reward named in the unlock
        // text, is marked claimed; the 20 and 30 entries keep their titles.
        Save.GetCombatRecordData(GameMode.普通模式).DailyHighestWave = 15;
        game.Run("click Mode#4.ShowRewards");
        string[] titles = ((RewardListPanel)Host.Find("RewardListPanel")).rps.Select(r => r.title.text).ToArray();
        Assert.Equal(new[] { "已领取", "第20波", "第30波" }, titles);
    }

    [Fact]
    public void DailyTasksPayWhenDoneAndSendNonMembersToTheShop()
    {
        GameSession game = GameSession.Player();
        GlobalManager.GetGoldCoinDisPlay(1000, false);
        game.Run("click CombatPanel.ReceiveReward");
        // Task 9 is complete once the player holds 1000 gold; claiming it adds 200 gold and 10
        // diamonds and stores its id among the daily tasks.
        CombatReward gold = UnityEngine.Object.FindObjectsOfType<CombatReward>().First(c => c.battleRewardData.ID == 9);
        Assert.Equal(TaskCategory.已完成, gold.taskCategory);
        int diamonds = Save.PlayerDiamonds;
        gold.Click();
        Assert.Equal(1000 + 200, Save.PlayerGold);
        Assert.Equal(diamonds + 10, Save.PlayerDiamonds);
        Assert.Contains(9, Save.DailyTasks);

        CombatReward guardian = UnityEngine.Object.FindObjectsOfType<CombatReward>().First(c => c.battleRewardData.GuardianMission == 1);
        // A guardian task clicked by a non-member closes the task panel and slides the pages to
        // four screen widths left, the shop in this layout.
        guardian.Click();
        Assert.Null(Host.Find("CombatRewardPanel"));
        Assert.Equal(-4 * Screen.width, ((HomePageUIController)Host.Find("HomePageUIController")).pages.localPosition.x);
    }

    [Fact]
    public void TheLeaderboardListsTheTopAndThePlayersShare()
    {
        GameSession.Player();
        // Two sessions put scores on board 2: the first player 300000 and the current player 100,
        // so the current player cannot be first.
        ApiManager.Update("FightingStrength", 300000, 2, true);
        GameSession game = GameSession.Player();
        ApiManager.Update("FightingStrength", 100, 2, true);
        game.Run("click SocialPanel.RankingList");
        RankingListPanel panel = (RankingListPanel)Host.Find("RankingListPanel");
        //名单在后台线程取回，等真实的时间
        for (int i = 0; i < 100 && panel.rankingPresets.Count == 0; i++)
        {
            // Sleep gives the fetch real time, and Wait lets the game apply the result, for at
            // most 100 × 50 ms = 5 s.
            System.Threading.Thread.Sleep(50);
            game.Wait(0.05f);
        }
        Assert.True(panel.rankingPresets.Count >= 2);
        Assert.Equal("300000", panel.rankingPresets[0].value.text);
        // The player's own row shows the player's score, and the line under it begins with 超过.
        Assert.StartsWith("超过", panel.playerRankingPreset.combat.text);
        Assert.Equal("100", panel.playerRankingPreset.value.text);

        game.Run("click RankingListPanel.LeaderboardSwitch 2");
        Assert.Empty(panel.rankingPresets);
        Assert.Equal("暂无数据", panel.playerRankingPreset.combat.text);
    }

    [Fact]
    public void AnInvitationPaysTheInviteeAndThenTheInviter()
    {
        GameSession inviter = GameSession.Player();
        int inviterId = GlobalManager.GetBriefUser().UserID;
        // The inviter's ID is shown on the page and copied to the clipboard. Before anyone binds,
        // drawing the reward is refused.
        Assert.Contains("MyID: 我的ID:" + inviterId, inviter.Show());
        inviter.Run("click SocialPanel.InviteFriends");
        Assert.Contains(inviterId.ToString(), GUIUtility.systemCopyBuffer);
        inviter.Wait(1.1f);
        inviter.Run("click SocialPanel.DrawReward");
        Assert.Contains("无奖励领取！", inviter.Show());

        GameSession invitee = GameSession.Player();
        invitee.Run("click SocialPanel.ConfirmBind");
        // Binding with an empty field is refused; with the inviter's ID the invitee receives 2000
        // gold.
        Assert.Contains("ID不能为空！", invitee.Show());
        invitee.Run("type SocialPanel.inputFieldID " + inviterId);
        invitee.Run("click SocialPanel.ConfirmBind");
        Assert.Equal(2000, Save.PlayerGold);

        // Reloading the inviter's profile picks up the binding, and drawing then adds 2000 gold to
        // whatever the inviter held.
        GameSession again = new GameSession(inviter.Profile);
        again.WaitFor("HomePageScene");
        again.Wait(1.1f);
        int gold = Save.PlayerGold;
        again.Run("click SocialPanel.DrawReward");
        Assert.Equal(gold + 2000, Save.PlayerGold);
    }
}
