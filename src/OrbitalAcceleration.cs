/*
 * Speeds up the releaser's satellites by spending an element unit. Satisfied accepts any non-null
 * preset of UnitCategory.元素. The two LiftExecutive methods mark qualifying player elements or the
 * releaser for interaction. Executive feeds the Params[0] value and the dropped element's level
 * into each satellite field of the releaser.
 */
using UnityEngine;
using System;
public class OrbitalAcceleration : Ability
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
        ElementPreset elem = unit.GetComponent<ElementPreset>();
        PresetControl presetControl = PresetControl.pc;
        // All four conditions must hold before the releaser's fields are examined. If any fails,
        // only the final ElementModify call runs.
        if(elem != null && presetControl != null && presetControl.gc != null && Satisfied(elem))
        {
            ElementPreset parent = ReleaseUnit.GetComponent<ElementPreset>();
            if(parent != null)
            {
                // A field counts only if it has FieldType.卫星 and carries a SmallSatellite
                // component. Each such field is accelerated and makes its own ElementModify(null)
                // call.
                foreach(Field f in parent.fields)
                {
                    if(f.fieldType == FieldType.卫星)
                    {
                        SmallSatellite satellite = f.GetComponent<SmallSatellite>();
                        if(satellite != null)
                        {
                            float value = Convert.ToSingle(Params[0]);
                            satellite.Accelerate(value, elem.Level);
                            presetControl.ElementModify(null);
                        }
                    }
                }
            }
        }
        // This sits outside the branch, so it runs whether or not the unit qualified or any
        // satellite was found.
        presetControl.ElementModify(elem);
    }
}
