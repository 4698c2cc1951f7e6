using System.Collections.Generic;
public class AbilityCategoryData {

    /// <summary>
    /// 技能ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 技能标题
    /// </summary>
    public string Title { set; get; }

    /// <summary>
    /// 技能图标
    /// </summary>
    public string Icon { set; get; }

    /// <summary>
    /// 技能描述
    /// </summary>
    public string Description { set; get; }

    /// <summary>
    /// 技能库
    /// </summary>
    public string Library { set; get; }

    /// <summary>
    /// 触发场景
    /// </summary>
    public TriggerScene[] TriggerScene { set; get; }

    /// <summary>
    /// 参数类型
    /// </summary>
    public int[] ParameterType { set; get; }

    /// <summary>
    /// 可叠加数量
    /// </summary>
    public int Superposition { set; get; }

    /// <summary>
    /// 公共CD
    /// </summary>
    public int PublicCD { set; get; }

    /// <summary>
    /// 效果动画
    /// </summary>
    public string[] EffectAnimation { set; get; }

    /// <summary>
    /// 时长刷新
    /// </summary>
    public int[] BuffRefresh { set; get; }

    /// <summary>
    /// 冷却提示
    /// </summary>
    public int CoolingTips { set; get; }

    /// <summary>
    /// 冷却时间
    /// </summary>
    public int CoolingCD { set; get; }

    /// <summary>
    /// 技能音效
    /// </summary>
    public SkillSoundCategory[] SkillSoundCategory { set; get; }

    /// <summary>
    /// 技能音效种类
    /// </summary>
    public SkillSoundCategoryEffect[] SkillSoundCategoryEffect { set; get; }

    /// <summary>
    /// 技能释放类型
    /// </summary>
    public SkillReleaseCategory SkillReleaseCategory { set; get; }

    /// <summary>
    /// 技能冷却
    /// </summary>
    public AbilityCoolingType AbilityCoolingType { set; get; }

    /// <summary>
    /// 自动释放类型
    /// </summary>
    public AutoReleaseType AutoReleaseType { set; get; }
}
public class AbilityData  {

    /// <summary>
    /// 技能数据ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 技能类别ID
    /// </summary>
    public int AbilityCategoryID { set; get; }

    /// <summary>
    /// 等级
    /// </summary>
    public int Level { set; get; }

    /// <summary>
    /// 参数
    /// </summary>
    public object[] Params { set; get; }

    /// <summary>
    /// 详细描述
    /// </summary>
    public string Description { set; get; }

    /// <summary>
    /// 全局冷却时间
    /// </summary>
    public int UniversalCoolingTime { set; get; }
}
public class BattleRewardData  {

    /// <summary>
    /// ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 任务标题
    /// </summary>
    public string TaskTitle { set; get; }

    /// <summary>
    /// 任务数量
    /// </summary>
    public int TaskNumber { set; get; }

    /// <summary>
    /// 任务类型
    /// </summary>
    public TaskType TaskType { set; get; }

    /// <summary>
    /// 守护者任务
    /// </summary>
    public int GuardianMission { set; get; }

    /// <summary>
    /// 金币数量
    /// </summary>
    public int GoldNumber { set; get; }

    /// <summary>
    /// 钻石数量
    /// </summary>
    public int DiamondsNumber { set; get; }
}
public class BossData {

    /// <summary>
    /// ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { set; get; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { set; get; }

    /// <summary>
    /// 技能
    /// </summary>
    public int Ability { set; get; }
}
public class ElementData {

    /// <summary>
    /// ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { set; get; }

    /// <summary>
    /// 元素代号
    /// </summary>
    public string Code { set; get; }

    /// <summary>
    /// 元素图标
    /// </summary>
    public string Icon { set; get; }

    /// <summary>
    /// 元素系
    /// </summary>
    public int[] ElementSystem { set; get; }

    /// <summary>
    /// 元素能力
    /// </summary>
    public int Element { set; get; }

    /// <summary>
    /// 技能数组
    /// </summary>
    public int[] AbilityIds { set; get; }

    /// <summary>
    /// 等级
    /// </summary>
    public int Level { set; get; }

    /// <summary>
    /// 攻击力
    /// </summary>
    public int Attack { set; get; }

    /// <summary>
    /// 子弹速度
    /// </summary>
    public int BulletSpeed { set; get; }

    /// <summary>
    /// 攻击速度
    /// </summary>
    public float AttackSpeed { set; get; }

    /// <summary>
    /// 攻击策略
    /// </summary>
    public AttackStrategy AttackStrategy { set; get; }

    /// <summary>
    /// 精灵ID
    /// </summary>
    public int ElfID { set; get; }

    /// <summary>
    /// 精灵组ID
    /// </summary>
    public int ElfGroupID { set; get; }

    /// <summary>
    /// 相同组ID合集
    /// </summary>
    public int[] SameGroupIDS { set; get; }

