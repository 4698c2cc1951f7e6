/*
 * A passive boost. It gathers the caster's own-camp neighbours through GetAround on its battle
 * grid cell. Every neighbour whose ElementSystem collection contains 3 gets an AttackForceBuff of
 * Params[1], owned by the caster and shown through PresetControl.pc.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;

public class ForTheGod : Ability
{
    //被动技能
    public override void Executive()
    {
        PresetControl pc = PresetControl.pc;
        ElementPreset elementPreset = ReleaseUnit.transform.GetComponent<ElementPreset>();
        if (pc != null && pc.gc != null && elementPreset != null)
        {
            List<ElementPreset> ep = pc.gc.GetAround(elementPreset.battleGridPreset, ReleaseUnit.CampType, true);
            if (ep != null && ep.Count > 0)
            {
                foreach (var option in ep)
                {
                    // Only membership of 3 matters; a unit listing several values qualifies as
                    // long as 3 is among them.
                    if (option.ElementSystem.Contains(3))
                    {
                        AddBuff(option);
                    }
                }
            }
        }
    }
    private void AddBuff(Unit unit)
    {
        float valueA = Convert.ToSingle(Params[1]);
        AttackForceBuff buff = new AttackForceBuff();
        buff.InitialValue();
        buff.buffCategory = BuffCategory.攻击力;
        // Unlike the timed buffs, this one is given no DurationTime or EndTime.
        buff.value = valueA;

        buff.ParentUnit = ReleaseUnit;
        buff.HurtUnit = unit;
        buff.Ability = this;
        unit.addBuff(buff);
        PresetControl.pc.BuffEffectDisplay(buff, unit);
    }
}
