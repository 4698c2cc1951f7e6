/*
 * Buffs the releaser's own attack force by Params[0] when no other element of its camp stands
 * around its grid, and shows both an effect and the buff display.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
public class Solo : Ability
{
    public override void  Executive()
    {
            PresetControl presetControl = PresetControl.pc;
            ElementPreset ep = ReleaseUnit.GetComponent<ElementPreset>();
            if(presetControl != null && presetControl.gc != null && ep != null && ep.battleGridPreset != null)
            {
                List<ElementPreset> elems = presetControl.gc.GetAround(ep.battleGridPreset, ReleaseUnit.CampType);
                // An empty list and a list holding only the releaser both count as standing alone.
                if(elems.Count == 0 || (elems.Count == 1 && elems.Contains(ep)))
                {
                    float value = Convert.ToSingle(Params[0]);
                    AttackForceBuff buff = new AttackForceBuff();
                    buff.InitialValue();
                    buff.buffCategory = BuffCategory.攻击力;
                    buff.value = value;
                    buff.ParentUnit = ReleaseUnit;
                    buff.HurtUnit = ReleaseUnit;
                    buff.Ability = this;
                    ReleaseUnit.addBuff(buff);
                    PresetControl.pc.EstablishBuffDisplay(AbilityCategory.EffectAnimation[0], ReleaseUnit, 0);
                    PresetControl.pc.BuffEffectDisplay(buff, ReleaseUnit);
                }
            }
    }
}
