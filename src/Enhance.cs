/*
 * Gives the casting unit a timed AttackForceBuff, either through ManualExecutive or when the
 * ability is used on a picked unit. While the ability's cooling check passes, the two
 * LiftExecutive methods put eligible units into the 互动 display state. Executive then checks the
 * picked unit and, when it qualifies, buffs ReleaseUnit rather than the picked unit. Both buff
 * paths build an AttackForceBuff owned by ReleaseUnit, add it to ReleaseUnit and ask
 * PresetControl.pc to display it.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Enhance : Ability
{

    public float endTime;
    List<int> attackType = new List<int>();
    private int promote;

    /// <summary>
    /// Accepts any non-null unit whose UnitCategory is 元素; no element-system value is checked here.
    /// </summary>
    private bool Satisfied(ElementPreset ep)
    {
        if (ep != null && ep.UnitCategory == UnitCategory.元素)
        {
            return true;
        }
        return false;
    }

    public override void LiftExecutiveActive()
    {
        if (TotalObtainCoolingResults())
        {
            // Uses the player camp's controller whatever camp holds this ability, and marks each
            // qualifying element unit.
            BasicsUnitController basicsUnitController = PresetControl.pc.gc.GetUnitController(CampType.玩家);
            if(basicsUnitController != null && basicsUnitController.elementPresets != null && basicsUnitController.elementPresets.Count > 0)
            {
                foreach(ElementPreset element in basicsUnitController.elementPresets)
                {
                    if (Satisfied(element))
                    {
                        //激活显示
                        element.StatusDisplay(ElementStatus.互动);
                    }
                }
            }
        }
    }
    public override void LiftExecutivePassive(ElementPreset ep)
    {
        if (TotalObtainCoolingResults())
        {
            ElementPreset preset = ReleaseUnit.transform.GetComponent<ElementPreset>();
            // The unit marked here is the ability's own holder, while the test is made on the unit
            // passed in.
            if (preset != null && Satisfied(ep))
            {
                //激活显示
                preset.StatusDisplay(ElementStatus.互动);
            }
        }
    }

    public override void ManualExecutive(ElementSystem es)
    {
        //持续时间
        float valueA = Convert.ToSingle(Params[0]);
        //增加伤害值
        float valueB = Convert.ToSingle(Params[1 + promote]);

        AttackForceBuff attackForceBuff = new AttackForceBuff();
        attackForceBuff.InitialValue();
        attackForceBuff.buffCategory = BuffCategory.攻击力;
        attackForceBuff.value = valueB;

        attackForceBuff.ParentUnit = ReleaseUnit;
        attackForceBuff.HurtUnit = ReleaseUnit;
        attackForceBuff.Ability = this;
        attackForceBuff.DurationTime = valueA;
        // EndTime is absolute game time, so with Time.time at 12 and a duration of 5 the buff ends
        // at 17.
        attackForceBuff.EndTime = Time.time + valueA;
        attackForceBuff.refreshBuffTime = AbilityCategory.BuffRefresh[0];
        ReleaseUnit.addBuff(attackForceBuff);

        //显示     传入技能动画和开始时间创建动画
        PresetControl.pc.EstablishBuffDisplay(AbilityCategory.EffectAnimation[0], ReleaseUnit, attackForceBuff.EndTime);


        PresetControl.pc.BuffEffectDisplay(attackForceBuff, ReleaseUnit);

    }

    //主动技能
    public override void Executive(Unit unit)
    {

        ElementPreset elementPreset = unit.GetComponent<ElementPreset>();
        MonsterPreset monsterPreset = unit.GetComponent<MonsterPreset>();

        if (elementPreset != null)
        {
            //获取本体
            PresetControl pc = PresetControl.pc;
            if (pc != null && elementPreset.UnitCategory == UnitCategory.元素)
            {
                //增加伤害值
                float valueA = Convert.ToSingle(Params[0]);
                //持续时间
                float valueB = elementPreset.Level;

                AttackForceBuff attackForceBuff = new AttackForceBuff();
                attackForceBuff.InitialValue();
                attackForceBuff.buffCategory = BuffCategory.攻击力;
                attackForceBuff.value = valueA;

                attackForceBuff.ParentUnit = ReleaseUnit;
                attackForceBuff.HurtUnit = ReleaseUnit;
                attackForceBuff.Ability = this;
                attackForceBuff.DurationTime = valueB;
                attackForceBuff.EndTime = Time.time + valueB;
                attackForceBuff.refreshBuffTime = AbilityCategory.BuffRefresh[0];
                ReleaseUnit.addBuff(attackForceBuff);

                PresetControl.pc.BuffEffectDisplay(attackForceBuff, ReleaseUnit);

                //显示     传入技能动画和开始时间创建动画
                PresetControl.pc.EstablishBuffDisplay(AbilityCategory.EffectAnimation[0], ReleaseUnit, attackForceBuff.EndTime);

                // Null is passed after a successful buff; the picked unit itself is passed when it
                // fails the category check.
                pc.ElementModify(null);
            }
            else
            {
                pc.ElementModify(elementPreset);
            }
            ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        }
    }
}
