/*
 * Stuns every monster the releasing unit's camp faces, then pulls them to the midpoint of the
 * first monster's route and starts the cooldown. Executive only acts when the cooldown check
 * passes and a non-empty monster list comes back. AddBuff reads Params[0] as the stun length in
 * seconds, and SkillCooling reads Params[1] as the cooldown in seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BigBang : Ability
{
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
                List<MonsterPreset> monsterPreset = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);          //获取目标单位或多个目标单位
                if (monsterPreset != null && monsterPreset.Count > 0)
                {
                    foreach (MonsterPreset mp in monsterPreset)
                        AddBuff(mp);            //添加到buff当中
                    // This is half the first monster's route length, rounded down. A 9-point route
                    // gives 4, so route[4] becomes the gathering point and 4 is passed along with
                    // it.
                    int count = monsterPreset[0].route.Count / 2;
                    pc.gc.GatheringMonsters(ReleaseUnit.CampType, monsterPreset[0].route[count].position, count, true);
                    SkillCooling();
                }
            }
        }
    }

    /// <summary>
    /// 给怪物添加Buff
    /// </summary>
    /// <param name="unit">被添加的单位</param>
    private void AddBuff(Unit unit)
    {
        StunBuff buff = new StunBuff();
        buff.InitialValue();
        buff.buffCategory = BuffCategory.击晕;
        buff.ParentUnit = ReleaseUnit;
        buff.HurtUnit = unit;
        buff.Ability = this;
        buff.DurationTime = Convert.ToSingle(Params[0]);
        // EndTime is absolute game time, so a 2-second stun cast at Time.time 10 ends at 12.
        buff.EndTime = Time.time + Convert.ToSingle(Params[0]);
        unit.addBuff(buff);
    }

    /// <summary>
    /// 技能冷却
    /// </summary>
    private void SkillCooling()
    {
        float Cooling = Convert.ToSingle(Params[1]);
        TotalSkillCooling(Cooling);
        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }
    #endregion
}
