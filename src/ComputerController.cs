/*
 * Runs the computer side offline. Each frame Update ticks skill cooldowns. While monsters are
 * being created, it also charges callInterval, places a random element on a free open cell, and
 * spawns queued ability monsters. After each placement it merges duplicate elements and completes
 * recipes until none remain. ReelCoolingExecution ends each scroll effect whose end time has
 * passed, undoing the bonuses that SuperElement and Overload added. The overrides start scroll
 * effects by storing Time.time plus the duration as the end time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ComputerController : BasicsUnitController
{

    /// <summary>
    /// Data is reset first, then RefreshCamp marks every cell and the scroll unit as the computer
    /// side.
    /// </summary>
    void Start()
    {
        InitData();
        RefreshCamp(CampType.电脑);
    }

    // Update is called once per frame
    void Update()
    {
        #region 技能面板冷却时间

        if (isAbilityCD)
        {
            // Each non-zero slot counts down by the frame time. A slot that would reach zero or
            // below is zeroed along with its base value.
            for (int i = 0; i < AbilityCoolingTimes.Length; i++)
            {
                float time = AbilityCoolingTimes[i];
                if (time != 0)
                {
                    time -= Time.deltaTime;
                    if (time <= 0)
                    {
                        AbilityCoolingTimes[i] = 0;
                        AbilityCoolingTimeBases[i] = 0;
                    }
                    else
                    {
                        AbilityCoolingTimes[i] = time;
                    }
                }
            }
            // Cleared, then set again only if some slot is still running, so ticking stops once
            // all slots are zero.
            isAbilityCD = false;
            foreach (float time in AbilityCoolingTimes)
            {
                if(time != 0)
                { isAbilityCD = true; }
            }
        }

        #endregion

        // Element placement and queued monster spawns run only while monster creation is not idle,
        // no void lord effect is active and the game is offline.
        if (gameControl.cms != CreateMonsterState.空闲状态&&!voidLord&&GlobalManager.networkingStatus == NetworkingStatus.未联网)//联机模式下不执行元素添加功能
        {
            // Charge grows only while below 15, an element needs more than 5, and each placement
            // spends 5. Example: starting at 15, placements leave 10, then 5, and the next frame
            // pushes the charge just past 5 for a third, as long as open cells remain.
            if (callInterval < 15)
            {
                callInterval += Time.deltaTime;
            }
            if (callInterval > 5)
            {
                AddElement();
            }
            AbilityCreateMonsters();
        }

        // Runs every frame, including when placement is paused.
        ReelCoolingExecution();

        
    }

    public void ReelCoolingExecution()
    {
        // Each check runs only while its flag is set, so an effect ends on the first frame at or
        // after its end time.
        if(voidLord&&Time.time >= voidLordTime)
        {
            voidLord = false;
        }
        if (evilTransfer && Time.time >= evilTransferTime)
        {
            evilTransfer = false;
        }
        if (freeSettle && Time.time >= freeSettleTime)
        {
            freeSettle = false;
        }
        if (emergencyClose && Time.time >= emergencyCloseTime)
        {
            emergencyClose = false;
        }
        if (superElement && Time.time >= superElementTime)
        {
            superElement = false;
            // Removes the exact addition SuperElement made, then recomputes element attack.
            scrollElementAdditions[(int)superElementElementAddAttribute.elementSystem] -= superElementElementAddAttribute.elementValue;
            RefreshElementBonus();
        }
        if (overload && Time.time >= overloadTime)
        {
            overload = false;
            for (int i = 0; i < scrollElementAdditions.Length; i++)
            {
                // Overload added its level to every system, so the same amount is taken back.
                scrollElementAdditions[i] -= overloadLevel;
            }
            RefreshElementBonus();
        }
        if (heartGuarder && Time.time >= heartGuarderTime)
        {
            heartGuarder = false;
            // Guard hearts not yet lost are discarded and their images hidden.
            heartGuarderHp = 0;
            foreach (Image img in heartGuarderHps)
            {
                img.gameObject.SetActive(false);
            }
        }
        if (freeDegrade && Time.time >= freeDegradeTime)
        {
            freeDegrade = false;
        }
        if (suppressElement && Time.time >= suppressElementTime)
        {
            suppressElement = false;
            suppressElementValue = 0;
        }
        if (sameDestiny && Time.time >= sameDestinyTime)
        {
            sameDestiny = false;
        }
        if (peaceEnvoy && Time.time >= peaceEnvoyTime)
        {
            peaceEnvoy = false;
        }
        if (maliceWind && Time.time >= maliceWindTime)
        {
            maliceWindValue = 0;
            maliceWind = false;
        }
        if (noSummon && Time.time >= noSummonTime)
        {
            noSummon = false;
        }
        if (quickSummon && Time.time >= quickSummonTime)
        {
            quickSummon = false;
        }
        if (powerfulEnemy && Time.time >= powerfulEnemyTime)
        {
            powerfulEnemy = false;
            powerfulEnemyValue = 0;
        }
    }

    #region 元素生成方法


    /// <summary>
    /// 元素召唤
    /// </summary>
    public void AddElement()
    {
        if (CallableType())
        {
            // Several ids are requested, but only the first is used.
            List<int> nums = gameControl.RandomElement(GameControl.callLevel, 3);
            if (nums != null && nums.Count > 0)
            {
                //召唤元素
                ElementPreset element = CreateElement(nums[0]);
                if (element != null)
                {
                    // Reached only when CallableType found a free open cell, which
                    // RandomElementPosition relies on.
                    RandomElementPosition(element);
                }
            }

        }
    }

    /// <summary>
    /// 召唤互斥判定
    /// </summary>
    public bool CallableType()
    {
        // True only offline and only when at least one cell is both open and empty.
        if (GlobalManager.networkingStatus == NetworkingStatus.未联网)
        {
            foreach (BattleGridPreset battle in battleGridPresets)
            {
                if (battle.elementPreset == null)
                {
                    if (battle.isOpen)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 随机格子位置添加元素
    /// </summary>
    public void RandomElementPosition(ElementPreset element)
    {
        int countCell = 0;
        List<BattleGridPreset> cells = new List<BattleGridPreset>();
        foreach (BattleGridPreset battle in battleGridPresets)
        {
            if (battle.elementPreset == null)
            {
                if (battle.isOpen)
                {
                    countCell++;
                    cells.Add(battle);
                }
            }
        }//判断空位数量
        // The integer overload of Range excludes the upper bound, so the index runs from 0 to
        // countCell minus 1.
        int cellNumber = UnityEngine.Random.Range(0, countCell);//空位数量随机数
        element.computerController = this;
        // The cell holds the element and the element points back to its cell. Upgrade and
        // ElementSynthesis use that back reference.
        cells[cellNumber].AddElement(element);
        element.battleGridPreset = cells[cellNumber];
        AddElement(element);
        // Spends 5 seconds of the summon charge.
        callInterval = callInterval - 5;
        // Duplicates are merged first, then recipes are completed on the resulting elements.
        UpgradeElement();
        SynthesisElement();
    }

    /// <summary>
    /// 元素升级
    /// </summary>
    private void UpgradeElement()
    {
        // Upgrade merges at most one pair per call and reports whether it did, so the loop repeats
        // until no two elements share an ID.
        while (Upgrade())
        {
            UpgradeElement();
        }
    }
    private bool Upgrade()
    {
        for (int i = 0; i < elementPresets.Count; i++)
        {
            for (int j = 0; j < elementPresets.Count; j++)
            {
                // The first two different list entries with the same ID are merged. The scan
                // restarts after each merge because the list has changed.
                if (i != j && elementPresets[i].ID == elementPresets[j].ID)
                {

                    BattleGridPreset battle = elementPresets[i].battleGridPreset;
                    BattleGridPreset battle2 = elementPresets[j].battleGridPreset;
                    ElementPreset element = elementPresets[i];
                    ElementPreset element2 = elementPresets[j];
                    if (element != null && element2 != null)
                    {
                        ElementPreset ElementUpgradePreset = ElementUpgrade(elementPresets[i], elementPresets[j]);

                        if (ElementUpgradePreset != null)
                        {
                            if (battle != null)
                            {
                                if (battle2 != null)
                                {
                                    battle.RemElement();

                                    battle2.RemElement();

                                    Destroy(element.gameObject);
                                    Destroy(element2.gameObject);

                                    // The upgraded element takes the first element's cell, and the
                                    // second cell stays empty.
                                    battle.AddElement(ElementUpgradePreset);

                                    // Recipes are re-judged because the set of elements changed.
                                    JudgingElementState();

                                    return true;
                                }
                            }
                        }
                    }
                    

                }
            }
        }
        return false;
    }
    /// <summary>
    /// 创建元素
    /// </summary>
    public ElementPreset CreateElement(int id)
    {

        ElementPreset elementPreset = Instantiate(gameControl.elementPreset);
        elementPreset.transform.SetParent(gameUIController.transform, false);

        ElementPreset ep = elementPreset.GetComponent<ElementPreset>();

        if (ep != null)
        {
            // The data is filled using the player camp value. AddElement later sets the camp to
            // this controller's side.
            ep.transform.localPosition = Vector2.zero;
            //进行属性数值补充
            ep.ElemSetData(id, CampType.玩家);
            ep.guic = gameUIController;

            ep.gameControl = gameControl;
            ep.gameUIController = gameUIController;

            ep.InitialDisplay();

            return ep;
        }
        return null;
    }
    /// <summary>
    /// 元素升级
    /// </summary>
    /// <returns></returns>
    public ElementPreset ElementUpgrade(ElementPreset e1, ElementPreset e2)
    {
        // Element-category units upgrade up to level 7 by matching the next level and the first
        // element system. Other units upgrade up to level 3 by matching ElfID.
        if (e1.UnitCategory == UnitCategory.元素)
        {
            if (e1.Level <= 6)
            {
                int id = 0;
                //遍历elements所有元素ID,并比较等级，元素，与地方的元素对比
                id = GameData.getAllData<ElementData>().FirstOrDefault(a => a.Level == e1.Level + 1 && a.Element == (int)CampType.玩家 && a.ElementSystem[0] == e1.ElementSystem[0]).ID;

                ElementPreset element = CreateElement(id);
                if (element != null)
                {
                    // Both inputs leave the list and are destroyed, and the new element is
                    // registered, before the caller clears their cells.
                    RemElement(e1);
                    Destroy(e1.gameObject);
                    RemElement(e2);
                    Destroy(e2.gameObject);

                    AddElement(element);

                    return element;
                }

            }
        }
        else
        {
            if (e1.Level < 3)
            {
                ElementData element = GameData.getAllData<ElementData>().FirstOrDefault(a => a.Level == e1.Level + 1 && a.ElfID == e1.ElfID);
                if (element != null)
                {
                    ElementPreset e = CreateElement(element.ID);
                    if (e != null)
                    {
                        RemElement(e1);
                        Destroy(e1.gameObject);
                        RemElement(e2);
                        Destroy(e2.gameObject);

                        AddElement(e);

                        return e;
                    }
                }
            }
        }
        // Returned at the top level, or when no matching data entry is found.
        return null;
    }

    /// <summary>
    /// 元素合成
    /// </summary>
    private void SynthesisElement()
    {
        // Same pattern as UpgradeElement: one recipe is completed per pass until no element is
        // marked for synthesis.
        while (Synthesis())
        {
            SynthesisElement();
        }
    }

    private bool Synthesis()
    {
        foreach (ElementPreset ep in elementPresets)
        {
            if (ep.isSynthesis)
            {
                ElementSynthesis(ep);

                return true;
            }
        }
        return false;
    }

    public void ElementSynthesis(ElementPreset ele)
    {
        if (ele != null)
        {
            BattleGridPreset battle = ele.battleGridPreset;

            FormulaData formulaData = GameData.getSingleData<FormulaData>(ele.synthesisID);

            //建造元素的ID
            List<int> createElementIds = new List<int>();
            //消耗的元素格子
            List<BattleGridPreset> elementCells = new List<BattleGridPreset>();

            //已经添加不重复元素
            createElementIds.Add(ele.ID);
            elementCells.Add(ele.battleGridPreset);

            // Ingredients come from the computer side's cells, one cell per distinct recipe ID,
            // starting with the marked element itself.
            foreach (BattleGridPreset battle1 in gameControl.GetUnitController(CampType.电脑).battleGridPresets)
            {
                ElementPreset element = battle1.elementPreset;
                if (element != null && !createElementIds.Contains(element.ID) && formulaData.CompositionFormulaID.Contains(element.ID))
                {
                    createElementIds.Add(element.ID);
                    elementCells.Add(battle1);
                }
            }

            // synthesisID is 1-based here. The tower id is picked from the recipe's outputs by the
            // choice stored for that recipe.
            ElementPreset createElement = CreateElement(formulaData.SyntheticMagicTowerID[GlobalManager.MagicTowerChoiceIds[ele.synthesisID-1]]);
            if (createElement != null)
            {
                foreach (BattleGridPreset cell in elementCells)
                {
                    ElementPreset element = cell.elementPreset;
                    RemElement(element);
                    Destroy(element.gameObject);
                    cell.RemElement();
                }

                //元素添加到原元素位置
                battle.AddElement(createElement);
                // The result takes the marked element's original cell and is registered, then
                // recipes are checked again.
                AddElement(createElement);
                JudgingElementState();

            }
        }
    }
    #endregion

    #region 卷轴效果方法****


    /// <summary>
    /// Each timed effect stores an absolute end time that ReelCoolingExecution compares with
    /// Time.time.
    /// </summary>
    public override void VoidLord(float time)
    {
        voidLord = true;
        voidLordTime = Time.time + time;
    }



    public override void EvilTransfer(float time)
    {
        evilTransfer = true;
        evilTransferTime = Time.time + time;
    }



    public override void ExtraSummon(int count, int number)
    {
        extraSummon = true;
        // Count and number are read back through GetExtraSummon.
        extraSummonCount = count;
        extraSummonNumber = number;
    }



    public override void FreeSettle(float time)
    {
        freeSettle = true;
        freeSettleTime = Time.time + time;
    }


    public override void EmergencyClose(float time)
    {
        emergencyClose = true;
        emergencyCloseTime = Time.time + time;
    }


    public override void SuperElement(float time, ElementAddAttribute eaa)
    {
        //再次使用时先撤去上一次的加成
        if (superElement) scrollElementAdditions[(int)superElementElementAddAttribute.elementSystem] -= superElementElementAddAttribute.elementValue;
        superElement = true;
        superElementTime = Time.time + time;
        superElementElementAddAttribute = eaa;
        // Any active bonus was removed above, so only one SuperElement addition counts at a time.
        scrollElementAdditions[(int)eaa.elementSystem] += eaa.elementValue;
        RefreshElementBonus();
    }


    public override void Overload(float time, int level)
    {
        //再次使用时先撤去上一次的加成
        int previous = overload ? overloadLevel : 0;
        overload = true;
        overloadTime = Time.time + time;
        overloadLevel = level;
        // Only the difference from an active level is added. Example: level 2 active and a new
        // level 5 adds 3 to each system, for a total of 5.
        for (int i = 0; i < scrollElementAdditions.Length; i++)
        {
            scrollElementAdditions[i] += level - previous;
        }
        RefreshElementBonus();
    }


    public override void HeartGuarder(float time)
    {
        heartGuarder = true;
        heartGuarderTime = Time.time + time;
        // Gives one guard heart, shown on every guard image. BloodDisplay spends it before base
        // hearts.
        heartGuarderHp = 1;
        foreach (Image img in heartGuarderHps)
        {
            img.gameObject.SetActive(true);
            img.sprite = gameControl.fullHeartHG;
        }
    }


    public override void FreeDegrade(float time)
    {
        freeDegrade = true;
        freeDegradeTime = Time.time + time;
    }



    public override void PeaceEnvoy(float time)
    {
        peaceEnvoy = true;
        peaceEnvoyTime = Time.time + time;
        // The cooldown of each scroll listed on the computer panel grows by the effect's duration.
        foreach (ScrollPreset sp in gameUIController.computerPanel.playerScrollPresets)
        {
            sp.scrollCD += time;
        }
    }
    #endregion
}
