/*
 * Skill whose Executive() rolls a chance from Params[0] and, on success, arms itself and sets the
 * releaser's attack effect. The next Executive(unit) call then gives every living monster within
 * range of the hit unit a vulnerability buff with a visual effect, and clears the armed state. The
 * isStun field carries the roll between the two calls, so the buff only lands when they are called
 * in that order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能：神圣之水
/// </summary>
public class Acid : Ability
{
    /// <summary>
    /// Set by a successful roll and cleared once the area effect has been applied.
    /// </summary>
    bool isStun;
    /// <summary>
    /// 技能调用（记录攻击概率）
    /// </summary>
    public override void Executive()
    {
        // Params[0] is a probability ratio, and Random.Range with int bounds returns 1 to 100: 0.3
        // becomes 30, so rolls 1 through 30 succeed, a 30 percent chance.
        float random = System.Convert.ToSingle(Params[0]) * 100;
        if (UnityEngine.Random.Range(1, 101) <= random)
        {
            ReleaseUnit.AttackEffect = "005";
            isStun = true;
        }
    }
    /// <summary>
    /// 技能调用（添加易伤）
    /// </summary>
    /// <param name="unit">目标单位</param>
    public override void Executive(Unit unit)
    {
        PresetControl pc = PresetControl.pc;
        if (pc == null)
        {
            return;
        }
        // Without a pending successful roll nothing happens.
        if (isStun)
        {
            float scale = System.Convert.ToSingle(Params[1]);//范围
            List<MonsterPreset> ms = pc.gc.GetMonsterCollection(ReleaseUnit.CampType, false);
            if (ms != null && ms.Count > 0)
            {
                Vector3 targetPosition = unit.transform.position;
                for (int i = 0; i < ms.Count; i++)
                {
                    MonsterPreset mp = ms[i];
                    if (mp != null && mp.Life > 0)
                    {
                        Vector3 monsterPosition = mp.transform.position;
                        // The range is Params[1] grid widths: a scale of 2 reaches twice
                        // SKILL_GRID_DISTANCE from the hit unit.
                        if (Vector3.Distance(targetPosition, monsterPosition) <= Consts.SKILL_GRID_DISTANCE * scale)
                        {

                            float valueC = System.Convert.ToSingle(Params[2]);//眩晕时间
                            float valueD = System.Convert.ToSingle(Params[3]);//易伤百分比
                            AddBuff(mp, valueC, valueD);
                        }
                    }
                }
                // The sound plays once per trigger whenever the monster list is non-empty, even if
                // no monster was in range.
                ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0],
                    AbilityCategory.SkillSoundCategoryEffect[0]);
            }
            // The reset runs whether or not any monster was found, so one roll yields at most one
            // area effect.
            ReleaseUnit.AttackEffect = "";
            isStun = false;
        }
    }

    void AddBuff(Unit unit, float valueC, float valueD)
    {
        //添加Buff
        VulnerableBuff buff = new VulnerableBuff();
        buff.InitialValue();
        buff.buffCategory = global::BuffCategory.易伤;
        buff.value = valueD;
        buff.DurationTime = valueC;
        // EndTime and the effect's end time are both now plus valueC, so the buff and its visual
        // expire together: at time 50 with 2 seconds, both end at 52.
        buff.EndTime = Time.time + valueC;
        buff.ParentUnit = ReleaseUnit;
        buff.HurtUnit = unit;
        buff.Ability = this;

        unit.addBuff(buff);
        EffectsController.ec.EstablishEffect(AbilityCategory.EffectAnimation[0], unit, EffectGroupType.元素技能特效, Time.time + valueC);
    }
}
