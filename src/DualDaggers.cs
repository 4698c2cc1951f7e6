/*
 * While off cooldown, gives the releasing unit itself an attack-speed buff of Params[1] lasting
 * Params[2] seconds. It then starts a Params[0]-second cooldown and plays the skill sound.
 */
using System;
using UnityEngine;

public class DualDaggers : Ability
{
    #region 方法
    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive()
    {
        if (TotalObtainCoolingResults())
        {
            float valueA = Convert.ToSingle(Params[1]);
            float valueB = Convert.ToSingle(Params[2]);
            AttackSpeedBuff buff = new AttackSpeedBuff();
            buff.InitialValue();
            buff.buffCategory = BuffCategory.攻击速度;
            buff.value = valueA;
            buff.ParentUnit = ReleaseUnit;
            buff.HurtUnit = ReleaseUnit;
            buff.Ability = this;
            buff.DurationTime = valueB;
            // EndTime is absolute: cast at time 20 with Params[2] 4, the buff ends at 24.
            buff.EndTime = Time.time + valueB;
            ReleaseUnit.addBuff(buff);
            PresetControl.pc.BuffEffectDisplay(buff, ReleaseUnit);
            SkillCooling();
        }
    }

    /// <summary>
    /// 技能冷却
    /// </summary>
    private void SkillCooling()
    {
        float Cooling = Convert.ToSingle(Params[0]);
        TotalSkillCooling(Cooling);
        // The buff duration is also passed to the sound call as its third argument.
        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0], Convert.ToSingle(Params[2]));
    }
    #endregion
}
