/*
 * Holds the game's fixed tuning values as public static fields that other code reads without an
 * instance. They cover board cell indices for each formation and for the seven-by-seven
 * collaborative board, summon rates and limits, timers, rewards, rich-text colour tags and UI tip
 * strings. The arrays are static but not readonly, so code that writes into one changes it for
 * every later reader for the rest of the run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Consts
{
    /// <summary>
    /// Seven times four gives 28 cells, and every index in LatticeAlways, Matrixs, HornArray and
    /// MountainArray lies in 0 to 27.
    /// </summary>
    public static int[] LatticeData = { 7, 4 };

    //所有情况下占据的格子
    public static int[] LatticeAlways = { 21, 27 };

    /// <summary>
    /// Entries are where the Matrixs sequence switches between steps of ±7 and ±1. The sequence
    /// goes 21, 14, 7, 0 by −7, then 0 to 6 by +1, then 6, 13, 20, 27 by +7, so the switches fall
    /// on 0 and 6.
    /// </summary>
    public static int[] MatrixsNode = { 0, 6, };
    public static int[] HornArrayNode = { 7, 8, 9, 5, 12, 13 };
    /// <summary>
    /// The same rule holds on MountainArray, where the step changes at 0 (−7 to +1), 2 (+1 to +7),
    /// 16 (+7 to +1), 18 (+1 to −7), 4 (−7 to +1) and 6 (+1 to +7).
    /// </summary>
    public static int[] MountainArrayNode = { 0, 2, 16, 18, 4, 6 };

    /// <summary>
    /// Each of the three sequences starts at 21 and ends at 27, the two cells in LatticeAlways, and
    /// moves by 1 or 7 between neighbours. Matrixs and HornArray hold 13 cells and MountainArray
    /// holds 17.
    /// </summary>
    public static int[] Matrixs = { 21, 14, 7, 0, 1, 2, 3, 4, 5, 6, 13, 20, 27 };
    public static int[] HornArray = { 21, 14, 7, 8, 1, 2, 3, 4, 5, 12, 13, 20, 27 };
    public static int[] MountainArray = { 21, 14, 7, 0, 1, 2, 9, 16, 17, 18, 11, 4, 5, 6, 13, 20, 27 };

    public const int CooperationPackage = 4;

    /// <summary>
    /// Seven by seven gives 49 cells, numbered 0 to 48.
    /// </summary>
    public static int[] CollaborativeLatticeData = { 7, 7 };
    /// <summary>
    /// CollaborativeArray (19 cells), CollaborativeEnemy (15) and CollaborativePlayer (15) together
    /// cover 0 to 48, each cell exactly once.
    /// </summary>
    public static int[] CollaborativeArray = { 0, 6, 7, 13, 14, 20, 21, 22, 23, 24, 25, 26, 27, 28, 34, 35, 41, 42, 48 };
    public static int[] CollaborativeEnemy = { 15, 16, 17, 18, 19, 8, 9, 10, 11, 12, 1, 2, 3, 4, 5 };
    public static int[] CollaborativePlayer = { 29, 30, 31, 32, 33, 36, 37, 38, 39, 40, 43, 44, 45, 46, 47 };
    /// <summary>
    /// Both routes have ten cells, share their last seven (21 to 27) and use only cells from
    /// CollaborativeArray. The enemy route starts at 0 and the player route at 42.
    /// </summary>
    public static int[] CollaborativeRouteEnemy = { 0, 7, 14, 21, 22, 23, 24, 25, 26, 27 };
    public static int[] CollaborativeRoutePlayer = { 42, 35, 28, 21, 22, 23, 24, 25, 26, 27 };

    //阵型包含用来放置元素的格子
    public static int[] MatrixsLatticeIDS = { 9, 10, 11, 12, 13, 16, 17, 18, 19, 20, 23, 24, 25, 26, 27 };

    //初始召唤次数
    public const int CALLS_NUMBER_BASE = 3;
    //初始召唤等级
    public const int INITIAL_CALL_LEVEL = 0;
    //召唤次数最大值
    public const int SUMMON_COUNT_MAX = 3;
    //召唤CD,多少秒增加1次召唤额度
    public const float SUMMON_Time = 5;
    //召唤等级的最大值
    public const int CAL_LEVEL_MAX = 7;
    //召唤等级升级的基础数量
    public const int UPGRADE_BASE_QUANTITY = 10;

    /// <summary>
    /// This is the same distance as GRID_DISTANCE below, kept once as a float and once as an int.
    /// </summary>
    public const float SKILL_GRID_DISTANCE = 145f;
    public const float GATHERING_TIME = 0.5f;
    public const float DEGRADE_CD = 20f;
    public const int GRID_DISTANCE = 145;

    //各个召唤等级的间隔时间
    public static float[] CAL_LEVEL_INTERVAL = { 60, 60, 65, 65, 70, 70, 70 };

    //召唤概率 0 1 2 3 4
    public static int[] ElementCallProbability0 = { 90, 10, 0, 0, 0 };
    /// <summary>
    /// Each row, including row 0 above, sums to 100, so an entry reads as a percentage for tiers 0
    /// to 4. The eight rows match summon levels INITIAL_CALL_LEVEL to CAL_LEVEL_MAX, while
    /// CAL_LEVEL_INTERVAL has seven entries, one fewer.
    /// </summary>
    public static int[] ElementCallProbability1 = { 80, 15, 5, 0, 0 };
    public static int[] ElementCallProbability2 = { 65, 22, 10, 3, 0 };
    public static int[] ElementCallProbability3 = { 55, 25, 15, 5, 0 };
    public static int[] ElementCallProbability4 = { 44, 30, 18, 8, 0 };
    public static int[] ElementCallProbability5 = { 22, 38, 26, 12, 2 };
    public static int[] ElementCallProbability6 = { 15, 30, 35, 15, 5 };
    public static int[] ElementCallProbability7 = { 10, 20, 40, 22, 8 };

    //转盘槽位的奖励金币
    public static int[] ReelSlotGold = { 500, 10000, 30000, 90000 };

    //登录提示
    public static string[] LoginTips = {
        "虚空大领主的技能：封禁玩家的“召唤元素”技能，持续7秒。封禁时，该按钮不可点击，不可充能，直到持续时间结束，或该首领进入传送遗迹或被击杀",
        "虚空禁锢者的技能：封印玩家放置区一个元素或精灵。被封印的元素或精灵不能攻击、施法和操作，直到该首领被击杀或进入传送遗迹",
        "虚空掠夺者的技能：随机吸收玩家放置区的一个元素，并回复自身1/3的最大血量。如果玩家放置区没有元素可被吸收，则首领暴怒，回复自身1/2的最大血量",
        "虚空召唤者的技能：施放后，会从虚空之门召唤出5只喽啰和1只精英",
        "虚空纠结者的技能：将玩家所有已放置的元素和精灵进行位置随机变换",
        "快速施法：双击该精灵可以快速施放其主动技能",
        "快速合成：双击符合合成公式的元素，可以在其位置快速合成精灵",
        "快速升级元素：召唤区的元素可以直接拖拽至放置区同名同等级元素上升级",
        "召唤区元素点击可以随机出现在放置区，拖拽至放置区则实现特定位置摆放",
        "首领出现后，会吸收场上所有未被击杀的怪物，得到血量的增长",
        "虚空大领主的技能：封禁玩家的“召唤元素”技能，持续7秒。封禁时，该按钮不可点击，不可充能，直到持续时间结束，或该首领进入传送遗迹或被击杀",
        "虚空禁锢者的技能：封印玩家放置区一个元素或精灵。被封印的元素或精灵不能攻击、施法和操作，直到该首领被击杀或进入传送遗迹",
        "虚空掠夺者的技能：随机吸收玩家放置区的一个元素，并回复自身1/3的最大血量。如果玩家放置区没有元素可被吸收，则首领暴怒，回复自身1/2的最大血量",
        "虚空召唤者的技能：施放后，会从虚空之门召唤出5只喽啰和1只精英",
        "虚空纠结者的技能：将玩家所有已放置的元素和精灵进行位置随机变换",
        "快速施法：双击该精灵可以快速施放其主动技能",
        "快速合成：双击符合合成公式的元素，可以在其位置快速合成精灵",
        "快速升级元素：召唤区的元素可以直接拖拽至放置区同名同等级元素上升级",
        "召唤区元素点击可以随机出现在放置区，拖拽至放置区则实现特定位置摆放",
        "首领出现后，会吸收场上所有未被击杀的怪物，得到血量的增长",
        "注意，怪物存活时间过长，则会进入“虚空逃遁”状态，移动速度每秒都会增长",
        "对怪物的减速效果不会叠加，只有最大值会生效",
        "同名光环效果并不会叠加",
        "游戏进度保存后，可以在局外更改每组上场的精灵，继续游戏时，会以新组合出现",
        "游戏进度每天零点清空",
        "战斗力跟玩家解锁的精灵数量、获得的精灵卡片数量、阵型升级情况，以及游戏次数有关"
    };

    public const string Platform = "BanDe";
    //版本号
    public const string Version = "1.0.0.004";
    /// <summary>
    /// These are parallel seven-entry arrays: index i gives the gold and the diamonds for the same
    /// slot.
    /// </summary>
    public static int[] SignRewardGold = { 100, 200, 300, 400, 500, 600, 700 };
    public static int[] SignRewardDiam = { 20, 20, 20, 20, 20, 30, 50 };

    //精灵技能-拖拽
    public static int[] DragSelectID = { 20, 26, 36, 40, 47, 54 };

    //消耗品-一键清除
    public static int[] CLEAR_SCROLL_IDS = { 1, 11, 12, 13, 14, 15, 17, 18 };

    //方阵边角施法格子
    public static int[] SQUARE_CORNER_CASTING = { 0, 6, 27 };
    //犄角边角施法格子
    public static int[] HORN_CORNER_CASTING = { 7, 5, 27 };
    //山形边角施法格子
    public static int[] MOUNTAIN_CORNER_CASTING = { 0, 2, 16, 18, 4, 5, 27 };
    //方阵精细施法格子
    public static int[] SQUARE_NODE_CASTING = { 7, 0, 2, 3, 4, 5, 6, 20, 27 };
    //犄角精细施法格子
    public static int[] HORN_NODE_CASTING = { 7, 3, 4, 5, 20, 27 };
    //山形精细施法格子
    public static int[] MOUNTAIN_NODE_CASTING = { 7, 0, 2, 16, 18, 4, 6, 20, 27 };

    public const int ScrollDiamonds = 500;
    public const int ScrollGroup = 5;

    //精灵突破的等级限制
    public const int SPRITE_UPPER_LEVEL_LIMIT = 11;

    //元素、精灵消失时间
    public const float DISAPPERARANCE_TIME = 2;
    //商店打折
    public const float DISCOUNT = 9;
    public const float BASIC_CRITICAL_HIT = 2.5f;
    //双击的触发间隔时间
    public const float DOUBLE_CLICK_THE_INTERVAL = 0.3f;

    /// <summary>
    /// This is an opening rich-text colour tag only, so text that uses it needs a matching closing
    /// colour tag for Unity UI rich text.
    /// </summary>
    public const string CLICK_COLOR = "<color=#00FFD8FF>";

    //元素字体颜色
    public static string[] ELEMENT_COLORS = {
        "<color=#A0F8E2FF>",
        "<color=#E55037FF>",
        "<color=#BB3DE0FF>",
        "<color=#FECE28FF>" ,
        "<color=#42B1FFFF>",
        "<color=#E78D0DFF>"
    };

    //血量增长上限
    public const int LIMIT_WAVE = 105;
    public const float LIMIT_ADD = 0.2f;
    //体育竞赛的滚轮计时
    public const float INIT_SPORTS_SCROLLCOOLING = 60;
    //镜像的IDS
    public static int[] MirrorScrollIDS = { 6, 7 };

    //精灵解锁时创建元素的生成偏差值
    public const float MONSTER_INITIAL_CREATION_DEVIATION = -70;
    //离开游戏界面的停留时间
    public const float TIME_TEMPORARY_DEPARTURES = 10;
    //战斗服务器
    public const bool COMBAT_SERVER = false;

    /// <summary>
    /// Eleven colour strings in #RRGGBBAA form, without the rich-text wrapper that ELEMENT_COLORS
    /// uses.
    /// </summary>
    public static string[] MapColorion = { "#7AAFFFFF", "#FFFFCDFF", "#FFEDA1FF", "#FEDA79FF", "#FEB14EFF", "#FF8C3CFF", "#FA4F29FF", "#E4191CFF", "#BF002AFF", "#810027FF", "#64000BFF" };

    //解锁光灵球等级限制
    public const int MAGIC_TOWER_LEVEL_MAX = 3;

    //生命值上限
    public const int PLAYER_HP_COUNT = 3;

    //阵型提示
    public static string[] FormationPrompt = { "密集防守，适合大多数战斗场景，注意，协作模式仅能使用方形阵",
                                               "两个特殊的进攻格子，与主阵型成犄角之势，注意，协作模式不能使用该阵型",
                                               "怪物行走路径最长，但可供使用的攻击格数也最少，注意，协作模式不能使用该阵型"};

    //阵型等级限制
    public const int FORMATION_LEVEL_LIMIT = 200;
    //阵型升级消耗
    public const int FORMATION_UPGRADE_CONSUMPTION = 200;

    //怪物施法模拟施法时间 单位秒
    public const float MONSTER_SKILL_CASTING_TIME = 2f;
    //长按时间 单位秒
    public const float LONG_PRESS_TIME = 1f;

    public const int COMMON_NODE = 4;

    public const int EncryptionMultiple = 2;

    //游戏ID
    public const string GAME_ID = "elementelvestd";

    //服务器域名或IP地址
    public const string SERVER_HOST = "game-server.example";

    public const int RANK_VERSION = 2;

    public const string DeviceType = "Android";

    public const string FIGHTING_CAPACITY = "FightingCapacity";
    public const string COPY_FIGHTING_CAPACITY = "FightingStrength";
}
