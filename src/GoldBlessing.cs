/*
 * Adds attack force to the caster based on a picked element unit. While cooling allows, the
 * LiftExecutive methods mark qualifying units or the holder. Executive(Unit) checks the picked
 * unit and, if it qualifies, adds its Level times Params[0] to a running total that stays applied
 * to the caster's AttackForce. It then clears the selection and starts the cooldown from
 * Params[1]. A failed check only passes the unit to ElementModify.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;

public class GoldBlessing : Ability
{
    int attack;
    /// <summary>
    /// Requires category 元素 and the value 3 in the unit's ElementSystem collection.
    /// </summary>
    bool Satisfied(ElementPreset ep)
    {
        if (ep != null && ep.UnitCategory == UnitCategory.元素 && ep.ElementSystem.Contains(3))
        {
            return true;
        }
        return false;
    }

    public override void LiftExecutiveActive()
    {
        if (TotalObtainCoolingResults())
        {
            BasicsUnitController basicsUnitController = PresetControl.pc.gc.GetUnitController(CampType.玩家);
            if (basicsUnitController != null && basicsUnitController.elementPresets != null && basicsUnitController.elementPresets.Count > 0)
            {
                foreach (ElementPreset element in basicsUnitController.elementPresets)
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
            if (Satisfied(ep))
            {
                //激活显示
                preset.StatusDisplay(ElementStatus.互动);
            }
        }
    }

    //主动技能
    public override void Executive(Unit unit)
    {
        if (TotalObtainCoolingResults())
        {
            ElementPreset elementPreset = unit.GetComponent<ElementPreset>();
            PresetControl pc = PresetControl.pc;
            if (elementPreset != null && pc != null && pc.gc != null)
            {
                if (Satisfied(elementPreset))
                {
                    // Removing the old total before adding the new one keeps AttackForce raised by
                    // exactly attack. For example, Params[0] of 2.5 on a level 3 unit adds 7, and
                    // a later level 2 pick adds 5 more, for a bonus of 12.
                    ReleaseUnit.AttackForce -= attack;
                    float attackPerLevel = Convert.ToSingle(Params[0]);

                    attack += (int)(attackPerLevel * elementPreset.Level);

                    ReleaseUnit.AttackForce += attack;
                    pc.ElementModify(null);

                    SkillCooling();
                    return;
                }
                pc.ElementModify(elementPreset);
            }
        }
    }
    private void SkillCooling()
    {
        //技能冷却
        float time = Convert.ToSingle(Params[1]);
        TotalSkillCooling(time);

        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }
}
