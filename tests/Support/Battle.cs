/*
 * Shortcuts for battle tests. Start opens a match from the home page's mode cards and waits in
 * GameScene; the other helpers read or change the running match and the save through the static
 * GameControl and user data. Grid indices are 0-based on the player's side, while the game's
 * Create call takes 1-based tile IDs. Monster, Boss and Tough spawn a unit, then move the newest
 * one in that camp's collection to a path step.
 */
using System.Collections.Generic;
using System.Linq;
using PGDefense;
using UnityEngine;

/// <summary>
/// 战斗：从主页的模式卡开一局（StartTheGame），等到 GameScene 开战；格子、怪物与存档进度的简便写法
/// </summary>
public static class Battle
{
    public static GameControl Gc { get { return PresetControl.pc.gc; } }

    public static UserData Save { get { return GlobalManager.getUserData(); } }

    /// <summary>在主页按模式卡上的按钮开局（新开游戏要在提示框里确定）</summary>
    public static GameSession Start(GameMode mode = GameMode.普通模式, StartCategory how = StartCategory.开始游戏, GameSession game = null)
    {
        game = game ?? new GameSession().Home();
        // The card index counts only active Mode components, in FindObjectsOfType order. If no
        // active card has the mode, FindIndex returns -1 and the command names Mode#-1.
        int card = Object.FindObjectsOfType<Mode>().Where(m => m.isActiveAndEnabled).ToList().FindIndex(m => m.gameMode == mode);
        game.Run("click Mode#" + card + ".StartTheGame " + (int)how);
        // A new game must be confirmed in the prompt before it starts.
        if (how == StartCategory.新开游戏) game.Run("click PromptPanel.Click");
        game.WaitFor("GameScene");
        game.Wait(0.1f);
        return game;
    }

    /// <summary>玩家一方第 index 个格子（0..27，行优先，地块 ID 为 index+1）</summary>
    public static string Cell(int index) { return "playerController/battleGridPresets" + index; }

    public static BattleGridPreset Grid(int index) { return Gc.playerController.battleGridPresets[index]; }

    /// <summary>格子上元素的 ID，空格为 0</summary>
    public static int At(int index) { return Grid(index).elementPreset != null ? Grid(index).elementPreset.ID : 0; }

    /// <summary>玩家一方出一只怪物（喽啰、精英取第1波，首领取第5波），放到路径第 step 步</summary>
    public static MonsterPreset Monster(UnitCategory category, int step)
    {
        bool boss = category == UnitCategory.首领;
        // Minions and elites use wave 1 with a third argument of 0; bosses use wave 5 with 1.
        Gc.playerController.AddMonster(category, boss ? 5 : 1, boss ? 1 : 0);
        // Relies on AddMonster appending the new unit at the end of the collection.
        MonsterPreset monster = Gc.GetMonsterCollection(CampType.玩家).Last();
        monster.step = step;
        monster.ChangeCoordinatePosition(step);
        return monster;
    }

    /// <summary>今日保存的进度：过了 wave 波，召唤等级 level，地块上的元素</summary>
    public static void Record(GameMode mode, int wave, int level, params ElementPlaceData[] places)
    {
        // Appends the record; earlier records for the same mode stay in the list.
        Save.recordDatas.Add(new RecordData { replicaMode = mode, Wave = wave, Level = level, ElementIDs = places.ToList() });
    }

    /// <summary>第一个卷轴槽装上 number 个该卷轴</summary>
    public static void Equip(int scrollID, int number)
    {
        // Throws if the save has no scroll entry with this ID, because Find then returns null.
        Save.scrollDatas.Find(s => s.ScrollID == scrollID).ScrollNumber = number;
        Save.EquiScrollID[0] = scrollID;
        Save.EquiScrollNumber[0] = number;
    }

    /// <summary>所有精灵升到5级：魔塔带上第二个技能</summary>
    public static void Unlock()
    {
        foreach (SpiritBonus spirit in Save.SpiritBonusSet) spirit.Level = 5;
    }

    /// <summary>在玩家一方第 index 个格子上放一个元素或魔塔</summary>
    public static ElementPreset Put(int index, int elementID)
    {
        // Create takes the 1-based tile ID, hence index + 1.
        Gc.Create(index + 1, elementID, CampType.玩家);
        return Grid(index).elementPreset;
    }

    /// <summary>玩家一方路上的怪物</summary>
    public static List<MonsterPreset> Monsters { get { return Gc.GetMonsterCollection(CampType.玩家); } }

    /// <summary>一方出一只首领（第5波，BossData 的 bossID），放到路径第 step 步</summary>
    public static MonsterPreset Boss(int bossID, int step, CampType camp = CampType.玩家)
    {
        Gc.GetUnitController(camp).AddMonster(UnitCategory.首领, 5, bossID);
        MonsterPreset boss = Gc.GetMonsterCollection(camp).Last();
        boss.step = step;
        boss.ChangeCoordinatePosition(step);
        return boss;
    }

    /// <summary>打不死的怪物（生命 life），放到路径第 step 步</summary>
    public static MonsterPreset Tough(UnitCategory category, int step, long life = 100000)
    {
        MonsterPreset monster = Monster(category, step);
        monster.LifeBase = monster.Life = life;
        return monster;
    }

    /// <summary>卖掉玩家一方的元素、清走路上的怪物，下一组从空场开始</summary>
    public static void Clear(GameSession game)
    {
        // Copies the list with ToList first, so destroying elements does not change the collection
        // being iterated.
        foreach (ElementPreset element in Gc.playerController.elementPresets.ToList()) element.DestroyElement();
        foreach (MonsterPreset monster in Monsters)
        {
            Gc.RemoveMonster(monster);
            UnityEngine.Object.Destroy(monster.gameObject);
        }
        // Unity's Destroy takes effect at the end of a frame, so game time must run before the
        // field is empty.
        game.Wait(0.1f);
    }

    /// <summary>跑游戏时间直到 done 成立（至多 seconds 秒）</summary>
    public static bool Until(GameSession game, System.Func<bool> done, float seconds)
    {
        // Checks before each 0.1-second step and once more after the loop; with seconds at 0, it
        // checks once and runs no game time.
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (done()) return true;
            game.Wait(0.1f);
        }
        return done();
    }
}
