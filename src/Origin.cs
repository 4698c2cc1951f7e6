/*
 * Upgrades a dropped element into a higher-level element, but only while the skill is off
 * cooldown. Both LiftExecutive methods mark targets only when TotalObtainCoolingResults reports
 * ready. Executive looks up element data that is Params[0] levels higher, with Element 0 and the
 * same first ElementSystem entry. It destroys the dropped element, creates the new one for the
 * player camp and starts a cooldown of Params[1]. Every path that does not upgrade hands the unit
 * to ElementModify.
 */
using UnityEngine;
using System.Linq;
using System;
using System.IO;
public class Origin : Ability
{
    private bool Satisfied(ElementPreset ep)
    {
        if(ep != null && ep.UnitCategory == UnitCategory.元素)
        {
            return true;
        }
        return false;
    }

    public override void LiftExecutiveActive()
    {
        if(TotalObtainCoolingResults())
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
    }

    public override void LiftExecutivePassive(ElementPreset ep)
    {
        if(TotalObtainCoolingResults())
        {
            ElementPreset parent = ReleaseUnit.GetComponent<ElementPreset>();
            if(Satisfied(ep))
            {
                parent.StatusDisplay(ElementStatus.互动);
            }
        }
    }
    
    public override void Executive(Unit unit)
    {
        PresetControl presetControl = PresetControl.pc;
        ElementPreset elem = unit.GetComponent<ElementPreset>();
        if(TotalObtainCoolingResults())
        {
            // Units of the computer camp return here without going through ElementModify.
            if(unit.CampType == CampType.电脑)
            {
                return;
            }
            if(Satisfied(elem))
            {
                
                // Example: a level 2 element with Params[0] of 1 needs a data row of level exactly
                // 3. FirstOrDefault returns null when no row matches, and the code then falls
                // through to ElementModify.
                ElementData s = GameData.getAllData<ElementData>().FirstOrDefault(a=>a.Level == elem.Level + Convert.ToSingle(Params[0]) && a.Element == 0 && a.ElementSystem[0] == elem.ElementSystem[0] );
                if(s != null)
                {
                    elem.DestroyElement();
                    // The new element is created on presetControl.gridPreset's lattice, not at a
                    // position read from the destroyed element.
                    PresetControl.pc.gc.Create(presetControl.gridPreset.latticeID , s.ID, CampType.玩家);
                    TotalSkillCooling(Convert.ToSingle(Params[1]));
                    // Returning here skips ElementModify, which every other path calls.
                    return;
                }
                presetControl.ElementModify(elem);
            }
            else
            {
                presetControl.ElementModify(elem);
            }
        }
        else
        {
            presetControl.ElementModify(elem);
        }
    }
}
