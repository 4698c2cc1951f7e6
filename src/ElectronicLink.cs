/*
 * While off cooldown, puts a LinksBuff on every monster the releasing unit's camp faces and shows
 * its effect for the buff's lifetime. It then starts a Params[0]-second cooldown with its sound.
 * Params[1] becomes the buff value and Params[2] its duration, and the buff carries
 * ExecuteCategory 子弹击中时执行.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ElectronicLink : Ability
{
    #region 方法
    /// <summary>
    /// 执行执行
    /// </summary>
    public override void Executive(Unit unit)
    {
        if (TotalObtainCoolingResults())
        {
            PresetControl pc = PresetControl.pc;
            if (pc != null && pc.gc != null)
            {
                List<MonsterPreset> monsterPreset = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);          //获取目标单位或多个目标单位
                float valueB = Convert.ToSingle(Params[1]);
                float valueC = Convert.ToSingle(Params[2]);
                if (monsterPreset != null && monsterPreset.Count > 0)
                {
                    foreach (MonsterPreset mp in monsterPreset)
                        AddBuff(mp, valueB, valueC);            //添加到buff当中 
                }
            }
            // The cooldown starts even when there are no monsters or the controllers are missing.
            SkillCooling();
        }
    }

    /// <summary>
    /// 给怪物添加Buff
    /// </summary>
    /// <param name="unit">被添加的单位</param>
    private void AddBuff(Unit unit, float valueB, float valueC)
    {
        LinksBuff buff = new LinksBuff();
        buff.InitialValue();
        buff.value = valueB;
        buff.ExecuteCategory = ExecuteCategory.子弹击中时执行;
        buff.buffCategory = BuffCategory.链接;
        buff.ParentUnit = ReleaseUnit;
        buff.HurtUnit = unit;
        buff.Ability = this;
        buff.DurationTime = valueC;
        // The effect is given buff.EndTime, so a 5-second link cast at time 30 shows until 35.
        buff.EndTime = Time.time + valueC;
        unit.addBuff(buff);
        EffectsController.ec.EstablishEffect(AbilityCategory.EffectAnimation[0], unit, EffectGroupType.元素技能特效, buff.EndTime);
    }

    /// <summary>
    /// 技能冷却
    /// </summary>
    private void SkillCooling()
    {
        float Cooling = Convert.ToSingle(Params[0]);
        TotalSkillCooling(Cooling);
        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0], 0, 0.3f);
    }
    #endregion
}
