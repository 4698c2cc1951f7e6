using System.Linq;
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
        int card = Object.FindObjectsOfType<Mode>().Where(m => m.isActiveAndEnabled).ToList().FindIndex(m => m.gameMode == mode);
        game.Run("click Mode#" + card + ".StartTheGame " + (int)how);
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
        Gc.playerController.AddMonster(category, boss ? 5 : 1, boss ? 1 : 0);
        MonsterPreset monster = Gc.GetMonsterCollection(CampType.玩家).Last();
        monster.step = step;
        monster.ChangeCoordinatePosition(step);
        return monster;
    }

    /// <summary>今日保存的进度：过了 wave 波，召唤等级 level，地块上的元素</summary>
    public static void Record(GameMode mode, int wave, int level, params ElementPlaceData[] places)
    {
        Save.recordDatas.Add(new RecordData { replicaMode = mode, Wave = wave, Level = level, ElementIDs = places.ToList() });
    }

    /// <summary>第一个卷轴槽装上 number 个该卷轴</summary>
    public static void Equip(int scrollID, int number)
    {
        Save.scrollDatas.Find(s => s.ScrollID == scrollID).ScrollNumber = number;
        Save.EquiScrollID[0] = scrollID;
        Save.EquiScrollNumber[0] = number;
    }
}