    /// <summary>
    /// 技能谱
    /// </summary>
    public string AbilityAvailableIcon { set; get; }
}
public class ElvesData {

    /// <summary>
    /// ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 元素ID
    /// </summary>
    public int[] ElementIDs { set; get; }

    /// <summary>
    /// 公式ID
    /// </summary>
    public int FormulaID { set; get; }

    /// <summary>
    /// 组ID
    /// </summary>
    public int GroupID { set; get; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { set; get; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { set; get; }

    /// <summary>
    /// 种族
    /// </summary>
    public int Race { set; get; }

    /// <summary>
    /// 品质
    /// </summary>
    public int Quality { set; get; }

    /// <summary>
    /// 特性
    /// </summary>
    public int Features { set; get; }

    /// <summary>
    /// 技能使用
    /// </summary>
    public string[] UsingSkill { set; get; }

    /// <summary>
    /// 搭配方案ID
    /// </summary>
    public int[] CollocationIDs { set; get; }

    /// <summary>
    /// 宣言
    /// </summary>
    public string Slogan { set; get; }

    /// <summary>
    /// 初始值
    /// </summary>
    public int Initial { set; get; }
}
public class FormulaData {

    /// <summary>
    /// 公式ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 合成公式ID
    /// </summary>
    public int[] CompositionFormulaID { set; get; }

    /// <summary>
    /// 合成公式名
    /// </summary>
    public string[] CompositionFormulaName { set; get; }

    /// <summary>
    /// 合成魔塔ID
    /// </summary>
    public int[] SyntheticMagicTowerID { set; get; }

    /// <summary>
    /// 合成魔塔名
    /// </summary>
    public string[] SyntheticMagicTowerName { set; get; }

}
public class GameModeData {

    /// <summary>
    /// 游戏模式ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 游戏模式标题
    /// </summary>
    public string Title { set; get; }

    /// <summary>
    /// 模式启用
    /// </summary>
    public int Enable { set; get; }

    /// <summary>
    /// 奖励种类
    /// </summary>
    public RewardType[] RewardTypes { set; get; }

    /// <summary>
    /// 描述
    /// </summary>
    public string[] Description { set; get; }

    /// <summary>
    /// 记录数据
    /// </summary>
    public int RecordData { set; get; }

    /// <summary>
    /// 召唤类别
    /// </summary>
    public CallCreateCategory CallCreateCategory { set; get; }

    /// <summary>
    /// 怪物生命比值
    /// </summary>
    public float MonsterHealth { set; get; }

    /// <summary>
    /// 攻击加成比值
    /// </summary>
    public float ADBuff { set; get; }

    /// <summary>
    /// 排行榜标签
    /// </summary>
    public string LeaderboardLabel { set; get; }

    /// <summary>
    /// 解锁数据
    /// </summary>
    public UnlockingData UnlockingData { set; get; }

    /// <summary>
    /// 奖励领取数据
    /// </summary>
    public RewardCollectionCategory RewardCollectionCategory { set; get; }

    /// <summary>
    /// 防守失败奖励
    /// </summary>
    public List<ModelReward> FailureReward { set; get; }

    /// <summary>
    /// 等于-20的奖励数据
    /// </summary>
    public List<ModelReward> ModelRewardS { set; get; }
}
public class ModelReward {

    /// <summary>
    /// 波数
    /// </summary>
    public int wave { set; get; }

    /// <summary>
    /// 奖励类型
    /// </summary>
    public RewardType[] rewardTypes { set; get; }

    /// <summary>
    /// 奖励数量
    /// </summary>
    public int[] rewardNumbers { set; get; }
}
public class UnlockingData {

    /// <summary>
    /// 解锁状态
    /// </summary>
    public int lockState { set; get; }

    /// <summary>
    /// 波数
    /// </summary>
    public int wave { set; get; }

    /// <summary>
    /// 游戏模式
    /// </summary>
    public GameMode gameMode { set; get; }

    /// <summary>
    /// 描述
    /// </summary>
    public string description { set; get; }
}
public class MonsterAbilityData {

    /// <summary>
    /// 怪物技能ID
    /// </summary>
    public int ID { set; get; }

    /// <summary>
    /// 怪物技能标题
    /// </summary>
    public string Title { set; get; }

    /// <summary>
    /// 怪物技能图标
    /// </summary>
    public string Icon { set; get; }

    /// <summary>
    /// 传送门
    /// </summary>
    public int[] MatrixsReleaseID { set; get; }

    /// <summary>
    /// 号角
    /// </summary>
    public int[] HornReleaseID { set; get; }

    /// <summary>
    /// 大山
    /// </summary>
    public int[] MountainReleaseID { set; get; }

    /// <summary>
    /// 协作
    /// </summary>
    public int[] CollaborativeReleaseID { set; get; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Description { set; get; }

    /// <summary>
    /// 参数
    /// </summary>
    public object[] Params { set; get; }

    /// <summary>
    /// 技能库
    /// </summary>
    public string Library { set; get; }
}
