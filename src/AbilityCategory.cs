/// <summary>
/// 技能模块数据
/// </summary>
public class AbilityCategory
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }
    /// <summary>
    /// 技能说明
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// 触发场景
    /// </summary>
    public TriggerScene[] TriggerScene { get; set; }
    /// <summary>
    /// 技能叠加
    /// </summary>
    public int Superposition { get; set; }
    /// <summary>
    /// 公用CD
    /// </summary>
    public int PublicCD { get; set; }
    /// <summary>
    /// 技能触发播放动画
    /// </summary>
    public string[] EffectAnimation { get; set; }
    /// <summary>
    /// 技能刷新的Buff
    /// </summary>
    public int[] BuffRefresh { get; set; }
    /// <summary>
    /// 冷却提示
    /// </summary>
    public int CoolingTips { get; set; }
    /// <summary>
    /// 技能冷却CD
    /// </summary>
    public int CoolingCD { get; set; }
    /// <summary>
    /// 技能释放分类
    /// </summary>
    public SkillReleaseCategory SkillReleaseCategory { get; set; }
    /// <summary>
    /// 技能音效分类
    /// </summary>
    public SkillSoundCategory[] SkillSoundCategory { get; set; }
    /// <summary>
    /// 技能音效每个音效分类
    /// </summary>
    public SkillSoundCategoryEffect[] SkillSoundCategoryEffect { get; set; }
    /// <summary>
    /// 技能冷却类型
    /// </summary>
    public AbilityCoolingType AbilityCoolingType { get; set; }
    /// <summary>
    /// 自动释放方式
    /// </summary>
    public AutoReleaseType AutoReleaseType { get; set; }

    /// <summary>
    /// 加载技能分类数据
    /// </summary>
    /// <param name="ID">ID编号</param>
    /// <returns></returns>
    public static AbilityCategory getSingle(int ID)
    {
        AbilityCategoryData ad = GameData.getSingleData<AbilityCategoryData>(ID);
        return new AbilityCategory
        {
            ID = ad.ID,
            Title = ad.Title,
            Icon = ad.Icon,
            Description = ad.Description,
            TriggerScene = ad.TriggerScene,
            Superposition = ad.Superposition,
            PublicCD = ad.PublicCD,
            EffectAnimation = ad.EffectAnimation,
            BuffRefresh = ad.BuffRefresh,
            CoolingTips = ad.CoolingTips,
            CoolingCD = ad.CoolingCD,
            SkillReleaseCategory = ad.SkillReleaseCategory,
            SkillSoundCategory = ad.SkillSoundCategory,
            SkillSoundCategoryEffect = ad.SkillSoundCategoryEffect,
            AbilityCoolingType = ad.AbilityCoolingType,
            AutoReleaseType = ad.AutoReleaseType
        };
    }
}
