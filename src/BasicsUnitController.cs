/*
 * Holds one side's battlefield state: its grid cells, the elements placed on them, its hearts, its
 * kill counters and the scroll effects acting on it. Elements enter through AddElement. It applies
 * any active scroll debuffs and then re-runs JudgingElementState to mark recipe matches. Monsters
 * spawn through AddMonster, which goes over the network for the player camp and through
 * AddMonsterBase offline. A boss absorbs the life of the active monsters and replaces them after a
 * half-second Invoke. Scroll effects share flag and absolute end-time fields that subclasses set
 * and expire.
 */
using RangerNet;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BasicsUnitController : MonoBehaviour
{
    public GameControl gameControl;
    public GameUIController gameUIController;
    public Image monsterPath;
    /// <summary>
    /// Acts as this side when it is the source of scroll debuffs, and RefreshCamp keeps its camp in
    /// step with the controller.
    /// </summary>
    public Unit scrollUnit;
    public CampType ControllerCampType;
    /// <summary>
    /// Written only through LeaderExists, which AddMonsterBase calls with true when a boss is
    /// spawned.
    /// </summary>
    public bool currentBossExistence;
    public Image boosImage;
    public MonsterPreset currentBoss;
    public bool isAbilityCD = false;
    public int killBossNumber;
    public int killEliteNumber;
    public int killClearNumber;
    public int scrollReels = 0;
    /// <summary>
    /// Seconds of summon charge. InitData starts it at 15, and the computer subclass spends 5 for
    /// each element it places.
    /// </summary>
    public float callInterval = 0;
    public bool collaborationFailed = false;//协作失败

    /// <summary>
    /// When bloodLoss is false, BloodLoss ignores every hit, so no hearts are lost and GameFailure
    /// is not reached through it.
    /// </summary>
    [Header("掉血")]
    public bool bloodLoss = true;
    /// <summary>
    /// Base hearts. This side loses when they reach zero or below in BloodDisplay.
    /// </summary>
    public int gameBasicHp;
    /// <summary>
    /// Guard hearts absorb hits before gameBasicHp does.
    /// </summary>
    public int heartGuarderHp;


    /// <summary>
    /// 魔塔元素加成
    /// </summary>
    public float[] scrollElementAdditions = new float[6];
    /// <summary>
    /// 自己场上所存在元素集合
    /// </summary>
    public List<ElementPreset> elementPresets = new List<ElementPreset>();
    /// <summary>
    /// 自己场上格子集合
    /// </summary>
    public List<BattleGridPreset> battleGridPresets = new List<BattleGridPreset>();
    /// <summary>
    /// 行军路径
    /// </summary>
    public List<Transform> route;
    /// <summary>
    /// 技能冷却时间
    /// </summary>
    public float[] AbilityCoolingTimes = new float[] { };
    /// <summary>
    /// Total cooldown granted per skill. UsingSkills grows it alongside AbilityCoolingTimes, and it
    /// is zeroed when that slot runs out. Both arrays start empty, so they need a length covering
    /// every skill id before UsingSkills is called.
    /// </summary>
    public float[] AbilityCoolingTimeBases = new float[] { };
    /// <summary>
    /// 血量图
    /// </summary>
    public List<Image> hpImages = new List<Image>();
    //技能创建怪物计数器
    private int abilityCreateFreakCount = 0;
    private int abilityCreateEliteCount = 0;
    /// <summary>
    /// Monster id later passed to AddMonster, stored as the bossID argument minus one.
    /// </summary>
    private int abilityCreateMonstersID = 0;
    /// <summary>
    /// Turns the 0.5 s spawn ticks in the parameterless AbilityCreateMonsters on and off.
    /// </summary>
    private bool abilityCreateMonsters = false;
    /// <summary>
    /// Seconds gathered toward the next spawn tick. It resets to 0 each time it reaches 0.5.
    /// </summary>
    private float abilityCreateMonstersInterVal = 0;

    /// <summary>
    /// Filled by GetCurentMonsterHp with the active monsters whose life a boss absorbs. CreateBoss
    /// destroys them and empties the list.
    /// </summary>
    public List<MonsterPreset> monsterBoss = new List<MonsterPreset>();

    /// <summary>
    /// 初始化数据(虚方法)
    /// </summary>
    public virtual void InitData()
    {
        //初始化胜利条件
        gameBasicHp = 3;
        // Starts at full charge, so the computer subclass can place several elements right away;
        // it needs more than 5 and spends 5 per element.
        callInterval = 15;
        // Clears any elements left on this side's cells before play.
        RemoveElements();

        // With a value of 0 the loop in BloodDisplay never runs, so no heart changes here.
        BloodLoss(0);
    }

    #region 更新方法

    public void LeaderExists(bool exists)//判定场上首领是否存在
    {
        currentBossExistence = exists;
    }
    public void RefreshGroundID()
    {
        // IDs are 1-based and follow list order, so FindGround(1) returns the first cell. Calling
        // this again after the list changes renumbers the cells.
        for (int i = 0; i < battleGridPresets.Count; i++)
        {
            battleGridPresets[i].latticeID = i + 1;
        }
    }
    /// <summary>
    /// 寻找建造基地可放置据点
    /// </summary>
    public BattleGridPreset FindGround(int id)
    {
        foreach (BattleGridPreset battle in battleGridPresets)
        {
            if (battle.latticeID == id)
            {
                return battle;
            }
        }
        // Reached when no cell has the id, for example 0 or an id above the cell count.
        return null;
    }
    /// <summary>
    /// 技能使用时开启冷却时间
    /// </summary>
    /// <param name="id">下标</param>
    public void UsingSkills(int id, float time)
    {
        // The time adds to what is left rather than replacing it, so a skill used twice stacks its
        // cooldown. The id must be a valid index into both arrays.
        AbilityCoolingTimes[id] += time;
        AbilityCoolingTimeBases[id] = AbilityCoolingTimeBases[id] + time;
        // Tells the computer subclass's Update to tick cooldowns down until every slot is zero.
        isAbilityCD = true;
    }

    #endregion

    public void RefreshCamp(CampType campType)
    {
        // The camp goes to the scroll unit, the controller and every cell, so elements and debuffs
        // created later inherit the same side.
        scrollUnit.CampType = campType;
        ControllerCampType = campType;
        foreach (BattleGridPreset battle in battleGridPresets)
        {
            battle.campType = campType;
        }
    }

    #region 血量相关

    /// <summary>
    /// （虚方法）掉血
    /// </summary>
    public virtual void BloodLoss(int value = 1)
    {
        if (bloodLoss)
        {
            BloodDisplay(value);
        }
    }
    /// <summary>
    /// 血量展示
    /// </summary>
    public void BloodDisplay(int value)
    {
        // Damage is applied one point at a time: a guard heart is spent first if any remain,
        // otherwise a base heart. Example: one guard heart, three base hearts and value 2 leave no
        // guard hearts and two base hearts.
        for (int i = 0; i < value; i++)
        {
            if (heartGuarderHp > 0)
            {
                heartGuarderHp--;
                // Every image is reset to empty and then the first heartGuarderHp images are
                // refilled, so the display matches the count. heartGuarderHps must hold at least
                // as many images as there are guard hearts.
                foreach (Image img in heartGuarderHps)
                {
                    img.sprite = gameControl.emptyHeartHG;
                }
                for (int j = 0; j < heartGuarderHp; j++)
                {
                    heartGuarderHps[j].sprite = gameControl.fullHeartHG;
                }
            }
            else
            {
                gameBasicHp--;
                // Same redraw as above for base hearts, so hpImages needs at least gameBasicHp
                // entries.
                foreach (Image img in hpImages)
                {
                    img.sprite = gameControl.emptyHeart;
                }
                for (int j = 0; j < gameBasicHp; j++)
                {
                    hpImages[j].sprite = gameControl.fullHeart;
                }
                // Checked after each point. GameFailure gets false when the player side runs out
                // and true when the computer side does; other camps call nothing.
                if (gameBasicHp <= 0)
                {
                    switch (ControllerCampType)
                    {
                        case CampType.玩家:
                            gameControl.GameFailure(false);
                            break;
                        case CampType.电脑:
                            gameControl.GameFailure(true);
                            break;
                    }
                }
            }

        }
    }

    #endregion

    #region 元素合成相关

    /// <summary>
    /// 清除上方所有元素
    /// </summary>
    public void RemoveElements()
    {
        foreach (BattleGridPreset battle in battleGridPresets)
        {
            // Each cell drops its element reference, then the element objects are destroyed and
            // the list emptied.
            battle.RemElement();
        }
        foreach (ElementPreset element in elementPresets)
        {
            Destroy(element.gameObject);
        }
        elementPresets.Clear();
    }
    /// <summary>
    /// 添加元素
    /// </summary>
    public void AddElement(ElementPreset element)
    {
        // An element already in the list is not re-initialised or debuffed again, but recipes are
        // still re-evaluated below.
        if (!elementPresets.Contains(element))
        {
            element.CampType = ControllerCampType;
            elementPresets.Add(element);
            // Gives the new element any scroll debuff currently active on this side.
            AddDeBuff(element);
            if (ControllerCampType == CampType.玩家)
            {
                // Only the player side shows the element's special effects.
                element.DisplaySpecialEffects();
            }
        }
        JudgingElementState();
    }
    /// <summary>
    /// 移除元素
    /// </summary>
    public void RemElement(ElementPreset element)
    {
        // Only removes the list entry. The caller destroys the object and clears its cell.
        if (elementPresets.Contains(element))
        {
            elementPresets.Remove(element);
        }
    }
    /// <summary>
    /// 元素状态消除
    /// </summary>
    /// <param name="type">1为未选中，2为未合成</param>
    public void ElementEraseStatus(int type)
    {
        // Null entries are skipped, and type values other than 1 and 2 change nothing.
        foreach (ElementPreset element in elementPresets)
        {
            if (element != null)
            {
                switch (type)
                {
                    case 1:
                        element.StatusDisplay(ElementStatus.未选择, 0);break;
                    case 2:
                        element.StatusDisplay(ElementStatus.未合成, 0);break;
                }
            }
        }
    }
    /// <summary>
    /// 元素合成判定
    /// </summary> 
    public void JudgingElementState()
    {
        // Clears earlier recipe marks first, so elements that no longer complete a recipe lose
        // their mark.
        ElementEraseStatus(2);
        List<FormulaData> allFormula = GameData.getAllData<FormulaData>();
        // Holds the distinct element IDs found for the current formula. An ID counts once even if
        // several copies are on the field.
        List<int> Mentioned = new List<int>();
        List<ElementPreset> ElementSynthesises = new List<ElementPreset>();
        foreach (var formula in allFormula)
        {
            // 检查每个公式的所有元素是否都在“elementPresets”中
            foreach (var id in formula.CompositionFormulaID)
            {
                foreach (var element in elementPresets)
                {
                    // Elements already synthesised or tied to a synthesis id do not count toward a
                    // new recipe.
                    if (id == element.ID && !Mentioned.Contains(element.ID) && !element.isSynthesis && element.synthesisID == 0)
                    {
                        Mentioned.Add(element.ID);
                        ElementSynthesises.Add(element);
                    }
                    
                }
            }
            // 检查长度是否相同
            if (Mentioned.Count == formula.CompositionFormulaID.Length)
            {
                // A recipe is complete when every one of its IDs was found. Example: formula 3, 5,
                // 7 with elements 3, 5, 7 and a second 5 on the field finds three IDs. All four
                // elements, including the second 5, are then marked with the formula's ID.
                foreach (var elementPreset in elementPresets)
                {
                    // 如果元素id在公式元素id中出现（且未被其他公式占用），则显示该元素可合成
                    if (Mentioned.Contains(elementPreset.ID) && !elementPreset.isSynthesis)
                    {
                        elementPreset.StatusDisplay(ElementStatus.合成,formula.ID);
                    }
                }
            }

            // 清除公式的包含元素
            Mentioned.Clear();
            ElementSynthesises.Clear();
        }
        // After marking, the player panel reloads its recipe data and summon state.
        gameUIController.playerPanel.RefreshRecipeData();
        gameUIController.playerPanel.CallableType();
    }

    /// <summary>
    /// 怪物死亡统计
    /// </summary>
    public void MonsterDeathNumber(UnitCategory unitCategory, int number = 1)
    {
        switch (unitCategory)
        {
            // UnitCategory values other than these three are not counted.
            case UnitCategory.喽啰: killClearNumber += number; break;
            case UnitCategory.精英: killEliteNumber += number; break;
            case UnitCategory.首领: killBossNumber += number;  break;

        }
    }

    #endregion

    #region 怪物创建相关

    public void AddMonster(UnitCategory unitCategory, int id, int BossID = 0,bool isCall = false)
    {
        // The player side spawns through the network call, passing the boss life bonus. Other
        // sides spawn locally only when offline, so nothing happens for them here while connected.
        if (ControllerCampType ==CampType.玩家)
        {
            int bossBlood = 0;
            if (unitCategory == UnitCategory.首领)
            {
                // Also fills monsterBoss with the active monsters whose life is summed, for
                // CreateBoss to destroy.
                bossBlood = GetCurentMonsterHp();
            }

            RangerNetwork.InstantiateMonster(unitCategory, id, CampType.玩家, BossID, bossBlood, isCall);

            
        }
        else if (GlobalManager.networkingStatus == NetworkingStatus.未联网)
        {
            AddMonsterBase(unitCategory, id, BossID, unitCategory == UnitCategory.首领 ? GetCurentMonsterHp() : 0, isCall);
        }
    }

    public MonsterPreset AddMonsterBase(UnitCategory unitCategory, int id, int BossID = 0, int BossAddHp = 0, bool isCall = false)
    {
        // route must have at least one point, since every spawn position is taken from route[0].
        MonsterPreset monsterPreset = Instantiate(gameControl.monster);
        monsterPreset.transform.SetParent(gameUIController.montersLayer.transform, false);

        //添加怪物的初始位置
        Vector3 pos = Vector3.zero;

        if (GlobalManager.gameMode == GameMode.协作)
        {
            pos = route[0].transform.position;
        }
        else
        {
            // Outside co-op both sides start from the first route point. Player monsters are
            // offset 70 units below it and computer monsters 70 above it.
            switch (ControllerCampType)
            {
                case CampType.玩家:
                    pos = route[0].transform.position + new Vector3(0, -70, 0);
                    break;
                case CampType.电脑:
                    pos = route[0].transform.position + new Vector3(0, 70, 0);
                    break;
            }
        }

        monsterPreset.transform.position = pos;
        monsterPreset.route = route;
        //添加阵营类型
        monsterPreset.CampType = ControllerCampType;

        monsterPreset.MonsterSetData(id, unitCategory, BossID);

        if (unitCategory == UnitCategory.首领)
        {
            // A boss gets the summed life of the active monsters on top of its own base. Example:
            // base 500 plus active monsters with 120 and 80 life starts with 700.
            monsterPreset.LifeBase += BossAddHp;
            monsterPreset.Life = monsterPreset.LifeBase;
            LeaderExists(true);

            //是否为奇怪的怪物
            GlobalManager.IsItStrange = false;

            currentBoss = monsterPreset;
            currentBoss.IsAttacked = false;
            // The boss stays hidden until CreateBoss runs 0.5 s later. Invoke finds that method by
            // its name string, so renaming CreateBoss breaks the call.
            monsterPreset.gameObject.SetActive(false);
            gameControl.GatheringMonsters(ControllerCampType, route[0].transform.position);
            Invoke("CreateBoss", 0.5f);
        }

        // These references are assigned for every monster, including a boss that is still hidden.
        monsterPreset.gameControl = gameControl;
        monsterPreset.gameUIController = gameUIController;
        monsterPreset.InitialDisplay();
        monsterPreset.isCall = isCall;
        // Registers the monster with the game control, including a hidden boss.
        gameControl.AddMonster(monsterPreset);


        return monsterPreset;
    }

    /// <summary>
    /// 首领
    /// </summary>
    public void CreateBoss()
    {
        List<MonsterPreset> monsterPresets = gameControl.GetMonsterCollection(ControllerCampType);
        // When this side has no monsters registered, none of the recorded monsters are destroyed,
        // but the list is still cleared below.
        if (monsterPresets != null && monsterPresets.Count > 0)
        {
            foreach (MonsterPreset monster in monsterBoss)
            {
                if (monster != null)
                {
                    if (monsterPresets.Contains(monster))
                    {
                        gameControl.RemoveMonster(monster);
                    }
                    //销毁对象
                    Destroy(monster.gameObject);
                }
            }
        }
        monsterBoss.Clear();

        // Shows the boss and sets IsAttacked back to true, after AddMonsterBase had set it false.
        currentBoss.IsAttacked = true;
        currentBoss.gameObject.SetActive(true);
    }

    //获取召唤时场上怪物血量之和
    public int GetCurentMonsterHp()
    {
        int value = 0;

        List<MonsterPreset> monsterPresets = gameControl.GetMonsterCollection(ControllerCampType);
        if (monsterPresets != null && monsterPresets.Count > 0)
        {
            foreach (MonsterPreset monster in monsterPresets)
            {
                //判断怪物是否激活
                if (monster.gameObject.activeInHierarchy)
                {
                    // Inactive monsters, such as a boss still hidden, add no life and are not
                    // recorded.
                    monsterBoss.Add(monster);
                    // Life is truncated per monster, so 120.7 and 80 give 200.
                    value = value + (int)monster.Life;
                }
            }
        }

        return value;
    }

    public void AbilityCreateMonsters(int freakCount, int eliteCount, int bossID)
    {
        // Counts add to any still queued, and the monster id is replaced by the latest call.
        abilityCreateFreakCount = abilityCreateFreakCount + freakCount;
        abilityCreateEliteCount = abilityCreateEliteCount + eliteCount;
        abilityCreateMonstersID = bossID - 1;
        abilityCreateMonsters = true;
    }
    public void AbilityCreateMonsters()
    {
        // Called every frame by the computer subclass. Each 0.5 s tick spawns at most one minion
        // and one elite, marked as called. Example: 3 minions and 1 elite spawn over the ticks at
        // 0.5, 1.0 and 1.5 s. The 2.0 s tick finds both counts zero and stops.
        if (abilityCreateMonsters)
        {
            abilityCreateMonstersInterVal += Time.deltaTime;
            if (abilityCreateMonstersInterVal >= 0.5f)
            {
                abilityCreateMonstersInterVal = 0;
                if (abilityCreateFreakCount > 0 || abilityCreateEliteCount > 0)
                {
                    if (abilityCreateFreakCount > 0)
                    {
                        abilityCreateFreakCount--;
                        AddMonster(UnitCategory.喽啰, abilityCreateMonstersID,0,true);
                    }
                    if (abilityCreateEliteCount > 0)
                    {
                        abilityCreateEliteCount--;
                        AddMonster(UnitCategory.精英, abilityCreateMonstersID,0,true);
                    }
                }
                else
                {
                    abilityCreateFreakCount = 0;
                    abilityCreateEliteCount = 0;
                    abilityCreateMonstersID = 0;
                    abilityCreateMonsters = false;
                }
            }
        }
    }
    /// <summary>
    /// 接收卷轴Buff
    /// </summary>
    public void ReceiveScrollAddBuff(object[] param)
    {
        // param[0] is the category. Later entries are unboxed with exact casts, so each must be
        // boxed as the type cast here, such as float for the times.
        ScrollAddBuffCategory scrollAddBuffCategory = (ScrollAddBuffCategory)param[0];
        switch (scrollAddBuffCategory)
        {
            case ScrollAddBuffCategory.紧急关停:
                float time = (float)param[1];
                EmergencyClose(time);
                break;

        }
    }
    /// <summary>
    /// 接收卷轴DeBuff
    /// </summary>
    public void ReceiveScrollDeBuff(object[] param)
    {
        ScrollDeBuffCategory scrollDeBuffCategory = (ScrollDeBuffCategory)param[0];
        switch (scrollDeBuffCategory)
        {
            case ScrollDeBuffCategory.压制元素:
                float suppressElementTime = (float)param[1];
                float suppressElementValue = (float)param[2];
                ElementSystem suppressElemenSystem = (ElementSystem)param[3];
                SuppressElement(suppressElementTime, suppressElementValue, suppressElemenSystem);
                break;
            case ScrollDeBuffCategory.公平命运:
                float sameDestinyTime = (float)param[1];
                SameDestiny(sameDestinyTime);
                break;
            case ScrollDeBuffCategory.和平使者:
                float peaceEnvoyTime = (float)param[1];
                PeaceEnvoy(peaceEnvoyTime);
                break;
            case ScrollDeBuffCategory.恶意之风:
                float maliceWindTime = (float)param[1];
                float maliceWindValue = (float)param[2];
                MaliceWind(maliceWindTime, maliceWindValue);
                break;
            case ScrollDeBuffCategory.召唤封停:
                float noSummonTime = (float)param[1];
                NoSummon(noSummonTime);
                break;
            case ScrollDeBuffCategory.强敌来袭:
                float powerfulEnemyTime = (float)param[1];
                float powerfulEnemyValue = (float)param[2];
                PowerfulEnemy(powerfulEnemyTime, powerfulEnemyValue);
                break;
            case ScrollDeBuffCategory.洪水猛兽:
                // Parsed from text, so any boxed value whose string is an integer works here.
                int floodMonsterValue = int.Parse(param[1].ToString());
                FloodMonster(floodMonsterValue);
                break;

        }
    }

    /// <summary>
    /// 给怪物添加卷轴Debuff
    /// </summary>
    public void AddDeBuff(Unit unit)
    {
        // The time fields hold absolute end times, so the remaining duration is the end time minus
        // the current time.
        if (suppressElement)
        {
            AttackForceDeBuff afdeBuff = new AttackForceDeBuff();
            afdeBuff.InitialValue();
            afdeBuff.buffCategory = BuffCategory.负面攻击;
            afdeBuff.ParentUnit = scrollUnit;
            afdeBuff.value = suppressElementValue;
            afdeBuff.DurationTime = suppressElementTime - Time.time;
            afdeBuff.EndTime = suppressElementTime;
            afdeBuff.HurtUnit = unit;
            afdeBuff.Ability = null;
            unit.addBuff(afdeBuff);
        }
        if (maliceWind)
        {
            GrowthRateBuff growthRateBuff = new GrowthRateBuff();
            growthRateBuff.InitialValue();
            growthRateBuff.buffCategory = BuffCategory.负面移速;
            growthRateBuff.ParentUnit = scrollUnit;
            growthRateBuff.value = maliceWindValue;
            growthRateBuff.DurationTime = maliceWindTime - Time.time;
            growthRateBuff.EndTime = maliceWindTime;
            growthRateBuff.HurtUnit = unit;
            growthRateBuff.Ability = null;
            unit.addBuff(growthRateBuff);
        }
        if (powerfulEnemy)
        {
            // Base life is scaled and truncated, and current life is reset to it. Example: 100
            // times 1.5 gives 150 at full life.
            long moreBlood = (long)(unit.LifeBase * powerfulEnemyValue);
            unit.LifeBase = moreBlood;
            unit.Life = moreBlood;
        }
        if (sameDestiny)
        {
            EffectsController.ec.EstablishEffect("012", unit, EffectGroupType.首领技能特效, sameDestinyTime);
        }
    }

    #endregion

    #region 卷轴效果集合

    /// <summary>
    /// Each scroll effect below pairs an active flag with an absolute end time. The base methods do
    /// nothing, and subclasses override them to start the effect.
    /// </summary>
    public bool voidLord = false;
    public float voidLordTime = 0;
    public virtual void VoidLord(float time)
    { }



    public bool evilTransfer = false;
    public float evilTransferTime = 0;
    public virtual void EvilTransfer(float time)
    { }



    public bool extraSummon = false;
    public int extraSummonCount = 0;
    public int extraSummonNumber = 0;
    public virtual void ExtraSummon(int count, int number)
    { }
    /// <summary>
    /// 获取额外召唤数量
    /// </summary>
    public int GetExtraSummon()
    {
        // Each call while active uses up one count and returns the bonus number. Example: count 2
        // and number 3 return 3, 3, then 0.
        if (extraSummon)
        {
            extraSummonCount--;
            if (extraSummonCount <= 0)
            {
                extraSummon = false;
            }
            return extraSummonNumber;
        }
        return 0;
    }



    public bool freeSettle = false;
    public float freeSettleTime = 0;
    public virtual void FreeSettle(float time)
    { }


    public bool emergencyClose = false;
    public float emergencyCloseTime = 0;
    public virtual void EmergencyClose(float time)
    { }


    public bool superElement = false;
    public float superElementTime = 0;
    public ElementAddAttribute superElementElementAddAttribute;
    public virtual void SuperElement(float time, ElementAddAttribute eaa)
    { }


    public bool overload = false;
    public float overloadTime = 0;
    public int overloadLevel = 0;
    public virtual void Overload(float time, int level)
    { }


    /// <summary>
    /// 刷新元素面板加成
    /// </summary>
    public void RefreshElementBonus()
    {
        foreach (ElementPreset e in elementPresets)
        {
            // The previous scroll bonus is removed before recomputing, so repeated calls do not
            // stack.
            e.AttackForce -= e.AttackForceScrollAdd;
            e.AttackForceScrollAdd = 0;
            foreach (int i in e.ElementSystem)
            {
                // Every element system the element has adds base attack times that system's
                // addition, truncated per system, and indices must be 0 to 5. Example: base 100
                // with systems 1 and 3 at 0.2 and 0.1 gives 30.
                e.AttackForceScrollAdd += (int)(e.AttackForceBase * scrollElementAdditions[i]);
            }
            e.AttackForce += e.AttackForceScrollAdd;
        }
    }


    public bool heartGuarder = false;
    public float heartGuarderTime = 0;
    /// <summary>
    /// Guard heart images, redrawn by BloodDisplay.
    /// </summary>
    public List<Image> heartGuarderHps = new List<Image>();
    public virtual void HeartGuarder(float time)
    { }


    public bool freeDegrade = false;
    public float freeDegradeTime = 0;
    public virtual void FreeDegrade(float time)
    { }


    public bool suppressElement = false;
    public float suppressElementTime = 0;
    public float suppressElementValue = 0;
    public List<ElementPreset> sealElementPresets = new List<ElementPreset>();
    public ElementSystem suppressElemenSystem;
    public virtual void SuppressElement(float time, float suppressElementValue, ElementSystem elementSystem)
    { }


    public bool sameDestiny = false;
    public float sameDestinyTime = 0;
    public virtual void SameDestiny(float time)
    { }

    public bool peaceEnvoy = false;
    public float peaceEnvoyTime = 0;
    public virtual void PeaceEnvoy(float time)
    { }


    public bool maliceWind = false;
    public float maliceWindTime = 0;
    public float maliceWindValue = 0;
    public virtual void MaliceWind(float time, float value)
    { }


    public bool noSummon = false;
    public float noSummonTime = 0;
    public virtual void NoSummon(float time)
    { }


    public bool quickSummon = false;
    public float quickSummonTime = 0;
    public float quickSummonValue = 0;
    public virtual void QuickSummon(float time, float value)
    { }


    public bool powerfulEnemy = false;
    public float powerfulEnemyTime = 0;
    public float powerfulEnemyValue = 0;
    public virtual void PowerfulEnemy(float time, float value)
    { }


    public bool floodMonster = false;
    public int floodMonsterValue = 0;
    public virtual void FloodMonster(int value)
    { }

    #endregion
}


/// <summary>
/// Pairs an element system with the fraction SuperElement adds to that system's entry in
/// scrollElementAdditions.
/// </summary>
public class ElementAddAttribute
{
    public ElementSystem elementSystem;
    public float elementValue;
}
