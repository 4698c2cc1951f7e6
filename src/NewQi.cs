/*
 * Lets an element unit be spent to shorten cooldowns on the releaser. LiftExecutiveActive marks
 * every player element that Satisfied accepts with ElementStatus.互动, and LiftExecutivePassive
 * marks the releaser when the given element qualifies. Executive applies the effect to a dropped
 * unit. A qualifying unit cuts the cooldown of each of the releaser's abilities whose
 * AbilityCategoryID is 53, scaled by its level. Any other unit is passed to ElementModify.
 */
using UnityEngine;
using System.Linq;
using System;
public class NewQi : Ability
{
    /// <summary>
    /// Accepts only non-null presets of UnitCategory.元素 whose ElementSystem contains 0.
    /// </summary>
    private bool Satisfied(ElementPreset ep)
    {
        if(ep != null && ep.UnitCategory == UnitCategory.元素 && ep.ElementSystem.Contains(0))
        {
            return true;
        }
        return false;
    }

    public override void LiftExecutiveActive()
    {
        BasicsUnitController player = PresetControl.pc.gc.GetUnitController(CampType.玩家);
        if(player != null && player.elementPresets != null && player.elementPresets.Count > 0)
        {
            foreach(ElementPreset s in player.elementPresets)
            {
                if(Satisfied(s))
                {
                    s.StatusDisplay(ElementStatus.互动);
                }
            }
        }
    }

    public override void LiftExecutivePassive(ElementPreset ep)
    {
        ElementPreset parent = ReleaseUnit.GetComponent<ElementPreset>();
        if(parent != null && Satisfied(ep))
        {
            parent.StatusDisplay(ElementStatus.互动);
        }
    }
    
    public override void Executive(Unit unit)
    {
        PresetControl presetControl = PresetControl.pc;
        ElementPreset elem = unit.GetComponent<ElementPreset>();
        if(elem != null && presetControl != null && presetControl.gc != null)
        {
            if(Satisfied(elem))
            {
                // Every matching ability is shortened, and each match makes its own
                // ElementModify(null) call.
                foreach(Ability ele in ReleaseUnit.Abilitys)
                {
                    if(ele.AbilityCategoryID == 53)
                    {
                        // Example: Params[0] of 0.5 and a Level of 3 give a reduction of 1.5.
                        float value = Convert.ToSingle(Params[0]) * elem.Level;
                        presetControl.ElementModify(null);
                        // Private cooling subtracts from the ability's own ReleaseTime. Public
                        // cooling passes the negated value with the ability's PublicCD to the camp
                        // controller's UsingSkills. Any other cooling type changes nothing.
                        switch(ele.AbilityCategory.AbilityCoolingType)
                        {
                            case AbilityCoolingType.私有冷却:
                                ele.ReleaseTime -= value;
                            break;
                            case AbilityCoolingType.公有冷却:
                                presetControl.gc.GetUnitController(ReleaseUnit.CampType).UsingSkills(ele.AbilityCategory.PublicCD, -value);
                            break;
                        }                
                    }
                }
            }
            else
            {
                // A dropped unit that fails Satisfied is handed to ElementModify as it is.
                presetControl.ElementModify(elem);
            }
        }
    }
}
