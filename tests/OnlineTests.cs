/*
 * Runs end-to-end online scenarios. The local game runs in this process through GameSession, and
 * each extra player is a RemotePlayer child process driven by typed commands. Both sides talk to
 * the room server inside the test process. Local and Remote log in a fresh guest and register a
 * name, and Battle builds on them to put both players into a matched fight. Waiting goes through
 * GameSession.Until, which steps every machine in quarter-second slices and checks the condition
 * against real time, because network traffic and the other process do not follow the local game
 * clock.
 */
using System.Linq;
using RangerNet;
using Xunit;

/// <summary>
/// 联网——连接、快速匹配、自建房间；另一位玩家是另一个进程里的启动程序
/// </summary>
public class OnlineTests
{
    /// <summary>登录并起好名字的第二位玩家</summary>
    static RemotePlayer Remote(string name)
    {
        RemotePlayer other = new RemotePlayer();
        // The remote starts at the sign scene; this is the same 1.1-second wait that Home uses
        // before its own guest click.
        other.Run("wait 1.1");
        other.Run("click SignPanel.VisitorLogin");
        // Polls the remote for up to 30 seconds of real time until its show output names
        // HomePageScene. Each pass advances the remote 0.5 seconds of game time and sleeps 50 ms.
        // If the scene never appears, the loop simply ends and the name commands below still run.
        for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 30 && !other.Run("show").Contains("HomePageScene");)
        {
            other.Run("wait 0.5");
            System.Threading.Thread.Sleep(50);
        }
        other.Run("type NameRegistrationPanel.nameInput " + name);
        other.Run("click NameRegistrationPanel.RegisteredName");
        return other;
    }

    static GameSession Local(string name)
    {
        // Reading Rooms creates and starts the shared room server on first use, so it is already
        // listening before this client connects.
        _ = GameSession.Rooms;
        GameSession game = new GameSession().Home();
        game.Run("type NameRegistrationPanel.nameInput " + name);
        game.Run("click NameRegistrationPanel.RegisteredName");
        // Waits up to 30 seconds of real time for the connection and fails the test if it never
        // comes.
        game.Until(() => RangerNetwork.Connected);
        game.Wait(1.1f);
        return game;
    }

    [Fact]
    public void TheGameConnectsAtStartAndReconnectsFromThePrompt()
    {
        GameSession game = Local("甲");
        Assert.True(RangerNetwork.Connected);
        // After the link is dropped directly, pressing a mode card must raise the reconnect prompt
        // instead of queuing. Confirming the prompt must restore the connection.
        NetWorkSend.Instance.DisConnect();
        game.Run("click Mode#0.StartTheGame 0");
        Assert.Contains("您已掉线，点击确定重连！", game.Show());
        game.Run("click PromptPanel.Click");
        game.Until(() => RangerNetwork.Connected);
    }

    /// <summary>IPv6 的服务器地址也连得上；对方一时读得慢、发送缓冲区满了，消息也一条不丢</summary>
    [Fact]
    public void TheLinkReachesAnIPv6ServerAndLosesNothingWhileTheSendBufferIsFull()
    {
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint for the
        // connect.
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.IPv6Loopback, 0);
        listener.Start();
        NetPeer peer = new NetPeer();
        Assert.True(peer.Connect("::1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port));
        using var server = listener.AcceptSocket();
        // The reader sleeps half a second before draining, so 1000 sends of 16,384 bytes
        // (16,384,000 in total) outgrow the socket buffer while nothing is read. Receive returning
        // 0 after the peer closes ends the count.
        var received = System.Threading.Tasks.Task.Run(() =>
        {
            System.Threading.Thread.Sleep(500);
            long total = 0;
            for (int n; (n = server.Receive(new byte[65536])) > 0;) total += n;
            return total;
        });
        for (int i = 0; i < 1000; i++) peer.Send(new byte[16384], 0, 16384);
        // The assertion below requires that data still pending when Close is called reaches the
        // server; otherwise the total falls short of 1000 * 16384.
        peer.Close();
        Assert.Equal(1000L * 16384, received.Result);
        listener.Stop();
    }

    [Fact]
    public void TwoPlayersQueuedForTheSameModeAreMatchedAndEnterTheBattle()
    {
        GameSession game = Local("甲");
        using (RemotePlayer other = Remote("乙"))
        {
            // Local mode card 0 and the remote's combat-panel start with argument 1 are expected
            // to land in the same queue, so the server pairs them.
            game.Run("click Mode#0.StartTheGame 0");
            Assert.NotNull(Host.Find("MatchWaitingPanel"));
            other.Run("click CombatPanel.StartGame 1");
            // The remote's scene is read from its show text, because its state lives in the other
            // process.
            game.Until(() => game.Scene == "GameScene" && other.Run("show").Contains("scene: GameScene"), other);
            Assert.Equal(GameMode.竞技, GlobalManager.gameMode);
            Assert.Contains("computerPanel/title: 乙", game.Show());
        }
    }

    [Fact]
    public void CancellingTheWaitLeavesTheQueue()
    {
        GameSession game = Local("甲");
        game.Run("click Mode#2.StartTheGame 0");
        // The log line shows that card 2 queues for server mode 3. Waiting for it ensures the
        // server registered the join before the cancel is sent.
        game.Until(() => GameSession.ServerLog.ToString().Contains(RangerNetwork.userID + " queued for mode 3"));
        game.Run("click MatchWaitingPanel.Unmatch");
        Assert.Null(Host.Find("MatchWaitingPanel"));
        game.Until(() => GameSession.ServerLog.ToString().Contains(RangerNetwork.userID + " left the queue"));
    }

    [Fact]
    public void ACustomRoomIsCreatedJoinedByNumberRunByItsMasterAndStarted()
    {
        GameSession game = Local("甲");
        using (RemotePlayer other = Remote("乙"))
        {
            game.Run("click SocialPanel.CreateRoom");
            game.Run("click SelectModePanel.ClickButton 2");
            game.Until(() => RangerNetwork.room != null);
            int room = RangerNetwork.room.ID;
            Assert.Contains("roomNumber: 房号：" + room, game.Show());

            other.Run("click SocialPanel.JoinRoom");
            // Room 1 is expected not to exist, so the first join must show the not-found message
            // before the real number is tried.
            other.Run("type SocialPanel.inputField 1");
            other.Run("click SocialPanel.JoinRoom");
            game.Until(() => other.Run("show").Contains("房间不存在！"), other);
            other.Run("wait 1.1");
            other.Run("type SocialPanel.inputField " + room);
            other.Run("click SocialPanel.JoinRoom");
            game.Until(() => game.Show().Contains("rooms1/tirle: 乙"), other);
            Assert.Contains("tirle: 甲", other.Run("show"));

            game.Run("click SelfBuiltRoomPanel.SetCustomBateleMode 大乱斗");
            // Runs both sides for one second so the master's mode choice reaches this client
            // before the static gameMode is checked.
            game.Together(other, 1);
            Assert.Equal(GameMode.大乱斗, GlobalManager.gameMode);

            // Kicking seat 1 must clear 乙 from the master's list and close the remote's room
            // panel. The rejoin below then shows that a kicked player can return, bringing the
            // count back to 2.
            game.Run("click Room#1.KickOut");
            game.Until(() => !game.Show().Contains("rooms1/tirle: 乙") && !other.Run("show").Contains("selfBuiltRoomPanel"), other);

            other.Run("type SocialPanel.inputField " + room);
            other.Run("click SocialPanel.JoinRoom");
            game.Until(() => RangerNetwork.room.PlayerCount == 2, other);

            //后来的玩家：房主给他空着的座位，先进来的成员也看得到他
            using (RemotePlayer third = Remote("丙"))
            {
                third.Run("type SocialPanel.inputField " + room);
                third.Run("click SocialPanel.JoinRoom");
                game.Until(() => other.Run("show").Contains("tirle: 丙"), other, third: third);
                // Seats start at 1 and the newcomer takes the free third seat. Sorting makes the
                // check independent of list order.
                Assert.Equal(new[] { 1, 2, 3 }, RangerNetwork.room.playerList.Select(p => p.Seat).OrderBy(s => s));
                Assert.True(new[] { "甲", "乙", "丙" }.All(third.Run("show").Contains));
                game.Run("click SelfBuiltRoomPanel.StartBattle");
                game.Until(() => game.Scene == "GameScene" && other.Run("show").Contains("scene: GameScene") && third.Run("show").Contains("scene: GameScene"), other, third: third);
            }
        }
    }

    /// <summary>快速匹配进入对战，本机的对手是另一个进程里的玩家</summary>
    static RemotePlayer Battle(GameSession game, string mode = "0", string otherMode = "1")
    {
        // By default, local card 0 pairs with remote start 1, and battle royale passes 2 and 3.
        // The closing one-second Together lets the opening exchange settle before tests inspect
        // the battle.
        RemotePlayer other = Remote("乙");
        game.Run("click Mode#" + mode + ".StartTheGame 0");
        other.Run("click CombatPanel.StartGame " + otherMode);
        game.Until(() => game.Scene == "GameScene" && other.Run("show").Contains("scene: GameScene"), other);
        game.Together(other, 1);
        return other;
    }

    [Fact]
    public void TheOpponentsSetUpElementsExpressionsAndSurrenderReachTheOtherScreen()
    {
        GameSession game = Local("甲");
        using (RemotePlayer other = Battle(game))
        {
            GameControl gc = PresetControl.pc.gc;
            Assert.Contains("computerPanel/title: 乙", game.Show());
            //对方（新玩家）的方阵、第一格已解锁的卷轴栏和地块加成
            Assert.Equal(GameFormation.方阵, GlobalManager.RivalGameFormation);
            // latticeID is 1-based, so subtracting one compares the rival route against the
            // 0-based Consts.Matrixs.
            Assert.Equal(Consts.Matrixs, gc.computerController.route.Select(t => t.GetComponent<BattleGridPreset>().latticeID - 1));
            Assert.Equal(1, gc.gameUIController.computerPanel.playerScrollPresets[0].scrollState);
            Assert.Equal(28, GlobalManager.GroundBonusSet.Count);
            // The remote places one element through the summon button and the elected preset, and
            // exactly one rival element must appear locally.
            other.Run("pointer click callableBtn");
            other.Run("pointer click playerPanel/content/electedPreset(Clone)");
            game.Until(() => gc.computerController.elementPresets.Count == 1, other);

            other.Run("click ExpressionPanel.OpenPanel");
            other.Run("click ExpressionPanel.ClickButton 2");
            game.Until(() => gc.gameUIController.computerPanel.expression.gameObject.activeSelf, other);

            other.Run("click SurrenderPanel.DetermineSurrender");
            game.Until(() => gc.gameEndPanel.isActiveAndEnabled, other);
            // The opponent surrendered, so the end banner must not be the failure sprite.
            Assert.NotEqual(gc.gameEndPanel.FailureBanner, gc.gameEndPanel.banner.sprite);
        }
    }

    [Fact]
    public void BattleRoyaleShowsEveryPlayerAndMarksTheOneWhoIsOut()
    {
        GameSession game = Local("甲");
        using (RemotePlayer other = Battle(game, "2", "3"))
        {
            EatChickenPanel standings = PresetControl.pc.gc.gameUIController.eatChickenPanel;
            // Battle royale starts with two remaining. One surrender drops it to 1 and marks that
            // player's icon as failed.
            Assert.Equal(2, standings.remainingNumber);
            Assert.Contains("gemName: 乙", game.Show());
            other.Run("click SurrenderPanel.DetermineSurrender");
            game.Until(() => standings.remainingNumber == 1, other);
            Assert.True(standings.meleeIconPresets.Single(m => m.gemName.text == "乙").fail.gameObject.activeSelf);
        }
    }
}
