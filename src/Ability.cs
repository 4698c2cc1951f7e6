/*
 * Base type for skills: a static factory reads a skill row and its category row, creates the
 * subclass named by the category's Library string through reflection, lets it fill its fields in
 * loadData, then builds the working parameter array and the formatted description. Subclasses
 * override the empty hook methods (Executive, ExecuteHurt, ExecuteWave and the rest) to act when
 * the game calls them. Cooldown is either tracked on the instance through ReleaseTime and
 * CoolingTime or handed to the releasing camp's unit controller, depending on the category's
 * cooling type. ReleaseUnit must be set before the shared-cooldown path runs.
 */
using System.Linq;
using UnityEngine;

public class Ability
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// 技能模块类型
    /// </summary>
    public AbilityCategory AbilityCategory { get; set; }
    /// <summary>
    /// 技能类型ID
    /// </summary>
    public int AbilityCategoryID { get; set; }
    /// <summary>
    /// 等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 释放单位
    /// </summary>
    public Unit ReleaseUnit { get; set; }
    /// <summary>
    /// 技能基础参数
    /// </summary>
    public object[] ParamsBase { get; set; }
    /// <summary>
    /// 技能参数
    /// </summary>
    public object[] Params { get; set; }
    /// <summary>
    /// 技能参数
    /// </summary>
    public float[] ParamsAdd { get; set; }
    /// <summary>
    /// 技能释放时间
    /// </summary>
    public float ReleaseTime { get; set; }
    /// <summary>
    /// 技能冷却时间
    /// </summary>
    public float CoolingTime { get; set; }
    /// <summary>
    /// 技能通用冷却时间
    /// </summary>
    public int UniversalCoolingTime { get; set; }
    /// <summary>
    /// 技能执行状态
    /// </summary>
    public SkillExecutionStatus SkillExecutionStatus { get; set; }
    /// <summary>
    /// 技能执行效果
    /// </summary>
    public virtual void Executive()
    {

    }
    /// <summary>
    /// 技能执行效果（含有参数怪物）
    /// </summary>
    /// <param name="target">怪物单位</param>
    public virtual void Executive(Unit target)
    {

    }
    /// <summary>
    /// 装备手动释放技能
    /// </summary>
    /// <param name="es">精灵系统</param>
    public virtual void ManualExecutive(ElementSystem es)
    {

    }
    /// <summary>
    /// 移除技能调用
    /// </summary>
    public virtual void RemoveExecutive()
    {

    }
    /// <summary>
    /// 解除技能调用
    /// </summary>
    public virtual void LiftExecutiveActive()
    {

    }
    /// <summary>
    /// 解除技能调用
    /// </summary>
    public virtual void LiftExecutivePassive(ElementPreset ep)
    {

    }
    /// <summary>
    /// 执行技能暴击调用
    /// </summary>
    public virtual void ExecuteCritical(Unit unit)
    {

    }
    /// <summary>
    /// 单位受到伤害调用
    /// </summary>
    public virtual int ExecuteHurt(Unit target, int hurt)
    {
        // Returning hurt untouched leaves damage as it is for skills without an override; an
        // override's return value replaces the amount.
        return hurt;
    }
    /// <summary>
    /// 波数加1调用
    /// </summary>
    public virtual void ExecuteWave()
    {

    }

    #region 加载技能并计算分类数值
    /// <summary>
    /// 加载技能数据
    /// </summary>
    /// <param name="ID">单品技能ID</param>
    /// <returns></returns>
    public static Ability getSingle(int ID)
    {
        // The skill row's AbilityCategoryID selects the category row, which carries the class
        // name, the description template and the parameter display types.
        AbilityData ad = GameData.getSingleData<AbilityData>(ID);
        AbilityCategoryData acd = GameData.getSingleData<AbilityCategoryData>(ad.AbilityCategoryID);
        // Library must be a type name that Type.GetType can resolve, and the created object is
        // cast to Ability, so the named type must derive from it.
        System.Type type = System.Type.GetType(acd.Library);
        var obj = System.Activator.CreateInstance(type);
        // loadData is found by name and invoked on the new object, so the concrete type's override
        // runs; it must run before RefreshAbility because that step reads ParamsBase.
        type.GetMethod("loadData").Invoke(obj, new object[] { ID });
        ((Ability)obj).RefreshAbility(acd);
        ((Ability)obj).AbilityDescription(acd);
        return (Ability)obj;
    }
    /// <summary>
    /// 加载技能数据
    /// </summary>
    /// <param name="categoryID">技能类型ID</param>
    /// <param name="level">技能等级</param>
    /// <returns></returns>
    public static Ability getSingle(int categoryID, int level)
    {
        // First throws InvalidOperationException when no row has this category and level; if
        // several rows match, the earliest in getAllData order wins.
        AbilityData skillData = GameData.getAllData<AbilityData>().Where(a => a.AbilityCategoryID == categoryID && a.Level == level).First();
        return getSingle(skillData.ID);
    }
    /// <summary>
    /// 加载技能数据
    /// </summary>
    /// <param name="ID">单技能ID</param>
    public virtual void loadData(int ID)
    {
        // Copies raw row fields only; Params, ParamsAdd and Description stay unset until getSingle
        // runs RefreshAbility and AbilityDescription, so an instance that only had loadData called
        // lacks them.
        AbilityData ad = GameData.getSingleData<AbilityData>(ID);
        this.ID = ad.ID;
        Level = ad.Level;
        AbilityCategoryID = ad.AbilityCategoryID;
        // Builds a separate AbilityCategory object from the same category row; the cooldown
        // methods below read its AbilityCoolingType and PublicCD.
        AbilityCategory = global::AbilityCategory.getSingle(ad.AbilityCategoryID);//模块数据
        ParamsBase = ad.Params;//技能参数
        UniversalCoolingTime = ad.UniversalCoolingTime;
        SkillExecutionStatus = global::SkillExecutionStatus.未执行;
    }
    /// <summary>
    /// 刷新技能数据
    /// </summary>
    void RefreshAbility(AbilityCategoryData acd)
    {
        // ParamsAdd starts as all zeros, so each Params entry equals its base value converted to
        // float: a base of 0.3 gives 0.3 + 0 = 0.3.
        ParamsAdd = new float[ParamsBase.Length];
        Params = new object[ParamsBase.Length];
        for (int i = 0; i < ParamsBase.Length; i++)
        {
            float base1 = System.Convert.ToSingle(ParamsBase[i]);
            float add = ParamsAdd[i];
            Params[i] = base1 + add;
        }
    }
    /// <summary>
    /// 升级技能数值
    /// </summary>
    /// <param name="promote">每级提升数值</param>
    /// <param name="level">当前等级</param>
    void UpgradingSkillValue(float[] promote, float level)
    {
        // Sets, rather than adds, the bonus for each slot with a nonzero step: a step of 0.05 at
        // level 3 writes 0.15, while slots whose step is 0 keep their current bonus. promote must
        // be at least as long as ParamsBase.
        for (int i = 0; i < ParamsBase.Length; i++)
        {
            if (promote[i] != 0)
            {
                ParamsAdd[i] = promote[i] * level;
            }
        }
    }
    /// <summary>
    /// 技能描述
    /// </summary>
    /// <param name="acd"></param>
    void AbilityDescription(AbilityCategoryData acd)
    {
        // With no parameters the template is used as it is, without formatting.
        if (Params.Length != 0)
        {
            // The argument array is sized from ParameterType while the loop walks Params, so
            // ParameterType needs at least as many entries as Params; any extra slots stay null.
            object[] objs1 = new object[acd.ParameterType.Length];
            for (int i = 0; i < Params.Length; i++)
            {
                if (acd.ParameterType[i] == 1)
                {
                    // Type 1 marks a ratio shown as a whole percentage: 0.25 becomes 25 and then
                    // the string 25%.
                    objs1[i] = (System.Convert.ToSingle(Params[i]) * 100).ToString("f0") + "%";
                }
                else
                {
                    objs1[i] = System.Convert.ToSingle(Params[i]);
                }
            }
            // Each {n} placeholder in the category template takes the n-th converted parameter.
            Description = string.Format(acd.Description, objs1);
        }
        else
        {
            Description = acd.Description;
        }
    }
    #endregion

    #region 技能冷却判断
    /// <summary>
    /// 判断技能冷却条件是否满足（计算技能冷却以及公共技能冷却）
    /// </summary>
    /// <returns>返回结果</returns>
    public bool TotalObtainCoolingResults()
    {
        // Only the two cooling types handled here can report ready; any other type falls through
        // to false.
        switch (AbilityCategory.AbilityCoolingType)
        {
            case AbilityCoolingType.私有冷却:
                // Ready once strictly more than CoolingTime seconds have passed: released at 10
                // with a 3 second cooldown, it is ready at 13.1 but not at 13. A fresh instance
                // has both values at 0, so it is ready as soon as game time is above zero.
                if (Time.time - ReleaseTime > CoolingTime)
                {
                    return true;
                }
                break;
            case AbilityCoolingType.公有冷却:
                // Shared cooldown lives in the releasing camp's controller, indexed by PublicCD; a
                // remaining value of zero or less means ready.
                if (PresetControl.pc.gc.GetUnitController(ReleaseUnit.CampType).AbilityCoolingTimes[AbilityCategory.PublicCD] <= 0)
                {
                    return true;
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// 技能冷却
    /// </summary>
    /// <param name="value">冷却时间</param>
    public void TotalSkillCooling(float value)
    {
        switch (AbilityCategory.AbilityCoolingType)
        {
            case AbilityCoolingType.私有冷却:
                // Stores the release moment and duration that the private branch of
                // TotalObtainCoolingResults compares against.
                ReleaseTime = Time.time;
                CoolingTime = value;
                break;
            case AbilityCoolingType.公有冷却:
                // The cast truncates toward zero, so a value of 2.7 is passed as 2.
                PresetControl.pc.gc.GetUnitController(ReleaseUnit.CampType).UsingSkills(AbilityCategory.PublicCD, (int)value);
                break;
        }
    }
    #endregion
}
