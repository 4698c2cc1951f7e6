/*
 * Gives an attack-force buff of Params[1] to each element around the releaser's grid whose
 * ElementSystem contains 5. The neighbours come from GetAround called with true as its third
 * argument.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
public class RockPower : Ability
{

    public override void Executive()
    {
        PresetControl presetControl = PresetControl.pc;
        ElementPreset ep = ReleaseUnit.GetComponent<ElementPreset>();
        if(presetControl != null && presetControl.gc != null && ep != null)
        {
            List<ElementPreset> epList = presetControl.gc.GetAround(ep.battleGridPreset, ReleaseUnit.CampType, true);
            if(epList != null && epList.Count > 0)
            {
                foreach(ElementPreset e in epList)
                {
                    if(e.ElementSystem.Contains(5))
                    {
                        AddBuff(e);
                    }
                }
            }
        }   
    }

    private void AddBuff(Unit unit)
    {
        AttackForceBuff buff = new AttackForceBuff();
        buff.InitialValue();
        buff.buffCategory = BuffCategory.攻击力;
        buff.value = Convert.ToSingle(Params[1]);
        buff.ParentUnit = ReleaseUnit;
        buff.HurtUnit = unit;
        buff.Ability = this;
        unit.addBuff(buff);
        // The buff display is created after the buff has been added to the unit.
        PresetControl.pc.BuffEffectDisplay(buff, unit);
    }
}
