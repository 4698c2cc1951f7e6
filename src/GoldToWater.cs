/*
 * Keeps a single AttackForceBuff blessing that the caster places on one element unit and can move.
 * The parameterless Executive blesses the unit already recorded in blessing, or else the caster
 * itself. Executive(Unit) first strips this ability's buff from the current holder with
 * RemoveBlessing, then blesses the picked unit with AddBlessing, so the order of those two calls
 * decides where the buff ends up. The LiftExecutive methods mark every player element unit, or the
 * holder, without a cooling check.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GoldToWater : Ability
{
    public override void LiftExecutiveActive()
    {
        BasicsUnitController basicsUnitController = PresetControl.pc.gc.GetUnitController(CampType.玩家);
        if (basicsUnitController != null && basicsUnitController.elementPresets != null && basicsUnitController.elementPresets.Count > 0)
        {
            foreach (ElementPreset element in basicsUnitController.elementPresets)
            {
                //激活显示
                element.StatusDisplay(ElementStatus.互动);
            }
        }
    }

    public override void LiftExecutivePassive(ElementPreset ep)
    {
        ElementPreset preset = ReleaseUnit.transform.GetComponent<ElementPreset>();
        if (preset != null)
        {
            //激活显示
            preset.StatusDisplay(ElementStatus.互动);
        }
    }

    //被动技能
    public override void Executive()
    {
        AddBlessing();
    }

    //主动技能
    public override void Executive(Unit unit)
    {
        ElementPreset elementPreset = unit.GetComponent<ElementPreset>();
        PresetControl pc = PresetControl.pc;
        if (elementPreset != null && pc != null)
        {
            RemoveBlessing();
            AddBlessing(elementPreset);
            pc.ElementModify(elementPreset);
            ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        }
    }
    public void RemoveBlessing()
    {
        ElementPreset preset = ReleaseUnit.transform.GetComponent<ElementPreset>();
        if (preset != null)
        {
            if (preset.blessing != null && preset.blessing.Buffs != null && preset.blessing.Buffs.Count > 0)
            {
                foreach (var option in preset.blessing.Buffs)
                {
                    if (option.Ability == this)
                    {
                        if (option.isFirstExecute)
                            option.removeFrom(preset.blessing);
                        // Returning right after Remove stops the foreach from moving on over a
                        // changed list, which List enumeration would reject with an exception.
                        preset.blessing.Buffs.Remove(option);
                        preset.blessing = null;
                        return;
                    }
                }
            }
            // The record is cleared even when no buff from this ability was found.
            preset.blessing = null;
        }
    }
    public void AddBlessing(ElementPreset elem = null)
    {
        ElementPreset thisRelease = ReleaseUnit.transform.GetComponent<ElementPreset>();

        ElementPreset target = new ElementPreset();

        if (thisRelease != null)
        {
            // An existing holder takes precedence over elem. Executive(Unit) has just cleared it,
            // so there the picked unit is chosen, while the parameterless call falls back to the
            // caster.
            if (thisRelease.blessing != null)
            {
                target = thisRelease.blessing;
            }
            else if (elem == null)
            {
                target = thisRelease;
            }
            else
            {
                target = elem;
            }

            float value = Convert.ToSingle(Params[0]);
            AttackForceBuff buff = new AttackForceBuff();
            buff.InitialValue();
            buff.buffCategory = BuffCategory.攻击力;
            buff.value = value;

            buff.ParentUnit = ReleaseUnit;
            buff.HurtUnit = target;
            buff.Ability = this;
            target.addBuff(buff);
            thisRelease.blessing = target;
            PresetControl.pc.BuffEffectDisplay(buff, target);
        }
    }

}
