/*
 * Drives single-player battles end to end through GameSession input commands ("pointer click",
 * "begindrag", "enddrag", "click Panel.Method") and reads the results from the shared GameControl,
 * PlayerPanel and saved UserData. Each test starts a battle through Battle, either fresh or by
 * continuing a record written with Battle.Record and saved first. The test then checks cell
 * contents with Battle.At and elapsed effects with game.Wait. Cell indices passed to Battle.Cell
 * and Battle.At are one lower than the ground IDs given to Gc.Create and Place, so ground 9 is
 * cell 8.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// 单人战斗——开局、召唤、合并、选中元素、电脑对手、怪物波次、暂停与加速、结算；
/// 然后是它们依靠的规则：索敌、合并、漏怪扣血、结束
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Both getters go through Battle on every access, so they follow whichever battle was started
    /// most recently rather than holding one instance.
    /// </summary>
    static GameControl Gc { get { return Battle.Gc; } }
    static UserData Save { get { return Battle.Save; } }

    /// <summary>
    /// With no group IDs, SameGroupIDS is set to null rather than an empty array.
    /// </summary>
    static ElementPlaceData Place(int groundID, int elementID, params int[] group)
    {
        return new ElementPlaceData { GroundID = groundID, ElementID = elementID, SameGroupIDS = group.Length > 0 ? group : null };
    }

    [Fact]
    public void AModeCardContinuesTheSavedRunWithTheDeployedSpiritsAndScrollsAndANewGameClearsIt()
    {
        GameSession game = new GameSession().Home();
        Battle.Equip(9, 2);
        Save.MagicTowerChoiceIds[0] = 1;
        // The record holds wave 7 and call level 2; the resumed run is expected at wave 8, with
        // 122 rather than the recorded 112 on cell 8.
        Battle.Record(GameMode.普通模式, 7, 2, Place(9, 112, 111, 112, 113));
        GlobalManager.saveUserData(Save);
        Battle.Start(GameMode.普通模式, StartCategory.继续游戏, game);

        Assert.Equal(8, GameControl.wave);
        Assert.Equal(2, GameControl.callLevel);
        Assert.Equal(122, Battle.At(8));
        Assert.Equal(15, Gc.playerController.battleGridPresets.Count(g => g.isOpen));
        // The expected route drops by 7 from 21 to 0, steps by 1 to 6, then rises by 7 to 27.
        Assert.Equal(new[] { 21, 14, 7, 0, 1, 2, 3, 4, 5, 6, 13, 20, 27 }, Gc.playerController.route.Select(t => t.GetComponent<BattleGridPreset>().latticeID - 1));
        string screen = game.Show();
        Assert.Contains("singleWave: 第8波", screen);
        Assert.Contains("playerScrollPresets0/textName: 自由安置", screen);

        // The second session reuses the saved profile and waits on the home scene before starting,
        // so the new game runs against what the first session persisted.
        GameSession again = new GameSession(game.Profile);
        again.WaitFor("HomePageScene");
        again.Wait(1.1f);
        Battle.Start(GameMode.普通模式, StartCategory.新开游戏, again);
        Assert.Equal(1, GameControl.wave);
        Assert.Empty(Gc.playerController.elementPresets);
        Assert.Null(Save.GetRecordData(GameMode.普通模式));
    }

    [Fact]
    public void SummoningSpendsChargeAndPlacesAPickAtRandomOrOnTheChosenCell()
    {
        GameSession game = Battle.Start();
        PlayerPanel panel = Gc.gameUIController.playerPanel;
        // One click on the summon button offers three picks. Clicking the first clone places it on
        // an open cell the test does not choose, then starts a cooldown of about ten seconds.
        game.Run("pointer click callableBtn");
        Assert.Equal(3, panel.electedPresets.Count);
        int picked = panel.electedPresets[0].elementPreset.ID;
        game.Run("pointer click playerPanel/content/electedPreset(Clone)");
        var placed = Assert.Single(Gc.playerController.elementPresets);
        Assert.Equal(picked, placed.ID);
        Assert.True(placed.battleGridPreset.isOpen);
        Assert.InRange(panel.collingTime, 10f, 10.1f);

        game.Run("pointer click callableBtn");
        picked = panel.electedPresets[0].elementPreset.ID;
        // Takes the first open cell among the 28 that holds no element, so the drag has a valid
        // empty target.
        int free = Enumerable.Range(0, 28).First(i => Battle.Grid(i).isOpen && Battle.At(i) == 0);
        game.Run("pointer begindrag playerPanel/content/electedPreset(Clone)");
        game.Run("pointer enddrag " + Battle.Cell(free));
        Assert.Equal(picked, Battle.At(free));
        // Two summons so far: one by click, one by drag.
        Assert.Equal(2, panel.CallTimes);

        //每召唤十次召唤等级升一级；充能用完就不能再召唤
        panel.CallTimes = 9;
        // CallTimes is preset to 9, so this tenth summon is the one expected to raise callLevel
        // from 0 to 1.
        game.Run("pointer click callableBtn");
        game.Run("pointer click playerPanel/content/electedPreset(Clone)");
        Assert.Equal(1, GameControl.callLevel);
        // With the charge spent, the button offers nothing.
        game.Run("pointer click callableBtn");
        Assert.Empty(panel.electedPresets);
    }

    [Fact]
    public void DraggingAnElementOntoTheSameOneMergesItAndOntoAnEmptyCellMovesItOnlyWithFreeSettle()
    {
        GameSession game = new GameSession().Home();
        Battle.Equip(9, 1);
        Battle.Start(game: game);
        // Two level-one 11 elements on cells 8 and 9. Dragging one onto the other leaves 12 on the
        // target and empties the source.
        Gc.Create(9, 11, CampType.玩家);
        Gc.Create(10, 11, CampType.玩家);
        game.Run("pointer begindrag " + Battle.Cell(8));
        game.Run("pointer enddrag " + Battle.Cell(9));
        Assert.Equal(new[] { 0, 12 }, new[] { Battle.At(8), Battle.At(9) });

        // Without free settle, dropping on the empty cell 10 leaves the element where it was.
        game.Run("pointer begindrag " + Battle.Cell(9));
        game.Run("pointer enddrag " + Battle.Cell(10));
        Assert.Equal(new[] { 12, 0 }, new[] { Battle.At(9), Battle.At(10) });

        // Clicking scroll slot 0 enables the move; the saved scroll count is then expected to be
        // 0.
        game.Run("pointer click playerPanel/playerScrollPresets0");
        game.Run("pointer begindrag " + Battle.Cell(9));
        game.Run("pointer enddrag " + Battle.Cell(10));
        Assert.Equal(new[] { 0, 12 }, new[] { Battle.At(9), Battle.At(10) });
        Assert.Equal(0, Save.EquiScrollNumber[0]);
    }

    [Fact]
    public void AFinishedFormulaSynthesisesTheDeployedTowerByButtonOrByDoubleTap()
    {
        GameSession game = Battle.Start();
        PlayerPanel panel = Gc.gameUIController.playerPanel;
        // Builds two identical rows of 11, 21 and 31, on cells 8 to 10 and 16 to 18.
        foreach (int ground in new[] { 9, 17 })
        {
            Gc.Create(ground, 11, CampType.玩家);
            Gc.Create(ground + 1, 21, CampType.玩家);
            Gc.Create(ground + 2, 31, CampType.玩家);
        }
        // Half-second waits keep separate clicks from being taken as one double tap.
        game.Wait(0.5f);
        game.Run("pointer click " + Battle.Cell(8));
        // Button 1 being active is how the test knows synthesis is offered for the selected
        // element.
        Assert.True(panel.buttons[1].gameObject.activeSelf);
        game.Run("click PlayerPanel.ElementSynthesis");
        Assert.Equal(new[] { 111, 0, 0 }, new[] { Battle.At(8), Battle.At(9), Battle.At(10) });

        game.Wait(0.5f);
        // Two clicks with no wait between them form the double tap that synthesises the second
        // row.
        game.Run("pointer click " + Battle.Cell(16));
        game.Run("pointer click " + Battle.Cell(16));
        Assert.Equal(new[] { 111, 0, 0 }, new[] { Battle.At(16), Battle.At(17), Battle.At(18) });
    }

    [Fact]
    public void ASelectedElementDowngradesWithACoolDownIsRemovedAndShowsItsInformation()
    {
        GameSession game = Battle.Start();
        Gc.Create(9, 13, CampType.玩家);
        Gc.Create(10, 22, CampType.玩家);
        game.Run("pointer click " + Battle.Cell(8));
        game.Run("click PlayerPanel.ElementDowngrade");
        // 13 downgrades to 12 at once.
        Assert.Equal(12, Battle.At(8));
        game.Wait(0.5f);
        game.Run("pointer click " + Battle.Cell(9));
        game.Run("click PlayerPanel.ElementDowngrade");
        // A second downgrade right after stays on 22 because of the cooldown; after 20 seconds the
        // same action gives 21.
        Assert.Equal(22, Battle.At(9));
        game.Wait(20);
        game.Run("pointer click " + Battle.Cell(9));
        game.Run("click PlayerPanel.ElementDowngrade");
        Assert.Equal(21, Battle.At(9));

        game.Wait(0.5f);
        game.Run("pointer click " + Battle.Cell(8));
        game.Run("click PlayerPanel.ElementRemove");
        Assert.Equal(0, Battle.At(8));
        Assert.DoesNotContain(Gc.playerController.elementPresets, e => e.ID == 12);

        game.Wait(0.5f);
        game.Run("pointer click " + Battle.Cell(9));
        game.Run("click PlayerPanel.ElementInformation");
        // The information panel for the 21 now on cell 9 shows attack 10.
        Assert.Contains("elementInformationPanel/attackDamge: 攻击力：10", game.Show());
        game.Wait(0.5f);
        game.Run("pointer click " + Battle.Cell(9));
        // Clicking the selected cell again closes the panel.
        Assert.Null(Host.Find("ElementInformationPanel"));
        // A press held for 1.1 seconds opens the information panel without a click.
        game.Run("pointer down " + Battle.Cell(9));
        game.Wait(1.1f);
        game.Run("pointer up " + Battle.Cell(9));
        Assert.Contains("elementInformationPanel/elementName: 火元素1级", game.Show());
    }

    [Fact]
    public void TheComputerPlacesUpgradesAndSynthesisesItsOwnElements()
    {
        GameSession game = Battle.Start();
        ComputerController computer = Gc.computerController;
        //技能公共冷却还没完，也照样召唤
        computer.UsingSkills(0, 60);
        // Clearing the computer's elements first means everything checked afterwards came from its
        // own summoning.
        computer.RemoveElements();
        game.Wait(6);
        Assert.NotEmpty(computer.elementPresets);
        Assert.All(computer.elementPresets, e => Assert.True(e.CampType == CampType.电脑 && e.battleGridPreset.isOpen && computer.battleGridPresets.Contains(e.battleGridPreset)));

        computer.RemoveElements();
        // Two 11s are expected to merge into 12, and 41, 51 and 61 to synthesise into 141, leaving
        // just those two IDs.
        foreach (int id in new[] { 11, 11, 41, 51, 61 })
        {
            computer.RandomElementPosition(computer.CreateElement(id));
        }
        Assert.Equal(new[] { 12, 141 }, computer.elementPresets.Select(e => e.ID).OrderBy(id => id));
    }

    [Fact]
    public void MonstersWalkTheRouteTowersShootThemAndTheBossGathersTheOthers()
    {
        GameSession game = new GameSession().Home();
        // Continues at wave 3 with a 17 on cell 8, so the tower has targets as soon as monsters
        // walk.
        Battle.Record(GameMode.普通模式, 3, 0, Place(9, 17));
        Battle.Start(GameMode.普通模式, StartCategory.继续游戏, game);
        game.Wait(8);
        Assert.Contains(Gc.GetMonsterCollection(CampType.玩家), m => m.step > 1);
        Assert.NotEmpty(Gc.GetMonsterCollection(CampType.电脑));
        Assert.True(Battle.Grid(8).elementPreset.TotalDamage > 0);
        Assert.True(Gc.playerController.killClearNumber > 0);

        // Steps in 0.1-second slices, at most 100 times, until a boss appears in the player's
        // collection.
        for (int i = 0; i < 100 && !Gc.GetMonsterCollection(CampType.玩家).Exists(m => m.UnitCategory == UnitCategory.首领); i++) game.Wait(0.1f);
        Assert.Equal(5, GameControl.wave);
        MonsterPreset boss = Gc.GetMonsterCollection(CampType.玩家).Last();
        Assert.True(boss.Life > 2000);
        // One second later only the boss is expected to remain, still active.
        game.Wait(1);
        Assert.Equal(new[] { boss }, Gc.GetMonsterCollection(CampType.玩家));
        Assert.True(boss.gameObject.activeSelf);
    }

    [Fact]
    public void ThePauseButtonStopsTheBattleAndTheSpeedButtonCyclesItsSpeeds()
    {
        GameSession game = Battle.Start();
        // 3.5 seconds lets the first monster appear before pausing.
        game.Wait(3.5f);
        MonsterPreset monster = Gc.GetMonsterCollection(CampType.玩家)[0];
        game.Run("click SingleModePanel.ClickButton");
        Vector3 stopped = monster.transform.position;
        game.Wait(1);
        Assert.Equal(stopped, monster.transform.position);
        game.Run("click SingleModePanel.ClickButton");
        game.Wait(1);
        Assert.NotEqual(stopped, monster.transform.position);

        // From speed 1 each click advances the cycle 2, 4, 8, 0.5 and back to 1, so the label ends
        // at X1.
        foreach (float speed in new[] { 2f, 4f, 8f, 0.5f, 1f })
        {
            game.Run("click SingleModePanel.ClickTimeButton");
            Assert.Equal(speed, Time.timeScale);
        }
        Assert.Contains("textTime: X1", game.Show());
    }

    [Fact]
    public void AtNoHeartsTheEndPanelShowsTheRunAndStoresItsRecordsAndRewardsWhichAnAdDoubles()
    {
        GameSession game = new GameSession().Home();
        // Starts at wave 10 with a single 111 on cell 8, which is expected to fall by wave 13.
        Battle.Record(GameMode.普通模式, 10, 0, Place(9, 111, 111, 112, 113));
        int gold = Save.PlayerGold;
        Battle.Start(GameMode.普通模式, StartCategory.继续游戏, game);
        // BattleResult stays true while the run is going, so the loop stops once it ends or after
        // 40 seconds.
        for (int i = 0; i < 40 && GlobalManager.BattleResult; i++) game.Wait(1);

        Assert.Equal(0, Gc.playerController.gameBasicHp);
        string screen = game.Show();
        Assert.Contains("waveDefense: 防守波数：" + GameControl.wave + "波", screen);
        Assert.Contains("timeDefense: 防守时间：0分", screen);
        Assert.Contains("secondDamagePreset(Clone)/text: ", screen);
        Assert.Contains("singleAwardTexts0: +1000", screen);
        Assert.Equal(gold + 1000, Save.PlayerGold);
        Assert.Equal(GameControl.wave, Save.GetCombatRecordData(GameMode.普通模式).DailyHighestWave);
        Assert.Equal(13, GameControl.wave);

        // The ad doubles both the shown reward and the gold actually added, from +1000 to +2000.
        game.Run("click GameEndPanel.ClickAds");
        Assert.Contains("singleAwardTexts0: +2000", game.Show());
        Assert.Equal(gold + 2000, Save.PlayerGold);
        game.Run("click GameEndPanel.BackMenu");
        game.WaitFor("HomePageScene");

        // A fresh session on the same profile confirms that the doubled gold and the battle count
        // were saved.
        GameSession again = new GameSession(game.Profile);
        again.WaitFor("HomePageScene");
        Assert.Equal(gold + 2000, Save.PlayerGold);
        Assert.Equal(1, Save.GetCombatRecordData(GameMode.普通模式).AllBattlesNumber);
    }

    [Fact]
    public void TowersAimAtTheFrontTheUnslowedTheStrongestOrAnyMonster()
    {
        Battle.Start();
        // The monster made with 9 is expected to be the front one, ahead of the one made with 2.
        MonsterPreset rear = Battle.Monster(UnitCategory.喽啰, 2);
        MonsterPreset front = Battle.Monster(UnitCategory.喽啰, 9);
        MonsterPreset elite = Battle.Monster(UnitCategory.精英, 5);
        Assert.Same(front, Gc.GetTheMonster(AttackStrategy.前排, CampType.玩家));
        Assert.Same(front, Gc.GetTheMonster(AttackStrategy.策略, CampType.玩家));
        Assert.Same(elite, Gc.GetTheMonster(AttackStrategy.强敌, CampType.玩家));
        Assert.Contains(Gc.GetTheMonster(AttackStrategy.随机, CampType.玩家), new[] { rear, front, elite });

        // Slowing the front monster makes the strategy choice switch to the elite, which is not
        // slowed.
        front.addBuff(new DecelerateBuff { buffCategory = BuffCategory.减速, value = 0.3f, EndTime = Time.time + 5 });
        Assert.Same(elite, Gc.GetTheMonster(AttackStrategy.策略, CampType.玩家));
        // The computer side has no monsters, so there is no target.
        Assert.Null(Gc.GetTheMonster(AttackStrategy.前排, CampType.电脑));
    }

    [Fact]
    public void OnlyTheSameElementBelowLevelSevenOrTheSameTowerBelowThreeStarsMerges()
    {
        GameSession game = Battle.Start();
        // Pairs in order: two 17s stay apart at level seven, 11 and 21 differ, two 111s merge into
        // 112, and two 113s stay apart at three stars.
        int[] ids = { 17, 17, 11, 21, 111, 111, 113, 113 };
        int[] cells = { 8, 9, 10, 11, 15, 16, 17, 18 };
        for (int i = 0; i < ids.Length; i++) Gc.Create(cells[i] + 1, ids[i], CampType.玩家);
        for (int i = 0; i < ids.Length; i += 2)
        {
            game.Run("pointer begindrag " + Battle.Cell(cells[i]));
            game.Run("pointer enddrag " + Battle.Cell(cells[i + 1]));
        }
        Assert.Equal(new[] { 17, 17, 11, 21, 0, 112, 113, 113 }, cells.Select(Battle.At));
    }

    [Fact]
    public void ALeakCostsAHeartAndABossTwo()
    {
        GameSession game = Battle.Start();
        //×8：一帧里有几次 FixedUpdate，到终点的怪物也只扣一次
        for (int i = 0; i < 3; i++) game.Run("click SingleModePanel.ClickTimeButton");
        // A monster made at 12 reaches the end quickly. The minion costs one heart (3 to 2) and
        // the boss two more (to 0).
        Battle.Monster(UnitCategory.喽啰, 12);
        game.Wait(0.4f);
        Assert.Equal(2, Gc.playerController.gameBasicHp);
        Battle.Monster(UnitCategory.首领, 12);
        game.Wait(0.7f);
        Assert.Equal(0, Gc.playerController.gameBasicHp);
    }

    [Fact]
    public void ASoloRunEndsOnceWhenThePlayersHeartsAreGoneAndNotOnTheComputers()
    {
        GameSession game = Battle.Start();
        // In a solo run the computer's hearts stay at 3 and the battle keeps going.
        Gc.BloodLoss(CampType.电脑, 3);
        Assert.True(GlobalManager.BattleResult);
        Assert.Equal(3, Gc.computerController.gameBasicHp);
        Gc.BloodLoss(CampType.玩家, 3);
        Assert.False(GlobalManager.BattleResult);
        Assert.NotNull(Host.Find("GameEndPanel"));
        // Further loss after the end must not restart the waves or count a second battle.
        Gc.BloodLoss(CampType.玩家, 1);
        game.Wait(15);
        Assert.Equal(1, GameControl.wave);
        Assert.Empty(Gc.GetMonsterCollection(CampType.玩家));
        Assert.Equal(1, Save.GetCombatRecordData(GameMode.普通模式).AllBattlesNumber);
    }
}
