/*
 * Consumes every 元素 element the releasing camp owns and turns their summed Level into a timed
 * attack-force and attack-speed buff on each 魔塔 unit of that camp. Executive computes valueA and
 * valueB, which AddBuff and SkillCooling then read, so both must be set before either runs. When
 * no element level was collected, nothing happens and no cooldown starts.
 */
using System;
using UnityEngine;

public class EnergyBurst : Ability
{
    /// <summary>
    /// The buff amount: Params[0] times the summed levels of the consumed elements.
    /// </summary>
    private float valueA;
    /// <summary>
    /// The buff duration in seconds, from Params[1]. It is also sent to the player's skill effect
    /// timer.
    /// </summary>
    private float valueB;
    #region 方法
    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive()
    {
        if (TotalObtainCoolingResults())
        {
            PresetControl pc = PresetControl.pc;
            if (pc != null && pc.gc != null)
            {
                int levelValue = 0;
                BasicsUnitController buc = pc.gc.GetUnitController(ReleaseUnit.CampType);
                if (buc != null && buc.elementPresets != null && buc.elementPresets.Count > 0)
                {
                    for (int i = 0; i < buc.elementPresets.Count; i++)
                    {
                        ElementPreset ep = buc.elementPresets[i];
                        if (ep != null && ep.UnitCategory == UnitCategory.元素)
                        {
                            levelValue += ep.Level;
                            // The index steps back after destroying, so the next element is not
                            // skipped if DestroyElement removes this one from the list.
                            ep.DestroyElement();
                            i--;
                        }
                    }
                }
                if (levelValue > 0)
                {
                    // Levels 2 and 3 sum to 5, so with Params[0] 0.1 both buffs get value 0.5.
                    valueA = Convert.ToSingle(Params[0]) * levelValue;
                    valueB = Convert.ToSingle(Params[1]);
                    // The controller is fetched again after the elements were destroyed.
                    buc = pc.gc.GetUnitController(ReleaseUnit.CampType);
                    if (buc != null && buc.elementPresets != null && buc.elementPresets.Count > 0)
                    {
                        foreach (ElementPreset ep in buc.elementPresets)
                        {
                            if (ep.UnitCategory == UnitCategory.魔塔)
                                AddBuff(ep);
                        }
                    }
                    SkillCooling();
                }

            }
        }
    }

    /// <summary>
    /// 添加攻击力buff
    /// </summary>
    private void AddBuff(Unit unit)
    {
        AttackForceBuff buff = new AttackForceBuff();
        buff.InitialValue();
        buff.buffCategory = BuffCategory.攻击力;
        buff.ParentUnit = ReleaseUnit;
        buff.value = valueA;
        buff.DurationTime = valueB;
        buff.EndTime = Time.time + valueB;
        buff.HurtUnit = unit;
        buff.Ability = this;
        unit.addBuff(buff);
        PresetControl.pc.BuffEffectDisplay(buff, unit);
        // Attack speed receives the same value and duration as attack force.
        AttackSpeedBuff buff1 = new AttackSpeedBuff();
        buff1.InitialValue();
        buff1.buffCategory = BuffCategory.攻击速度;
        buff1.value = valueA;
        buff1.DurationTime = valueB;
        buff1.EndTime = Time.time + valueB;
        buff1.ParentUnit = ReleaseUnit;
        buff1.HurtUnit = unit;
        buff1.Ability = this;
        unit.addBuff(buff1);
        PresetControl.pc.BuffEffectDisplay(buff1, unit);
    }

    /// <summary>
    /// 技能冷却
    /// </summary>
    private void SkillCooling()
    {
        float Cooling = Convert.ToSingle(Params[2]);
        TotalSkillCooling(Cooling);
        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        // Only the player camp drives the 能量爆发 skill effect timer, using the buff duration.
        if(ReleaseUnit.CampType == CampType.玩家)
            PresetControl.pc.gc.playerController.SkillEffectTime(SkillEffectCategory.能量爆发, valueB);
    }
    #endregion
}
