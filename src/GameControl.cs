/*
 * The battle scene's controller: the wave and call level, the spawn state, the two camps' unit
 * controllers, the monster and element lists and the heart sprites. The other battle scripts reach
 * it through PresetControl.pc.gc or their gameControl fields.
 * Awake lays out each camp's board and route for its formation (Consts layouts; co-op shares one
 * 7×7 board). The battle begins on the first frame the start panel is closed: a solo game goes off
 * line, saved progress is restored, then each wave is read from MonsterData (ID = wave) and its
 * monsters are spawned on both camps; a boss wave waits until the player's boss has gone. In a solo
 * game the computer carries the player's scrolls and uses each one as soon as it is ready.
 * GameFailure ends the battle through GameEndPanel.Display.
 */
using System.Collections.Generic;
using System.Linq;
using RangerNet;
using UnityEngine;

/// <summary>
/// Runs the battle as a four-state loop over cms. It sits idle until BeginBattle, then fetches a
/// wave's MonsterData, spawns that wave's entries on a timer, and waits for bosses to leave before
/// fetching the next wave. Each spawn goes to both camps at once, and the static wave and callLevel
/// are reset at the start of a battle or restored from a continued record. Monsters join the
/// per-camp lists through AddMonster and leave through RemoveMonster, and targeting, gathering and
/// kill counting all read those lists. GlobalManager.BattleResult gates both the start of the
/// battle and the one effective call of GameFailure.
/// </summary>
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
    /// <summary>
    /// 结算面板
    /// </summary>
    public GameEndPanel gameEndPanel;
    /// <summary>
    /// 单人模式面板（波数与任务）
    /// </summary>
    public SingleModePanel singleModePanel;

    //各召唤等级的召唤概率
    private static readonly int[][] callProbabilitys = { Consts.ElementCallProbability0, Consts.ElementCallProbability1, Consts.ElementCallProbability2, Consts.ElementCallProbability3,
        Consts.ElementCallProbability4, Consts.ElementCallProbability5, Consts.ElementCallProbability6, Consts.ElementCallProbability7 };
    //音效最短间隔
    private const float SOUND_INTERVAL = 0.1f;

    //双方场上的怪物
    private readonly List<MonsterPreset> playerMonsters = new List<MonsterPreset>();
    private readonly List<MonsterPreset> computerMonsters = new List<MonsterPreset>();
    private bool isBegin;
    private float startTime;
    private float waveTime;
    private int createCount;
    private float soundTime = -SOUND_INTERVAL;

    private void Awake()
    {
        // A true BattleResult marks the battle as running; Update waits on it before starting, and
        // GameFailure turns it off so the battle ends only once.
        GlobalManager.BattleResult = true;
        if (GlobalManager.roomMode == RoomMode.单人)
        {
            // A solo game has no opponent to send a formation, so the computer's board copies the
            // player's.
            GlobalManager.RivalGameFormation = GlobalManager.PlayerGameFormation;
        }
        if (GlobalManager.gameMode == GameMode.协作)
        {
            //协作：双方共用一块7×7的格子
            List<BattleGridPreset> grids = playerController.battleGridPresets.Concat(computerController.battleGridPresets).ToList();
            // The two camps' grid lists are joined, and only the first 49 form the shared 7×7
            // board, centred on the player's position.
            LayOut(grids.Take(49).ToList(), Consts.CollaborativeLatticeData, playerController.transform.position, -1);
            grids.Skip(49).ToList().ForEach(a => a.gameObject.SetActive(false));
            // Every grid is hidden first; Camp then shows only the grids that are not on a route.
            grids.ForEach(a => a.GridDisplay(false));
            // The collaborative index arrays pick out each camp's own grids and route from the one
            // shared list.
            Camp(playerController, Consts.CollaborativePlayer.Select(i => grids[i]), Consts.CollaborativeRoutePlayer.Select(i => grids[i]));
            Camp(computerController, Consts.CollaborativeEnemy.Select(i => grids[i]), Consts.CollaborativeRouteEnemy.Select(i => grids[i]));
            return;
        }
        Board(playerController, GlobalManager.PlayerGameFormation, -1);
        RivalBoard();
    }

    /// <summary>
    /// 按对手的阵型摆电脑一方的格子（联网时对方的阵法同步过来后重摆）
    /// </summary>
    public void RivalBoard()
    {
        if (GlobalManager.gameMode != GameMode.协作)
        {
            Board(computerController, GlobalManager.RivalGameFormation, 1);
        }
    }

    /// <summary>
    /// 按阵型摆好一方的格子：路径以外的格子可以放置
    /// </summary>
    private void Board(BasicsUnitController buc, GameFormation formation, int side)
    {
        int[] way = Formation(formation, Consts.Matrixs, Consts.HornArray, Consts.MountainArray);
        List<BattleGridPreset> grids = buc.battleGridPresets;
        LayOut(grids, Consts.LatticeData, buc.transform.position, side);
        grids.ForEach(a => a.GridDisplay(false));
        Camp(buc, grids, way.Select(i => grids[i]));
    }

    /// <summary>
    /// 格子的行列与位置：玩家一方第0行在上，电脑一方上下翻转
    /// </summary>
    private void LayOut(List<BattleGridPreset> grids, int[] lattice, Vector3 centre, int side)
    {
        for (int i = 0; i < grids.Count; i++)
        {
            grids[i].wID = i % lattice[0];
            grids[i].hID = i / lattice[0];
            // Columns and rows are centred on the camp's position. With 7 columns, wID 0 sits at
            // -3 grid distances and wID 6 at +3. With side -1, row 0 gets a y of +3 and so sits on
            // top; side 1 mirrors this for the computer.
            grids[i].transform.position = centre + new Vector3((grids[i].wID - (lattice[0] - 1) / 2f) * Consts.GRID_DISTANCE, side * (grids[i].hID - (lattice[1] - 1) / 2f) * Consts.GRID_DISTANCE, 0);
        }
    }

    private void Camp(BasicsUnitController buc, IEnumerable<BattleGridPreset> grids, IEnumerable<BattleGridPreset> way)
    {
        buc.battleGridPresets = grids.ToList();
        buc.route = way.Select(a => a.transform).ToList();
        // Only grids off the route are shown as placeable; RefreshGroundID then runs on the final
        // grid list.
        foreach (BattleGridPreset grid in buc.battleGridPresets.Except(way))
        {
            grid.GridDisplay(true);
        }
        buc.RefreshGroundID();
    }

    private static int[] Formation(GameFormation formation, int[] matrixs, int[] horn, int[] mountain)
    {
        switch (formation)
        {
            case GameFormation.犄角阵:
                return horn;
            case GameFormation.山型阵:
                return mountain;
            default:
                return matrixs;
        }
    }

    private void Update()
    {
        // The computer uses scrolls only in solo play, only after the battle has begun, and not
        // after it has ended.
        if (isBegin && GlobalManager.BattleResult && GlobalManager.roomMode == RoomMode.单人)
        {
            ComputerScroll();
        }
        switch (cms)
        {
            case CreateMonsterState.空闲状态:
                //开始面板关闭后开战
                if (!isBegin && GlobalManager.BattleResult && !PresetControl.pc.gsp.gameObject.activeSelf)
                {
                    BeginBattle();
                }
                break;
            case CreateMonsterState.获取数据:
                wave++;
                // Waves beyond LIMIT_WAVE cycle through the last ten data rows. If LIMIT_WAVE were
                // 30, wave 31 would read row 21, wave 40 row 30, and wave 41 row 21 again.
                monsterData = GameData.getSingleData<MonsterData>(wave > Consts.LIMIT_WAVE ? Consts.LIMIT_WAVE - 9 + (wave - 1) % 10 : wave);
                waveTime = 0;
                createCount = 0;
                // Nothing has been passed before the first wave, so the placement record is saved
                // only when a later wave starts.
                if (wave > 1)
                {
                    //保存已过的波数与布局
                    GlobalManager.RecordElementPlaceData(playerController);
                }
                singleModePanel.TaskRefresh();
                cms = CreateMonsterState.创建怪物;
                break;
            case CreateMonsterState.创建怪物:
                waveTime += Time.deltaTime;
                // A long frame can make several entries due at once, so the loop spawns all of
                // them. Entries spawn in array order, so one that is not yet due holds back every
                // entry after it.
                while (createCount < monsterData.MonsterType.Length && waveTime >= CreateTime(createCount))
                {
                    CreateMonster((UnitCategory)monsterData.MonsterType[createCount]);
                    createCount++;
                }
                // Once every entry has spawned, the loop moves to the state that waits for bosses.
                if (createCount >= monsterData.MonsterType.Length)
                {
                    cms = CreateMonsterState.创建完毕;
                }
                break;
            case CreateMonsterState.创建完毕:
                //首领波等首领离场后再进入下一波
                if (!playerMonsters.Exists(a => a.UnitCategory == UnitCategory.首领))
                {
                    cms = CreateMonsterState.获取数据;
                }
                break;
        }
    }

    /// <summary>
    /// 开战：单机、卷轴栏、继续已保存的进度
    /// </summary>
    private void BeginBattle()
    {
        // The flag is set first so the idle branch cannot start the battle twice.
        isBegin = true;
        bool solo = GlobalManager.roomMode == RoomMode.单人;
        UserData userData = GlobalManager.getUserData();
        gameUIController.playerPanel.ScrollStateDisplay(userData.EquiScrollState, userData.EquiScrollID, userData.EquiScrollNumber);
        //单人：电脑带着和玩家一样的卷轴；联网：对方的卷轴栏和加成进场时同步过来
        gameUIController.computerPanel.ScrollStateDisplay(solo ? userData.EquiScrollState : new int[5], solo ? userData.EquiScrollID : new int[5], solo ? userData.EquiScrollNumber : new int[5]);
        gameUIController.computerPanel.OpenPanel();
        GlobalManager.SpiritBonusSet = new List<SpiritBonus>();
        GlobalManager.GroundBonusSet = new List<GroundBonus>();
        if (GlobalManager.gameMode == GameMode.大乱斗)
        {
            gameUIController.eatChickenPanel.CreateAvatar();
        }
        if (solo)
        {
            // Solo play runs offline under the local user's id and name; OnDestroy turns the
            // offline flag back off.
            RangerNetwork.userID = GlobalManager.GetBriefUser().UserID.ToString();
            RangerNetwork.playerName = GlobalManager.GetBriefUser().UserName;
            RangerNetwork.OffLine = true;
            //单人闯关时电脑不掉血，只有竞技才分胜负
            computerController.bloodLoss = GlobalManager.gameMode == GameMode.竞技;
        }
        else
        {
            GlobalManager.networkingStatus = NetworkingStatus.联网;
            RangerNetwork.JoinBattleScene();
        }
        // The wave and call level are reset here and are overwritten only when a saved record is
        // continued.
        wave = 0;
        callLevel = Consts.INITIAL_CALL_LEVEL;
        RecordData record = GlobalManager.ReplicaModeDataPar.RecordDataPar;
        if (GlobalManager.ReplicaModeDataPar.IsContinuePar && record != null)
        {
            wave = record.Wave;
            callLevel = record.Level;
            foreach (ElementPlaceData place in record.ElementIDs)
            {
                //魔塔换成现在出战的那一只
                int id = place.ElementID;
                // The formula is the one whose tower list holds the saved group's first id.
                FormulaData formula = place.SameGroupIDS == null ? null : GameData.getAllData<FormulaData>().Find(a => a.SyntheticMagicTowerID.Contains(place.SameGroupIDS[0]));
                if (formula != null)
                {
                    // The saved element's offset within its group is kept on the currently chosen
                    // tower. If the group starts at 100, the saved id is 102 and the chosen
                    // tower's id is 200, the new id is 202.
                    id = formula.SyntheticMagicTowerID[GlobalManager.MagicTowerChoiceIds[formula.ID - 1]] + place.ElementID - place.SameGroupIDS[0];
                }
                Create(place.GroundID, id, CampType.玩家);
            }
        }
        GlobalManager.OpeningTime = System.DateTime.Now.ToString("HH:mm");
        startTime = Time.time;
        // The first wave is fetched on the next Update; wave then rises from 0, or from the
        // restored value.
        cms = CreateMonsterState.获取数据;
    }

    /// <summary>
    /// 单人的电脑：冷却好的卷轴就用；超载像对手那样先吞掉一个元素、带上它的等级，卓越元素带上随机的元素系
    /// </summary>
    private void ComputerScroll()
    {
        foreach (ScrollPreset sp in gameUIController.computerPanel.playerScrollPresets)
        {
            ElementPreset element = computerController.elementPresets.Find(a => a.UnitCategory == UnitCategory.元素);
            // The scroll with the first MirrorScrollIDS id needs an own 元素 unit to consume, so it
            // is skipped while the computer has none.
            if (sp.isUse && sp.scrollCD <= 0 && sp.scrollNumber > 0 && (sp.scrollID != Consts.MirrorScrollIDS[0] || element != null))
            {
                // That scroll passes the consumed element's level; every other scroll passes a
                // random 0 to 5, because Random.Range with int bounds excludes its maximum.
                object value = sp.scrollID == Consts.MirrorScrollIDS[0] ? element.Level : Random.Range(0, 6);
                if (sp.scrollID == Consts.MirrorScrollIDS[0])
                {
                    // The element is destroyed before the scroll executes with the level already
                    // read from it.
                    element.DestroyElement();
                }
                gameUIController.computerPanel.ExecutionScroll(new object[] { sp.scrollID, value });
            }
        }
    }

    /// <summary>
    /// 本波第i只怪物的出场时间
    /// </summary>
    private float CreateTime(int i)
    {
        // A boss spawns at its own fixed time, whatever its position in the list.
        if (monsterData.MonsterType[i] == (int)UnitCategory.首领)
        {
            return monsterData.CreateBossTime;
        }
        // For any other entry, with a delay of 2 and an interval of 1.5, entry 0 is due at 2
        // seconds and entry 3 at 6.5.
        return monsterData.CreateDelayTime + i * monsterData.CreateIntervalTime;
    }

    /// <summary>
    /// 双方各出一只怪物，首领按波数轮换
    /// </summary>
    private void CreateMonster(UnitCategory unitCategory)
    {
        // The boss id rotates every five data ids: id 5 gives 1, 10 gives 2, 25 gives 5 and 30
        // gives 1 again.
        int bossID = unitCategory == UnitCategory.首领 ? (monsterData.ID / 5 - 1) % 5 + 1 : 0;
        playerController.AddMonster(unitCategory, monsterData.ID, bossID);
        computerController.AddMonster(unitCategory, monsterData.ID, bossID);
    }

    private void OnDestroy()
    {
        //离开战斗后恢复联网
        RangerNetwork.OffLine = false;
    }

    public void AddMonster(MonsterPreset monsterPreset)
    {
        Monsters(monsterPreset.CampType).Add(monsterPreset);
        // The new monster takes the camp's debuffs as it joins the list.
        GetUnitController(monsterPreset.CampType).AddDeBuff(monsterPreset);
    }

    public void BloodLoss(CampType campType, int value)
    {
        GetUnitController(campType).BloodLoss(value);
    }

    public bool CallorNot(CampType campType)
    {
        BasicsUnitController buc = GetUnitController(campType);
        // Summoning is blocked before the battle begins and after GameFailure resets the state to
        // idle, as well as while the camp's voidLord or noSummon flag is set.
        return cms != CreateMonsterState.空闲状态 && !buc.voidLord && !buc.noSummon;
    }

    public void ChangeStrangeState()
    {
        GlobalManager.IsItStrange = true;
    }

    public void Create(int latticeID, int elementID, CampType campType)
    {
        // Placement goes through RangerNetwork instead of building the element here; CreateElement
        // does the building on a grid.
        RangerNetwork.InstantiateElement(latticeID, elementID, campType);
    }

    public ElementPreset CreateElement(int battleGridID, int elementID, CampType campType)
    {
        BasicsUnitController buc = GetUnitController(campType);
        BattleGridPreset grid = buc.FindGround(battleGridID);
        // An unknown lattice id creates nothing and returns null.
        if (grid == null)
        {
            return null;
        }
        ElementPreset ep = Instantiate(elementPreset);
        ep.transform.SetParent(gameUIController.transform, false);
        ep.ElemSetData(elementID, campType);
        ep.CampType = campType;
        ep.guic = gameUIController;
        ep.gameControl = this;
        ep.gameUIController = gameUIController;
        ep.InitialDisplay();
        // The element is registered with both its grid and the camp's controller.
        grid.AddElement(ep);
        buc.AddElement(ep);
        return ep;
    }

    public void ElementChangePosition(int fromLatticeID, int toLatticeID, CampType campType, ElementPreset element)
    {
        BasicsUnitController buc = GetUnitController(campType);
        BattleGridPreset from = buc.FindGround(fromLatticeID);
        BattleGridPreset to = buc.FindGround(toLatticeID);
        // With no element passed in, the one standing on the source grid is lifted off it;
        // otherwise the given element is placed.
        if (element == null)
        {
            element = from.elementPreset;
            from.RemElement();
        }
        // Any element already on the target grid swaps back to the source grid.
        ElementPreset other = to.elementPreset;
        to.RemElement();
        if (other != null)
        {
            from.AddElement(other);
        }
        to.AddElement(element);
        // Element state is re-judged after every move.
        buc.JudgingElementState();
    }

    public void GameFailure(bool playerWon = false)
    {
        if (!GlobalManager.BattleResult)
        {
            return;
        }
        GlobalManager.BattleResult = false;
        cms = CreateMonsterState.空闲状态;
        // The elapsed battle time is passed in whole seconds, truncated.
        gameEndPanel.Display((int)(Time.time - startTime), playerWon);
    }

    public void GatheringMonsters(CampType campType, Vector3 position, int count = 0, bool bothCampsInCoop = false)
    {
        // The list is a copy, so Gathering may kill monsters while it is iterated.
        foreach (MonsterPreset mp in GetMonsterCollection(campType, bothCampsInCoop))
        {
            mp.Gathering(position, count);
        }
    }

    public List<ElementPreset> GetAround(BattleGridPreset grid, CampType campType, bool includeSelf = false)
    {
        List<ElementPreset> elements = new List<ElementPreset>();
        if (grid != null)
        {
            foreach (BattleGridPreset item in GetUnitController(campType).battleGridPresets)
            {
                // Adjacency includes diagonals; the centre grid itself counts only with
                // includeSelf.
                if (item.elementPreset != null && Near(item, grid) && (includeSelf || item != grid))
                {
                    elements.Add(item.elementPreset);
                }
            }
        }
        return elements;
    }

    public List<BattleGridPreset> GetAroundRoad(BattleGridPreset grid, CampType campType)
    {
        // Route transforms are turned back into grids, and the centre grid is excluded.
        return GetUnitController(campType).route.Select(a => a.GetComponent<BattleGridPreset>()).Where(a => a != grid && Near(a, grid)).ToList();
    }

    public List<int> GetAroundRoadIDs(BattleGridPreset grid, CampType campType)
    {
        return GetAroundRoad(grid, campType).Select(a => a.latticeID).ToList();
    }

    /// <summary>
    /// 相邻（含斜角）
    /// </summary>
    private static bool Near(BattleGridPreset a, BattleGridPreset b)
    {
        return System.Math.Abs(a.hID - b.hID) <= 1 && System.Math.Abs(a.wID - b.wID) <= 1;
    }

    public List<int> GetCreateCollectionIDS(int callLevel, int count)
    {
        object category = GlobalManager.GetReplicaModeData(ModeDataCategory.召唤类型);
        // In 精灵创建 mode callLevel is ignored: each id is the chosen tower of a random formula.
        if (category != null && (CallCreateCategory)category == CallCreateCategory.精灵创建)
        {
            //直接召唤出战的魔塔
            List<FormulaData> formulas = GameData.getAllData<FormulaData>();
            List<int> ids = new List<int>();
            for (int i = 0; i < count; i++)
            {
                FormulaData formula = formulas[Random.Range(0, formulas.Count)];
                ids.Add(formula.SyntheticMagicTowerID[GlobalManager.MagicTowerChoiceIds[formula.ID - 1]]);
            }
            return ids;
        }
        return RandomElement(callLevel, count);
    }

    public List<MonsterPreset> GetMonsterCollection(CampType campType, bool bothCampsInCoop = false)
    {
        //返回副本：调用者会在遍历时击杀怪物
        if (bothCampsInCoop && GlobalManager.gameMode == GameMode.协作)
        {
            return playerMonsters.Concat(computerMonsters).ToList();
        }
        return new List<MonsterPreset>(Monsters(campType));
    }

    private List<MonsterPreset> Monsters(CampType campType)
    {
        return campType == CampType.玩家 ? playerMonsters : computerMonsters;
    }

    public MonsterPreset GetTheMonster(AttackStrategy attackStrategy, CampType campType)
    {
        // Only living, attackable, active monsters are kept, with the furthest along first; in
        // co-op both camps' monsters are candidates.
        List<MonsterPreset> monsters = GetMonsterCollection(campType, true).Where(a => a.Life > 0 && a.IsAttacked && a.gameObject.activeInHierarchy)
            .OrderByDescending(Progress).ToList();
        if (monsters.Count == 0)
        {
            return null;
        }
        switch (attackStrategy)
        {
            case AttackStrategy.策略:
                //先打还没被减速的
                return monsters.FirstOrDefault(a => !a.Buffs.Exists(b => b.buffCategory == BuffCategory.减速)) ?? monsters[0];
            case AttackStrategy.强敌:
                // OrderByDescending is stable, so monsters with equal life stay ordered by
                // progress.
                return monsters.OrderByDescending(a => a.Life).First();
            case AttackStrategy.随机:
                return monsters[Random.Range(0, monsters.Count)];
            default:
                return monsters[0];
        }
    }

    /// <summary>
    /// 怪物在路径上走了多远
    /// </summary>
    private static float Progress(MonsterPreset mp)
    {
        // Each finished step is worth 1000, minus the distance to the next waypoint. A monster on
        // step 3 and 0.5 away scores 2999.5, ahead of one on step 2 and 0.1 away at 1999.9.
        Transform next = mp.route[System.Math.Min(mp.step, mp.route.Count - 1)];
        return mp.step * 1000 - Vector3.Distance(mp.transform.position, next.position);
    }

    public BasicsUnitController GetUnitController(CampType campType)
    {
        // The cast gives both branches of the conditional the shared base type.
        return campType == CampType.玩家 ? (BasicsUnitController)playerController : computerController;
    }

    public bool IsItnode(int step, int set, List<Transform> route)
    {
        //路径的起点、终点与拐角挡住击退和滚动
        if (step <= 0 || step >= route.Count)
        {
            // Steps outside the route always count as nodes.
            return true;
        }
        // Reaching the target step set is never a node.
        if (step == set)
        {
            return false;
        }
        BattleGridPreset grid = route[step].GetComponent<BattleGridPreset>();
        GameFormation formation = grid.campType == CampType.玩家 ? GlobalManager.PlayerGameFormation : GlobalManager.RivalGameFormation;
        // Co-op uses no node list, so inside the route only the start and end checks apply.
        int[] nodes = GlobalManager.gameMode == GameMode.协作 ? new int[0] : Formation(formation, Consts.MatrixsNode, Consts.HornArrayNode, Consts.MountainArrayNode);
        // The node arrays are compared against latticeID - 1.
        return nodes.Contains(grid.latticeID - 1);
    }

    public void LeaveRoom(bool flag, string userID)
    {
        if (GlobalManager.gameMode == GameMode.大乱斗)
        {
            // In 大乱斗 the leaving user is marked a loser; in other modes a true flag ends the
            // battle as a win for the player.
            gameUIController.eatChickenPanel.Losers(userID);
        }
        else if (flag)
        {
            GameFailure(true);
        }
    }

    public bool NoticeOrNot()
    {
        //联网对战中才发送（结算面板离开房间前还要发出大乱斗的失败）
        return GlobalManager.networkingStatus == NetworkingStatus.联网;
    }

    public bool PlaySound()
    {
        // Sounds closer than SOUND_INTERVAL are refused. soundTime starts at minus the interval so
        // the first call passes; a call at 1.00 passes, 1.05 is refused, and 1.12 passes.
        if (Time.time - soundTime < SOUND_INTERVAL)
        {
            return false;
        }
        soundTime = Time.time;
        return true;
    }

    public List<int> RandomElement(int callLevel, int count)
    {
        // The call level is clamped to CAL_LEVEL_MAX to pick its probability row.
        int[] probability = callProbabilitys[System.Math.Min(callLevel, Consts.CAL_LEVEL_MAX)];
        List<int> ids = new List<int>();
        for (int i = 0; i < count; i++)
        {
            int value = Random.Range(0, 100);
            int level = 0;
            // The roll walks the row's shares. With shares 60, 30 and 10, a roll of 75 passes the
            // first share, leaving 15, and stops in the second, giving level 2.
            while (value >= probability[level])
            {
                value -= probability[level];
                level++;
            }
            // Only 元素 rows with Element 0 at that level are drawn from.
            List<ElementData> elements = GameData.getAllData<ElementData>().FindAll(a => a.Element == 0 && a.Level == level + 1);
            ids.Add(elements[Random.Range(0, elements.Count)].ID);
        }
        return ids;
    }

    public int RandomElementID()
    {
        return RandomElement(callLevel, 1)[0];
    }

    public int RandomGroundID(CampType campType)
    {
        List<BattleGridPreset> grids = GetUnitController(campType).battleGridPresets.FindAll(a => a.isOpen && a.elementPreset == null);
        // 0 is returned when no open grid is free.
        return grids.Count == 0 ? 0 : grids[Random.Range(0, grids.Count)].latticeID;
    }

    public List<int> RandomSort(List<int> list)
    {
        // The shuffle is a Fisher-Yates pass on a copy, so the caller's list stays unchanged.
        List<int> ids = new List<int>(list);
        for (int i = ids.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int temp = ids[i];
            ids[i] = ids[j];
            ids[j] = temp;
        }
        return ids;
    }

    public ElementPreset RemoveGem(int battleGridID, int elementID, CampType campType, ElementPreset ep = null)
    {
        BasicsUnitController buc = GetUnitController(campType);
        BattleGridPreset grid = buc.FindGround(battleGridID);
        // The grid's element is used only if its ID matches; otherwise the passed-in element is
        // removed.
        ElementPreset gem = grid != null && grid.elementPreset != null && grid.elementPreset.ID == elementID ? grid.elementPreset : ep;
        if (gem != null)
        {
            buc.RemElement(gem);
            if (gem.battleGridPreset != null)
            {
                gem.battleGridPreset.RemElement();
            }
        }
        return gem;
    }

    public void RemoveMonster(MonsterPreset monster)
    {
        //被击杀的才计数
        if (Monsters(monster.CampType).Remove(monster) && monster.Life <= 0)
        {
            GetUnitController(monster.CampType).MonsterDeathNumber(monster.UnitCategory);
        }
    }
}
