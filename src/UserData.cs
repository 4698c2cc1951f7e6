/*
 * Holds the player's saved profile: currencies, scroll inventory and equipped scroll slots,
 * formation tile bonuses, and combat, usage, currency and advertising records, along with the
 * lookups and updates performed on them. Several counts (gold, diamonds, tickets, scroll numbers,
 * spirit bonus level and value) are stored XORed with a fresh random key on each set, so the
 * stored field never holds the plain number while the getter returns it. Record lists are searched
 * linearly by an enum key: finders return the first match or null, and savers change matching
 * entries but never add new ones. The daily and weekly refresh methods zero the period counters
 * that the save methods increment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 用户信息
/// </summary>
public class UserData
{
    /// <summary>
    /// 金币记录
    /// </summary>
    public int[] GetGoldCoins = new int[3];
    /// <summary>
    /// 玩家段位
    /// </summary>
    public int Rank { get; set; }
    /// <summary>
    /// 头像地址
    /// </summary>
    public string HeadImgUrl { get; set; }
    /// <summary>
    /// 每日任务
    /// </summary>
    public List<int> DailyTasks = new List<int>();
    /// <summary>
    /// 卷轴数据
    /// </summary>
    public List<ScrollUIData> scrollDatas = new List<ScrollUIData>();
    /// <summary>
    /// 装备卷轴是否加载
    /// </summary>
    public int[] EquiScrollState = { 1, 0, 0, 0, 0 };
    /// <summary>
    /// 装备卷轴ID
    /// </summary>
    public int[] EquiScrollID = new int[5];
    /// <summary>
    /// 装备卷轴数量
    /// </summary>
    public int[] EquiScrollNumber = new int[5];
    /// <summary>
    /// 解锁阵
    /// </summary>
    public int[] FormationUnlocking = { 1, 0, 0 };
    /// <summary>
    /// 方阵增加
    /// </summary>
    public int[] SquareAdds = new int[28];
    /// <summary>
    /// 犄角阵增加
    /// </summary>
    public int[] HornAdds = new int[28];
    /// <summary>
    /// 山型阵增加
    /// </summary>
    public int[] MountainAdds = new int[28];
    /// <summary>
    /// 魔塔关卡选择ID
    /// </summary>
    public int[] MagicTowerChoiceIds = new int[10];
    /// <summary>
    /// 精灵加成记录
    /// </summary>
    public List<SpiritBonus> SpiritBonusSet = new List<SpiritBonus>();
    /// <summary>
    /// 地块加成记录
    /// </summary>
    public List<GroundBonus> GroundBonusSet = new List<GroundBonus>();
    /// <summary>
    /// 结算宝箱奖励ID
    /// </summary>
    public int[] SettlementBoxS = new int[4];
    /// <summary>
    /// 布局记录数据
    /// </summary>
    public List<RecordData> recordDatas = new List<RecordData>();
    /// <summary>
    /// 战斗记录数据
    /// </summary>
    public List<CombatRecordData> combatRecordDatas = new List<CombatRecordData>();
    /// <summary>
    /// 使用记录数据
    /// </summary>
    public List<UsageRecordData> usageRecordDatas = new List<UsageRecordData>();
    /// <summary>
    /// 货币记录数据
    /// </summary>
    public List<CurrencyRecordData> currencyRecordDatas = new List<CurrencyRecordData>();
    /// <summary>
    /// 广告冷却数据
    /// </summary>
    public List<AdvertisingCooling> advertisingCoolings = new List<AdvertisingCooling>();

    /// <summary>
    /// Sets the defaults for a new profile. The three date fields start equal, so AreYouMember and
    /// AreYouMonthlyCard report false until MedalDate or MonthlyCardTime is raised above CheckTime.
    /// </summary>
    public UserData()
    {
        ID = 0;
        Language = LanguageCategory.ChineseSimplified;
        PlayerIcon = "007";
        PlayerName = "";
        PlayerLevel = 0;
        // Assigning through the properties stores each starting currency masked with a new key,
        // the same path later values take.
        PlayerGold = 0;
        PlayerDiamonds = 0;
        PlayerTicket = 0;
        IsMusic = 1;
        IsSound = 1;
        Novice = 1;
        SignIn = 0;
        Rank = 1000;
        NoviceCouresPlay = 1;
        CurrentGameFormation = GameFormation.方阵;
        CheckTime = 20210101;
        MedalDate = 20210101;
        MonthlyCardTime = 20210101;
        // Created here because the save and refresh methods use combatRecordDataAll without a null
        // check.
        combatRecordDataAll = new CombatRecordData();
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 语言
    /// </summary>
    public LanguageCategory Language { get; set; }

    /// <summary>
    /// 头像
    /// </summary>
    public string PlayerIcon { get; set; }
    /// <summary>
    /// 昵称
    /// </summary>
    public string PlayerName { get; set; }
    /// <summary>
    /// 等级
    /// </summary>
    public int PlayerLevel { get; set; }

    /// <summary>
    /// curGold holds the gold value XORed with curGoldKey; neither field alone is the balance.
    /// </summary>
    int curGold;
    int curGoldKey;
    /// <summary>
    /// 金币
    /// </summary>
    public int PlayerGold
    {
        get
        {
            return curGold ^ curGoldKey;
        }
        set
        {
            // Each write picks a new key from 0 to 65534 (the int overload excludes the upper
            // bound) and stores value XOR key, and reading XORs again: 100 with key 7 is stored as
            // 103 and read back as 103 XOR 7 = 100.
            curGoldKey = Random.Range(0, 65535);
            curGold = value ^ curGoldKey;
        }
    }
    /// <summary>
    /// Diamonds use the same masking as gold, with their own key.
    /// </summary>
    int curDiamond;
    int curDiamondKey;
    /// <summary>
    /// 钻石
    /// </summary>
    public int PlayerDiamonds
    {
        get
        {
            return curDiamond ^ curDiamondKey;
        }
        set
        {
            curDiamondKey = Random.Range(0, 65535);
            curDiamond = value ^ curDiamondKey;
        }
    }
    /// <summary>
    /// Tickets use the same value-and-key pair scheme as gold and diamonds.
    /// </summary>
    int curTicket;
    int curTicketKey;
    /// <summary>
    /// 兵票
    /// </summary>
    public int PlayerTicket
    {
        get
        {
            return curTicket ^ curTicketKey;
        }
        set
        {
            curTicketKey = Random.Range(0, 65535);
            curTicket = value ^ curTicketKey;
        }
    }

    #region 系统设置
    /// <summary>
    /// 是否为新手
    /// </summary>
    public int Novice { get; set; }
    /// <summary>
    /// 初级创意玩法是否游玩
    /// </summary>
    public int NoviceCouresPlay { get; set; }
    /// <summary>
    /// 是否开启音乐
    /// </summary>
    public int IsMusic { get; set; }
    /// <summary>
    /// 是否开启音效
    /// </summary>
    public int IsSound { get; set; }
    #endregion

    #region 每日签到
    /// <summary>
    /// 签到天数
    /// </summary>
    public int CheckDays { get; set; }
    /// <summary>
    /// 签到
    /// </summary>
    public int SignIn { get; set; }
    /// <summary>
    /// 签到时间
    /// </summary>
    public int SignInTime { get; set; }
    #endregion

    #region 任务
    /// <summary>
    /// 收金币记录
    /// </summary>
    /// <param name="count">数量</param>
    public void GetGoldRecord(int count)
    {
        // Index 0 is never reset, index 1 is zeroed by DailyRefreshData and index 2 by
        // WeeklyRefreshData, so the three slots hold all-time, daily and weekly gold totals.
        GetGoldCoins[0] += count;
        GetGoldCoins[1] += count;
        GetGoldCoins[2] += count;
    }
    #endregion

    #region 会员卡
    /// <summary>
    /// 是否为会员
    /// </summary>
    /// <returns>ture表示是</returns>
    public bool AreYouMember()
    {
        // Membership requires MedalDate strictly after CheckTime; equal values mean no membership.
        if (MedalDate > CheckTime) return true;
        return false;
    }
    #endregion

    #region 卷轴
    /// <summary>
    /// 同步装备卷轴数量
    /// </summary>
    public void SynchronizeScrollData()
    {
        // EquiScrollID and EquiScrollNumber are parallel five-slot arrays; a slot with ID 0 is
        // empty and skipped.
        for (int i = 0; i < EquiScrollID.Length; i++)
        {
            if (EquiScrollID[i] != 0)
            {
                // FirstOrDefault takes the first inventory entry with the slot's scroll ID.
                ScrollUIData sd = scrollDatas.FirstOrDefault(a => a.ScrollID == EquiScrollID[i]);
                // When no inventory entry matches, the slot keeps its previous count.
                if (sd != null)
                {
                    EquiScrollNumber[i] = sd.ScrollNumber;
                }
            }
        }
    }
    /// <summary>
    /// 根据卷轴ID扣除卷轴数量
    /// </summary>
    /// <param name="id">要扣除的卷轴ID</param>
    public void ConsumptionScroll(int id)
    {
        foreach (var item in scrollDatas)
        {
            if (item.ScrollID == id)
            {
                // ScrollNumber's setter masks the new count again with a fresh key.
                item.ScrollNumber--;
                // The resync copies the new count into any equipped slot that holds this scroll;
                // the break stops after the first matching entry, so duplicates are not
                // decremented.
                SynchronizeScrollData();
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// 记录布局战力值
    /// </summary>
    public int ReplicaCombatPower { get; set; }

    /// <summary>
    /// 当前阵型
    /// </summary>
    public GameFormation CurrentGameFormation { get; set; }
    #region 阵型数据
    /// <summary>
    /// 获得精灵增加值数据
    /// </summary>
    /// <param name="ID">精灵ID</param>
    /// <returns></returns>
    public SpiritBonus GetSpiritBonusSetData(int ID)
    {
        // Returns the first bonus with this ID, or null when there is none.
        foreach (var item in SpiritBonusSet)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 根据精灵ID找到精灵所有阵增加的数据
    /// </summary>
    /// <param name="ID">编号从0开始</param>
    /// <returns></returns>
    public int GetGroundBonusLevel(int ID)
    {
        int data = 0;

        // Cooperative mode always uses the square formation table, whatever formation the player
        // has chosen.
        if (GlobalManager.gameMode == GameMode.协作)
        {
            // The index is ID - 1, so IDs run from 1 to 28 for the 28-entry tables; an ID of 0 or
            // above 28 throws IndexOutOfRangeException.
            data = SquareAdds[ID - 1];
            return data;
        }

        switch (GlobalManager.PlayerGameFormation)
        {
            case GameFormation.方阵:
                data = SquareAdds[ID - 1];
                break;
            case GameFormation.犄角阵:
                data = HornAdds[ID - 1];
                break;
            case GameFormation.山型阵:
                data = MountainAdds[ID - 1];
                break;
            // An unhandled formation returns 0.
            default:
                break;
        }
        return data;
    }
    #endregion

    #region 地块加成
    /// <summary>
    /// 获得地块加成记录
    /// </summary>
    /// <returns>数据</returns>
    public List<GroundBonus> GetGroundBonusSet()
    {
        GameFormation gameFormation = GlobalManager.PlayerGameFormation;
        // The same list instance is cleared, refilled and returned on every call, so a list
        // obtained earlier changes as well.
        GroundBonusSet.Clear();
        if (GlobalManager.gameMode == GameMode.协作)
        {
            // Cooperative mode forces the square table, matching GetGroundBonusLevel.
            gameFormation = GameFormation.方阵;
        }
        switch (gameFormation)
        {
            case GameFormation.方阵:
                for (int i = 0; i < SquareAdds.Length; i++)
                {
                    // IDs are 1-based: table element 0 becomes the bonus with ID 1.
                    GroundBonus groundBonus = new GroundBonus()
                    {
                        ID = i + 1,
                        Level = SquareAdds[i]
                    };
                    GroundBonusSet.Add(groundBonus);
                }
                break;
            case GameFormation.犄角阵:
                for (int i = 0; i < HornAdds.Length; i++)
                {
                    GroundBonus groundBonus = new GroundBonus()
                    {
                        ID = i + 1,
                        Level = HornAdds[i]
                    };
                    GroundBonusSet.Add(groundBonus);
                }
                break;
            case GameFormation.山型阵:
                for (int i = 0; i < MountainAdds.Length; i++)
                {
                    GroundBonus groundBonus = new GroundBonus()
                    {
                        ID = i + 1,
                        Level = MountainAdds[i]
                    };
                    GroundBonusSet.Add(groundBonus);
                }
                break;
        }
        return GroundBonusSet;
    }
    #endregion

    #region  数据刷新
    /// <summary>
    /// 每日刷新数据
    /// </summary>
    public void DailyRefreshData()
    {
        // Zeros the daily counters in the aggregate record and in each per-mode record; weekly and
        // all-time values are kept.
        combatRecordDataAll.DailyBattlesNumber = 0;
        combatRecordDataAll.DailyHighestWave = 0;

        foreach (var item in combatRecordDatas)
        {
            item.DailyBattlesNumber = 0;
            item.DailyHighestWave = 0;
        }

        foreach (var item in usageRecordDatas)
        {
            // Usage entries lose only their daily part.
            item.DailyRecord = 0;
        }

        // Only the daily gold slot is zeroed, and the daily tasks and all layout records are
        // emptied as well.
        GetGoldCoins[1] = 0;
        DailyTasks.Clear();
        recordDatas.Clear();
    }
    /// <summary>
    /// 每周刷新数据
    /// </summary>
    public void WeeklyRefreshData()
    {
        // Does the same for the weekly counters and the weekly gold slot; daily tasks and layout
        // records are left alone.
        combatRecordDataAll.WeeklyBattlesNumber = 0;
        combatRecordDataAll.WeeklyHighestWave = 0;

        foreach (var item in combatRecordDatas)
        {
            item.WeeklyBattlesNumber = 0;
            item.WeeklyHighestWave = 0;
        }

        foreach (var item in usageRecordDatas)
        {
            item.WeeklyRecord = 0;
        }

        GetGoldCoins[2] = 0;
    }
    #endregion

    #region 刷新与会员卡时间
    /// <summary>
    /// 刷新时间
    /// </summary>
    public int CheckTime { get; set; }
    /// <summary>
    /// 会员卡时间
    /// </summary>
    public int MedalDate { get; set; }
    /// <summary>
    /// 月卡时间
    /// </summary>
    public int MonthlyCardTime { get; set; }

    #region 判断是否月卡
    /// <summary>
    /// 判断是否为月卡
    /// </summary>
    /// <returns>True表示月卡</returns>
    public bool AreYouMonthlyCard()
    {
        // Uses the same strict comparison as AreYouMember, but against MonthlyCardTime.
        if (MonthlyCardTime > CheckTime) return true;
        return false;
    }
    #endregion
    #endregion

    #region 布局记录
    /// <summary>
    /// 获得布局数据
    /// </summary>
    /// <param name="gm">模式</param>
    /// <returns>数据</returns>
    public RecordData GetRecordData(GameMode gm)
    {
        // Returns the first layout record whose replicaMode matches, or null.
        foreach (var item in recordDatas)
        {
            if (item.replicaMode == gm)
            {
                return item;
            }
        }
        return null;
    }
    #endregion

    #region 战斗记录
    /// <summary>
    /// Aggregate across all modes, updated on every SaveCombatRecordData call.
    /// </summary>
    public CombatRecordData combatRecordDataAll { get; set; }
    /// <summary>
    /// 保存战斗数据
    /// </summary>
    /// <param name="wave">波数</param>
    void SaveCombatRecordDataAll(int wave)
    {
        // Every recorded battle counts in all three periods.
        combatRecordDataAll.AllBattlesNumber++;
        combatRecordDataAll.WeeklyBattlesNumber++;
        combatRecordDataAll.DailyBattlesNumber++;

        // Each period keeps a high-water mark: with a best of 12, wave 15 raises it to 15, while
        // wave 10 leaves it at 12.
        if (combatRecordDataAll.AllHighestWave < wave)
        {
            combatRecordDataAll.AllHighestWave = wave;
        }
        if (combatRecordDataAll.WeeklyHighestWave < wave)
        {
            combatRecordDataAll.WeeklyHighestWave = wave;
        }
        if (combatRecordDataAll.DailyHighestWave < wave)
        {
            combatRecordDataAll.DailyHighestWave = wave;
        }
    }
    /// <summary>
    /// 保存战斗数据
    /// </summary>
    /// <param name="gameMode">游戏模式</param>
    /// <param name="wave">波数</param>
    public void SaveCombatRecordData(GameMode gameMode, int wave)
    {
        // The aggregate is always updated first, even when no per-mode record exists for gameMode.
        SaveCombatRecordDataAll(wave);

        // There is no break, so every entry with this mode is updated, and no entry is created
        // when none matches.
        foreach (var item in combatRecordDatas)
        {
            if (item.combatMode == gameMode)
            {
                item.AllBattlesNumber++;
                item.WeeklyBattlesNumber++;
                item.DailyBattlesNumber++;

                if (item.AllHighestWave < wave)
                {
                    item.AllHighestWave = wave;
                }
                if (item.WeeklyHighestWave < wave)
                {
                    item.WeeklyHighestWave = wave;
                }
                if (item.DailyHighestWave < wave)
                {
                    item.DailyHighestWave = wave;
                }
            }
        }
    }
    /// <summary>
    /// 获得不同模式的战斗数据
    /// </summary>
    /// <param name="gameMode">模式</param>
    /// <returns>数据</returns>
    public CombatRecordData GetCombatRecordData(GameMode gameMode)
    {
        foreach (var item in combatRecordDatas)
        {
            // Returns the first record for the mode, or null.
            if (item.combatMode == gameMode) return item;
        }
        return null;
    }
    #endregion

    #region 使用记录
    /// <summary>
    /// 保存使用玩法记录
    /// </summary>
    /// <param name="urt">戏法记录类型</param>
    /// <param name="count">保存数</param>
    public void SaveUsageRecordData(UsageRecordType urt, int count = 1)
    {
        // Adds count to every entry of this type, again without creating one.
        foreach (var item in usageRecordDatas)
        {
            if (item.usageRecordType == urt)
            {
                item.AllRecord += count;
                item.WeeklyRecord += count;
                item.DailyRecord += count;
                // HighestWave keeps the largest single count passed in: after calls with 5 and
                // then 7 it holds 7, while the totals grow by 12.
                if (item.HighestWave < count) { item.HighestWave = count; }
            }
        }
    }
    /// <summary>
    /// 获得不同类型的记录
    /// </summary>
    /// <param name="urt">类型</param>
    /// <returns>数据</returns>
    public UsageRecordData GetUsageRecordData(UsageRecordType urt)
    {
        foreach (var item in usageRecordDatas)
        {
            if (item.usageRecordType == urt)
                return item;
        }
        return null;
    }
    #endregion

    #region 货币记录
    /// <summary>
    /// 记录货币数据
    /// </summary>
    /// <param name="ct">货币类型</param>
    /// <param name="crt">货币记录类型</param>
    /// <param name="count">数量</param>
    public void SaveCurrencyRecordData(CurrencyType ct, CurrencyRecordType crt, int count)
    {
        // Adds count to every record matching both the currency type and the record type; a null
        // currencyRecords list on a matching entry throws NullReferenceException.
        foreach (var currencyRecordData in currencyRecordDatas)
        {
            if (currencyRecordData.currencyType == ct)
            {
                foreach (var currencyRecord in currencyRecordData.currencyRecords)
                {
                    if (currencyRecord.currencyRecordType == crt)
                    {
                        currencyRecord.Number += count;
                    }
                }
            }
        }
    }
    #endregion

    #region 广告冷却
    /// <summary>
    /// 通过商品类型查找以前的记录时间
    /// </summary>
    /// <param name="cc">商品类型</param>
    /// <returns>返回AdvertisingCooling</returns>
    public AdvertisingCooling GetAdvertisingCooling(CommodityCategory cc)
    {
        // Returns the first entry for the category, or null.
        foreach (var item in advertisingCoolings)
        {
            if (item.commodityCategory == cc)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 保存广告冷却数据
    /// </summary>
    /// <param name="cc">商品类型</param>
    /// <param name="dt">时间</param>
    public void SaveAdvertisingCooling(CommodityCategory cc, System.DateTime dt)
    {
        // Only an existing entry is updated; when there is no entry for cc nothing is stored, and
        // GetAdvertisingCooling keeps returning null.
        foreach (var item in advertisingCoolings)
        {
            if (item.commodityCategory == cc)
            {
                item.dateTime = dt;
                break;
            }
        }
    }
    #endregion

    #region 刷新解锁数据
    /// <summary>
    /// 刷新解锁数据
    /// </summary>
    public void RefreshUnlockData()
    {
        foreach (var item in combatRecordDatas)
        {
            // Status 1 means locked; unlocked records are skipped, so nothing here ever locks a
            // mode again.
            if (item.UnlockingStatus == 1)
            {
                // The mode row ID is the enum value plus one; its UnlockingData names the
                // prerequisite mode and the wave to beat.
                GameModeData gameModeData = GameData.getSingleData<GameModeData>((int)item.combatMode + 1);
                CombatRecordData crd = gameModeData != null ? GetCombatRecordData(gameModeData.UnlockingData.gameMode) : null;
                // A missing mode row or prerequisite record leaves the mode locked.
                if (gameModeData != null && crd != null)
                {
                    // The prerequisite's best wave must exceed the threshold: a threshold of 10
                    // unlocks at 11 but not at 10.
                    if (crd.AllHighestWave > gameModeData.UnlockingData.wave)
                    {
                        item.UnlockingStatus = 0;
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 解锁魔能技能
    /// </summary>
    /// <param name="ID">技能ID</param>
    /// <returns>是否解锁</returns>
    public bool UnlockSkill(int ID)
    {
        // Only the first bonus with this ID decides: level 5 or more unlocks, level 4 does not,
        // and an unknown ID returns false.
        foreach (var item in SpiritBonusSet)
        {
            if (item.ID == ID)
            {
                if (item.Level >= 5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }
}

/// <summary>
/// 卷轴信息
/// </summary>
public class ScrollUIData
{
    /// <summary>
    /// The scroll count is stored XORed with curScrollKey, in the same way as UserData's
    /// currencies.
    /// </summary>
    int curScroll;
    int curScrollKey;
    /// <summary>
    /// 卷轴ID
    /// </summary>
    public int ScrollID { get; set; }
    /// <summary>
    /// 卷轴图标
    /// </summary>
    public string ScrollIcon { get; set; }
    /// <summary>
    /// 卷轴名字
    /// </summary>
    public string ScrollName { get; set; }
    /// <summary>
    /// 卷轴数量
    /// </summary>
    public int ScrollNumber
    {
        get
        {
            return curScroll ^ curScrollKey;
        }
        set
        {
            curScrollKey = Random.Range(0, 65535);
            curScroll = value ^ curScrollKey;
        }
    }
}

/// <summary>
/// 精灵增加属性
/// </summary>
[System.Serializable]
public class SpiritBonus
{
    /// <summary>
    /// 精灵ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }
    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 品质
    /// </summary>
    public int Quality { get; set; }
    /// <summary>
    /// 卡牌激活状态（0表示激活 1 表示未激活）
    /// </summary>
    public int CardStatus { get; set; }
    /// <summary>
    /// 精灵加成等级
    /// </summary>
    int curLevel;
    int curLevelKey;
    /// <summary>
    /// Level and Value use the same masked storage, each with its own key that is replaced on every
    /// set.
    /// </summary>
    public int Level
    {
        get
        {
            return curLevel ^ curLevelKey;
        }
        set
        {
            curLevelKey = Random.Range(0, 65535);
            curLevel = value ^ curLevelKey;
        }
    }
    /// <summary>
    /// 增加值
    /// </summary>
    int curValue;
    int curValueKey;
    public int Value
    {
        get
        {
            return curValue ^ curValueKey;
        }
        set
        {
            curValueKey = Random.Range(0, 65535);
            curValue = value ^ curValueKey;
        }
    }
}

/// <summary>
/// 地块加成
/// </summary>
[System.Serializable]
public class GroundBonus
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 加成等级
    /// </summary>
    public int Level { get; set; }
}

/// <summary>
/// 战略布局数据
/// </summary>
public class RecordData
{
    /// <summary>
    /// 玩法模式
    /// </summary>
    public GameMode replicaMode { get; set; }
    /// <summary>
    /// 波数
    /// </summary>
    public int Wave { get; set; }
    /// <summary>
    /// 魔法等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 统帅位精灵ID
    /// </summary>
    public List<ElementPlaceData> ElementIDs { get; set; }
}

public class ElementPlaceData
{
    /// <summary>
    /// 地块ID
    /// </summary>
    public int GroundID { get; set; }
    /// <summary>
    /// 精灵ID
    /// </summary>
    public int ElementID { get; set; }
    /// <summary>
    /// 精灵组ID
    /// </summary>
    public int ElfGroupID { get; set; }

    public int[] SameGroupIDS { get; set; }
}

/// <summary>
/// 战斗数据
/// </summary>
public class CombatRecordData
{
    /// <summary>
    /// 玩法模式
    /// </summary>
    public GameMode combatMode { get; set; }
    /// <summary>
    /// 解锁状态(0表示已解锁,1表示未解锁)
    /// </summary>
    public int UnlockingStatus { get; set; }
    /// <summary>
    /// 总战斗次数
    /// </summary>
    public int AllBattlesNumber { get; set; }
    /// <summary>
    /// 周战斗次数
    /// </summary>
    public int WeeklyBattlesNumber { get; set; }
    /// <summary>
    /// 日战斗次数
    /// </summary>
    public int DailyBattlesNumber { get; set; }
    /// <summary>
    /// 总最高波数
    /// </summary>
    public int AllHighestWave { get; set; }
    /// <summary>
    /// 周最高波数
    /// </summary>
    public int WeeklyHighestWave { get; set; }
    /// <summary>
    /// 日最高波数
    /// </summary>
    public int DailyHighestWave { get; set; }
}

/// <summary>
/// 使用记录
/// </summary>
public class UsageRecordData
{
    /// <summary>
    /// 使用玩法类型
    /// </summary>
    public UsageRecordType usageRecordType { get; set; }
    /// <summary>
    /// 总记录
    /// </summary>
    public int AllRecord { get; set; }
    /// <summary>
    /// 周记录
    /// </summary>
    public int WeeklyRecord { get; set; }
    /// <summary>
    /// 日记录
    /// </summary>
    public int DailyRecord { get; set; }
    /// <summary>
    /// 最高波数
    /// </summary>
    public int HighestWave { get; set; }
}

/// <summary>
/// 货币记录数据
/// </summary>
public class CurrencyRecordData
{
    /// <summary>
    /// 货币类型
    /// </summary>
    public CurrencyType currencyType { get; set; }
    /// <summary>
    /// 货币记录
    /// </summary>
    public List<CurrencyRecord> currencyRecords { get; set; }
}

/// <summary>
/// 货币记录
/// </summary>
public class CurrencyRecord
{
    /// <summary>
    /// 货币记录类型
    /// </summary>
    public CurrencyRecordType currencyRecordType { get; set; }
    /// <summary>
    /// 数量
    /// </summary>
    public int Number { get; set; }
}

/// <summary>
/// 广告冷却数据
/// </summary>
public class AdvertisingCooling
{
    /// <summary>
    /// 商品类别
    /// </summary>
    public CommodityCategory commodityCategory { get; set; }
    /// <summary>
    /// 时间
    /// </summary>
    public System.DateTime dateTime { get; set; }
}
