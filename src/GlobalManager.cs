/*
 * Keeps the session's shared state in static fields: the loaded UserData, the chosen mode, room
 * and formation, per-mode ad bonuses and a snapshot of the current mode's settings. Currency and
 * rank helpers change userData and, unless told not to, call saveUserData. saveUserData
 * serializes, encrypts and uploads the data through ApiManager under the user ID held in
 * PlayerPrefs. The Init methods and DataModificationReplacement append missing entries to userData
 * lists from table data and expect userData to be loaded first. SaveReplicaModeData must run
 * before GetReplicaModeData or RecordElementPlaceData, which read its snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GlobalManager
{
    public static int characterID = 0;

    public static string loadingSceneName = "Main";

    public static NetworkingStatus networkingStatus = NetworkingStatus.未联网;

    //是否是新手
    public static bool NoviceCourse = false;

    public static string OpeningTime;

    /// <summary>
    /// 离开游戏界面的停留时间
    /// </summary>
    public static int NumberTemporaryDepartures;
    /// <summary>
    /// 离开游戏界面的停留时间
    /// </summary>
    public static float TimeTemporaryDepartures;

    public static float AdvertisingTime;

    public static int roomID;
    public const string ROOM_CUSTOM_MODE = "ROOM_CUSTOM_MODE";
    public const string PLAYER_RANK = "PLAYER_RANK";
    public const string PLAYER_CUSTOM_HEAD_IMAGE = "PLAYER_CUSTOM_HEAD_IMAGE";
    public static CustomRoomEvent CustomRoomEvent;

    //精灵信息
    public static List<SpiritBonus> SpiritBonusSet = new List<SpiritBonus>();
    //格子信息
    public static List<GroundBonus> GroundBonusSet = new List<GroundBonus>();

    //得到精灵的加成集合数据
    public static SpiritBonus GetSpiritBonusSetData(int ID)
    {
        // Does a linear search of this class's SpiritBonusSet list, not the
        // userData.SpiritBonusSet that InitSpriteData fills. The first matching ID wins, and null
        // means no match.
        foreach (SpiritBonus itens in SpiritBonusSet)
        {
            if (itens.ID == ID)
            {
                return itens;
            }
        }
        return null;
    }
    //得到单个格子数据
    public static GroundBonus GetGroundBonusSetData(int ID)
    {
        // Same first-match lookup over GroundBonusSet, returning null when no entry has the ID.
        foreach (GroundBonus itens in GroundBonusSet)
        {
            if (itens.ID == ID)
            {
                return itens;
            }
        }
        return null;
    }

    public static LanguageCategory language = LanguageCategory.ChineseSimplified;
    public static GameFormation PlayerGameFormation = GameFormation.犄角阵;
    public static GameFormation RivalGameFormation = GameFormation.犄角阵;
    public static GameMode gameMode = GameMode.竞技;
    public static RoomMode roomMode = RoomMode.单人;
    //临时记录选择的光球使用的字体
    public static int[] MagicTowerChoiceIds = new int[10];
    //用来控制特殊字体显示的
    public static bool IsItStrange = false;
    //战斗的结果
    public static bool BattleResult = true;
    //深度广告数据
    public static ReplicaModeData ReplicaModeDataPar;

    //使用的IP
    public static string serverIP = "203.0.113.10";
    public static DateTime welfareTime;

    //本地服务器ID
    public static string DeviceId;

    public static ModeCategory modeCategory = ModeCategory.None;
    public static int gameTimeMultiple;

    /// <summary>
    /// Sixteen per-mode multipliers indexed by the GameMode value. SaveReplicaModeData reads the
    /// current mode's entry and resets it to 1, so a bonus lasts for one game.
    /// </summary>
    public static float[] ModeAdvertisingBonus = new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };

    public static InheritanceDatas inheritanceDatas;

    public static void loadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void loadSceneLoading(string sceneName)
    {
        // The target is stored before the switch so that its name is available once LoadingScene
        // is running.
        loadingSceneName = sceneName;
        SceneManager.LoadScene("LoadingScene");
    }

    public static UserData userData;

    public static UserData getUserData()
    {
        // Creates an empty UserData on first use, so this call always returns an object, unlike
        // reading userData directly.
        if (userData == null)
        {
            userData = new UserData();
        }
        return userData;
    }

    public static void saveUserData(UserData userData)
    {
        //记录数据
        string str = GameData.transformationData(userData);
        // An empty string means serialization failed. The upload is then skipped, but userData is
        // still replaced below. The upload uses the ID from PlayerPrefs, which is 0 if SaveUserID
        // never ran.
        if (str != "")
        {
            Debug.Log("上传数据");
            //加密
            string encryStr = GameData.EncryptionUserData(str);
            //上传数据到服务器
            ApiManager.AccountUploadUserData(GetBriefUser().UserID, encryStr);
        }
        GlobalManager.userData = userData;
    }

    //点券消耗
    public static void TicketUsageRecordData(CurrencyRecordType crt, int count, bool isSave = true)
    {
        // Unlike the gold helpers, this does nothing when no user data is loaded.
        if (userData == null)
        {
            return;
        }
        // count is signed: the balance moves by count while the record keeps its magnitude. For
        // example, count −50 records 50 and lowers PlayerTicket by 50.
        userData.SaveCurrencyRecordData(CurrencyType.点券, crt, Mathf.Abs(count));
        userData.PlayerTicket += count;
        if (isSave)
        {
            saveUserData(userData);
        }
    }

    //钻石消耗
    public static void DiamondsUsageRecordData(CurrencyRecordType crt, int count, bool isSave = true)
    {
        if (userData == null)
        {
            return;
        }
        // Same signed rule as tickets, so spending passes a negative count.
        userData.SaveCurrencyRecordData(CurrencyType.钻石, crt, Mathf.Abs(count));
        userData.PlayerDiamonds += count;
        if (isSave)
        {
            saveUserData(userData);
        }
    }

    public static void GetGoldCoinDisPlay(int count, bool isSave = true)
    {
        UserData ud = getUserData();
        if (ud == null)
        {
            return;
        }
        // Gold gained is also logged through GetGoldRecord, which ConsumeGoldCoinDisPlay below
        // does not do.
        ud.PlayerGold += count;
        ud.GetGoldRecord(count);
        if (isSave)
        {
            saveUserData(ud);
        }
    }

    public static void ConsumeGoldCoinDisPlay(int count, bool isSave = true)
    {
        UserData ud = getUserData();
        if (ud == null)
        {
            return;
        }
        // count is given as a positive amount here and is subtracted, and no record entry is
        // written.
        ud.PlayerGold -= count;
        if (isSave)
        {
            saveUserData(ud);
        }
    }

    public static void GetAttackCoinDisPlay(int count, bool isSave = true)
    {
        UserData ud = getUserData();
        if (ud == null)
        {
            return;
        }
        // Rank is clamped at 0: Rank 30 with count −50 gives −20, stored as 0. SaveUserPawer then
        // writes it back and to PlayerPrefs.
        ud.Rank += count;
        if (ud.Rank < 0)
        {
            ud.Rank = 0;
        }
        SaveUserPawer(ud.Rank);
        if (isSave)
        {
            saveUserData(ud);
        }
    }

    public static void UserSaveData()
    {
        UserData ud = getUserData();
        if (ud == null)
        {
            return;
        }
        saveUserData(ud);
    }

    //邮箱地址
    public static bool MailboxVerification(string Email)
    {
        // Returns true when Email does not match the pattern and false when it does. A null Email
        // makes Regex.IsMatch throw.
        if (!Regex.IsMatch(Email, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$"))
        {
            return true;
        }
        return false;
    }

    //初始化滚轮数据
    public static void InitScrollData()
    {
        List<ScrollData> allScrollData = GameData.getAllData<ScrollData>();
        bool found = false;
        // Runs only when the user has fewer scroll entries than the table, so a list that already
        // has as many entries gets no additions even if some IDs are absent. If this runs after
        // DataModificationReplacement, it appends again any table entry that method removed.
        if (userData != null && allScrollData != null && allScrollData.Count > 0 && userData.scrollDatas.Count < allScrollData.Count)
        {
            foreach (ScrollData item in allScrollData)
            {
                found = false;
                foreach (ScrollUIData scrollUIData in userData.scrollDatas)
                {
                    if (scrollUIData.ScrollID == item.ID)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ScrollUIData newScrollData = new ScrollUIData();
                    newScrollData.ScrollID = item.ID;
                    newScrollData.ScrollIcon = item.Icon;
                    newScrollData.ScrollName = item.Title;
                    newScrollData.ScrollNumber = 0;
                    userData.scrollDatas.Add(newScrollData);
                }
            }
        }
    }

    //初始化精灵数据
    public static void InitSpriteData()
    {
        List<ElvesData> allElvesData = GameData.getAllData<ElvesData>();
        bool found = false;
        // Uses the same count-based gate as InitScrollData, and missing elves are appended at
        // level 1.
        if (userData != null && allElvesData != null && allElvesData.Count > 0 && userData.SpiritBonusSet.Count < allElvesData.Count)
        {
            foreach (ElvesData item in allElvesData)
            {
                found = false;
                foreach (SpiritBonus spiritBonus in userData.SpiritBonusSet)
                {
                    if (spiritBonus.ID == item.ID)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    SpiritBonus newSpiritBonus = new SpiritBonus();
                    newSpiritBonus.ID = item.ID;
                    newSpiritBonus.Icon = item.Icon;
                    newSpiritBonus.Name = item.Title;
                    newSpiritBonus.Level = 1;
                    newSpiritBonus.Quality = item.Quality;
                    // Initial 1 sets Value and CardStatus to 1, and Initial 2 sets both to 0. Any
                    // other value leaves the SpiritBonus defaults.
                    switch (item.Initial)
                    {
                        case 1:
                            newSpiritBonus.Value = 1;
                            newSpiritBonus.CardStatus = 1;
                            break;
                        case 2:
                            newSpiritBonus.Value = 0;
                            newSpiritBonus.CardStatus = 0;
                            break;
                        default:
                            break;
                    }
                    userData.SpiritBonusSet.Add(newSpiritBonus);
                }
            }
        }
    }

    //数据修改补全
    public static void DataModificationReplacement()
    {
        if (userData != null)
        {
            if (userData.combatRecordDataAll == null)
            {
                userData.combatRecordDataAll = new CombatRecordData();
            }
            // Each list is filled only when it is shorter than its enum's End count. A list with
            // enough entries is not checked type by type.
            if (userData.combatRecordDatas == null || userData.combatRecordDatas.Count < (int)GameMode.End)
            {
                if (userData.combatRecordDatas == null)
                {
                    userData.combatRecordDatas = new List<CombatRecordData>();
                }
                for (int i = 0; i < (int)GameMode.End; i++)
                {
                    // Table IDs start at 1 while GameMode values start at 0, hence i + 1. A mode
                    // with no table row gets no record.
                    GameModeData gmd = GameData.getSingleData<GameModeData>(i + 1);
                    CombatRecordData crd = userData.combatRecordDatas.FirstOrDefault(a => (int)a.combatMode == i);
                    if (crd == null && gmd != null)
                    {
                        crd = new CombatRecordData();
                        crd.combatMode = (GameMode)i;
                        crd.UnlockingStatus = gmd.UnlockingData.lockState;
                        crd.AllBattlesNumber = 0;
                        crd.WeeklyBattlesNumber = 0;
                        crd.DailyBattlesNumber = 0;
                        crd.AllHighestWave = 0;
                        crd.WeeklyHighestWave = 0;
                        crd.DailyHighestWave = 0;
                        userData.combatRecordDatas.Add(crd);
                    }
                }
            }
            if (userData.usageRecordDatas == null || userData.usageRecordDatas.Count < (int)UsageRecordType.End)
            {
                if (userData.usageRecordDatas == null)
                {
                    userData.usageRecordDatas = new List<UsageRecordData>();
                }
                for (int i = 0; i < (int)UsageRecordType.End; i++)
                {
                    UsageRecordData urd = userData.usageRecordDatas.FirstOrDefault(a => (int)a.usageRecordType == i);
                    if (urd == null)
                    {
                        urd = new UsageRecordData();
                        urd.usageRecordType = (UsageRecordType)i;
                        urd.AllRecord = 0;
                        urd.WeeklyRecord = 0;
                        urd.DailyRecord = 0;
                        urd.HighestWave = 0;
                        userData.usageRecordDatas.Add(urd);
                    }
                }
            }
            if (userData.currencyRecordDatas == null || userData.currencyRecordDatas.Count < (int)CurrencyType.End)
            {
                if (userData.currencyRecordDatas == null)
                {
                    userData.currencyRecordDatas = new List<CurrencyRecordData>();
                }
                for (int i = 0; i < (int)CurrencyType.End; i++)
                {
                    CurrencyRecordData crd = userData.currencyRecordDatas.FirstOrDefault(a => (int)a.currencyType == i);
                    if (crd == null)
                    {
                        crd = new CurrencyRecordData();
                        crd.currencyType = (CurrencyType)i;
                        crd.currencyRecords = new List<CurrencyRecord>();
                        // Each new currency entry gets one zeroed CurrencyRecord for every
                        // CurrencyRecordType value, in enum order.
                        for (int j = 0; j < (int)CurrencyRecordType.End; j++)
                        {
                            CurrencyRecord cr = new CurrencyRecord();
                            cr.currencyRecordType = (CurrencyRecordType)j;
                            cr.Number = 0;
                            crd.currencyRecords.Add(cr);
                        }
                        userData.currencyRecordDatas.Add(crd);
                    }
                }
            }
            // Covers the four advertising categories, values 0 to 3. A new cooling starts at
            // DateTime.MinValue, which is what new DateTime() gives.
            if (userData.advertisingCoolings.Count < 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (userData.GetAdvertisingCooling((CommodityCategory)i) != null)
                    {
                        continue;
                    }
                    AdvertisingCooling ac = new AdvertisingCooling();
                    ac.commodityCategory = (CommodityCategory)i;
                    ac.dateTime = new DateTime();
                    userData.advertisingCoolings.Add(ac);
                }
            }
            //清理存在的一键清除道具
            if (userData.scrollDatas != null && userData.scrollDatas.Count > 0)
            {
                //UI界面
                for (int i = 0; i < userData.scrollDatas.Count; i++)
                {
                    ScrollUIData sud = userData.scrollDatas[i];
                    if (sud != null && Consts.CLEAR_SCROLL_IDS.Contains(sud.ScrollID))
                    {
                        userData.scrollDatas.Remove(sud);
                        // Stepping back after a removal makes the loop check the item that shifted
                        // into index i.
                        i--;
                    }
                }
                //装备ID
                for (int i = 0; i < userData.EquiScrollID.Length; i++)
                {
                    // EquiScrollID and EquiScrollNumber are parallel arrays indexed by slot, so
                    // both are zeroed together. This slot clearing runs only when scrollDatas has
                    // entries.
                    if (Consts.CLEAR_SCROLL_IDS.Contains(userData.EquiScrollID[i]))
                    {
                        userData.EquiScrollID[i] = 0;
                        userData.EquiScrollNumber[i] = 0;
                    }
                }
            }
            // Saves on every call while userData is loaded, which also uploads to the server, even
            // when nothing was filled in or removed.
            saveUserData(userData);
        }
    }
    // 记录玩家ID
    public static void SaveUserID(int ID)
    {
        // The keys written here, in SaveUserName and in SaveUserPawer are read back by
        // GetBriefUser.
        PlayerPrefs.SetInt("USERID", ID);
    }

    //记录玩家姓名
    public static void SaveUserName(string name)
    {
        PlayerPrefs.SetString("USERNAME", name);
    }

    // 记录玩家Power
    public static void SaveUserPawer(int power)
    {
        UserData ud = getUserData();
        if (ud == null)
        {
            return;
        }
        // Sets Rank here as well, so the field and the stored USERPOWER value stay equal.
        ud.Rank = power;
        PlayerPrefs.SetInt("USERPOWER", power);
    }

    //取值
    public static BriefUser GetBriefUser()
    {
        // Builds a new object from PlayerPrefs on every call. Keys never written give the
        // PlayerPrefs defaults, which is 0 for the ints.
        return new BriefUser
        {
            UserID = PlayerPrefs.GetInt("USERID"),
            UserName = PlayerPrefs.GetString("USERNAME"),
            UserPawer = PlayerPrefs.GetInt("USERPOWER")
        };
    }

    public static void SaveReplicaModeData(bool isContinue)
    {
        ReplicaModeData ReplicaModeDatas = new ReplicaModeData();
        // The table ID is the GameMode value plus one, as in DataModificationReplacement.
        ReplicaModeDatas.GameModeDataPar = GameData.getSingleData<GameModeData>((int)gameMode + 1);
        // Consumes the bonus: for a mode whose entry is 2, the snapshot keeps 2 and the array
        // entry returns to 1.
        ReplicaModeDatas.AdvertisingBonusPar = ModeAdvertisingBonus[(int)gameMode];
        ModeAdvertisingBonus[(int)gameMode] = 1;
        ReplicaModeDatas.IsContinuePar = isContinue;
        // Only 竞技 and 协作 are two-player, and every other mode is single-player.
        if (gameMode == GameMode.竞技 || gameMode == GameMode.协作)
        {
            ReplicaModeDatas.numberCategory = NumberCategory.双人模式;
        }
        else
        {
            ReplicaModeDatas.numberCategory = NumberCategory.单人模式;
        }
        // Expects userData to be loaded. A mode with no stored record starts from wave 0 with no
        // record attached.
        RecordData rd = userData.GetRecordData(gameMode);
        if (rd == null)
        {
            ReplicaModeDatas.PassWavePar = 0;
            ReplicaModeDatas.RecordDataPar = null;
        }
        else
        {
            ReplicaModeDatas.PassWavePar = rd.Wave;
            ReplicaModeDatas.RecordDataPar = rd;
        }
        ReplicaModeDataPar = ReplicaModeDatas;
    }

    //获取数据
    public static object GetReplicaModeData(ModeDataCategory modeDataCategory)
    {
        // ReplicaModeDataPar must already be set by SaveReplicaModeData. The values come back
        // boxed, so callers cast them to the field's type.
        switch (modeDataCategory)
        {
            case ModeDataCategory.游戏难度:
                return ReplicaModeDataPar.GameModeDataPar.MonsterHealth;
            case ModeDataCategory.人数类别:
                return ReplicaModeDataPar.numberCategory;
            case ModeDataCategory.召唤类型:
                return ReplicaModeDataPar.GameModeDataPar.CallCreateCategory;
            case ModeDataCategory.排行标签:
                return ReplicaModeDataPar.GameModeDataPar.LeaderboardLabel;
            case ModeDataCategory.模式数据:
                return ReplicaModeDataPar.GameModeDataPar;
            case ModeDataCategory.纪录数据:
                return ReplicaModeDataPar.GameModeDataPar.RecordData;

            case ModeDataCategory.广告加成:
                return ReplicaModeDataPar.AdvertisingBonusPar;
            default:
                return null;
        }
    }

    public static void RecordElementPlaceData(BasicsUnitController buc)
    {
        if (userData != null)
        {
            // Records only when the mode's RecordData flag equals 1, and the unboxing cast needs
            // that field to be an int.
            object recordFlag = GetReplicaModeData(ModeDataCategory.纪录数据);
            if (recordFlag != null && (int)recordFlag == 1)
            {
                RecordData rd = userData.recordDatas.FirstOrDefault(a => a.replicaMode == gameMode);
                // Keeps one record per mode and only raises it. A stored Wave of 5 with
                // GameControl.wave 6 gives 5 >= 5, so it stops, while wave 8 replaces it with Wave
                // 7.
                if (rd != null && rd.Wave >= GameControl.wave - 1)
                {
                    return;
                }
                // When no record exists, rd is null and List.Remove simply returns false.
                userData.recordDatas.Remove(rd);
                RecordData newRd = new RecordData();
                newRd.replicaMode = gameMode;
                newRd.Wave = GameControl.wave - 1;
                newRd.Level = GameControl.callLevel;
                newRd.ElementIDs = new List<ElementPlaceData>();
                // Only grid cells holding an element are stored, each with its cell ID and the
                // element's group data.
                foreach (BattleGridPreset itens in buc.battleGridPresets)
                {
                    if (itens.elementPreset != null)
                    {
                        ElementPlaceData epd = new ElementPlaceData();
                        epd.GroundID = itens.latticeID;
                        epd.ElementID = itens.elementPreset.ID;
                        epd.ElfGroupID = itens.elementPreset.ElfGroupID;
                        epd.SameGroupIDS = itens.elementPreset.SameGroupIDS;
                        newRd.ElementIDs.Add(epd);
                    }
                }
                userData.recordDatas.Add(newRd);
            }
        }
    }
}


/// <summary>
/// Holds an elf ID and an attack value, kept in the static inheritanceDatas field.
/// </summary>
public class InheritanceDatas
{
    public int ElfID { get; set; }
    public int Attack { get; set; }
}

/// <summary>
/// Copy of the PlayerPrefs user values made by GetBriefUser, so changing it does not write anything
/// back.
/// </summary>
public class BriefUser
{
    //玩家ID
    public int UserID { get; set; }
    //玩家姓名
    public string UserName { get; set; }
    //玩家力量值
    public int UserPawer { get; set; }

}

//深度广告数据类
public class ReplicaModeData
{
    //携带参数
    public NumberCategory numberCategory { get; set; }

    public GameModeData GameModeDataPar { get; set; }

    /// <summary>
    /// The wave of the stored record, or 0 when the mode has none.
    /// </summary>
    public int PassWavePar { get; set; }

    /// <summary>
    /// The multiplier read from ModeAdvertisingBonus before that entry was reset to 1.
    /// </summary>
    public float AdvertisingBonusPar { get; set; }

    /// <summary>
    /// The isContinue argument that was passed to SaveReplicaModeData.
    /// </summary>
    public bool IsContinuePar { get; set; }

    public RecordData RecordDataPar { get; set; }
}
