/*
 * The battle scene's controller: the wave and call level, the spawn state, the two camps' unit
 * controllers, the monster and element lists and the heart sprites. The other battle scripts reach
 * it through PresetControl.pc.gc or their gameControl fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public static int wave;
    public static int callLevel;

    public CreateMonsterState cms;
    public ComputerController computerController;
    public PlayerController playerController;
    public GameUIController gameUIController;
    public ElementPreset elementPreset;
    public MonsterPreset monster;
    public MonsterData monsterData;
    public Sprite emptyHeart;
    public Sprite emptyHeartHG;
    public Sprite fullHeart;
    public Sprite fullHeartHG;

    public void AddMonster(MonsterPreset monsterPreset)
    {
    }

    public void BloodLoss(CampType campType, int value)
    {
    }

    public bool CallorNot(CampType campType)
    {
        return default;
    }

    public void ChangeStrangeState()
    {
    }

    public void Create(int latticeID, int elementID, CampType campType)
    {
    }

    public ElementPreset CreateElement(int battleGridID, int elementID, CampType campType)
    {
        return default;
    }

    public void ElementChangePosition(int fromLatticeID, int toLatticeID, CampType campType, ElementPreset element)
    {
    }

    public void GameFailure(bool value = false)
    {
    }

    public void GatheringMonsters(CampType campType, Vector3 position, int count = 0, bool flag = false)
    {
    }

    public List<ElementPreset> GetAround(BattleGridPreset grid, CampType campType, bool flag = false)
    {
        return new List<ElementPreset>();
    }

    public List<BattleGridPreset> GetAroundRoad(BattleGridPreset grid, CampType campType)
    {
        return new List<BattleGridPreset>();
    }

    public List<int> GetAroundRoadIDs(BattleGridPreset grid, CampType campType)
    {
        return new List<int>();
    }

    public List<int> GetCreateCollectionIDS(int callLevel, int count)
    {
        return new List<int>();
    }

    public List<MonsterPreset> GetMonsterCollection(CampType campType, bool flag = false)
    {
        return new List<MonsterPreset>();
    }

    public MonsterPreset GetTheMonster(AttackStrategy attackStrategy, CampType campType)
    {
        return default;
    }

    public BasicsUnitController GetUnitController(CampType campType)
    {
        return default;
    }

    public bool IsItnode(int step, int set, List<Transform> route)
    {
        return default;
    }

    public void LeaveRoom(bool flag, string userID)
    {
    }

    public bool NoticeOrNot()
    {
        return default;
    }

    public bool PlaySound()
    {
        return default;
    }

    public List<int> RandomElement(int callLevel, int count)
    {
        return new List<int>();
    }

    public int RandomElementID()
    {
        return default;
    }

    public int RandomGroundID(CampType campType)
    {
        return default;
    }

    public List<int> RandomSort(List<int> list)
    {
        return new List<int>();
    }

    public ElementPreset RemoveGem(int battleGridID, int elementID, CampType campType, ElementPreset ep = null)
    {
        return default;
    }

    public void RemoveMonster(MonsterPreset monster)
    {
    }
}
