/*
 * A passive effect. Every monster in the caster camp's collection whose MoveSpeed is below its
 * MoveSpeedBase receives a VulnerableBuff of Params[0], owned by the caster.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Hunt : Ability
{
    //被动技能
    public override void Executive()
    {
        PresetControl pc = PresetControl.pc;
        if (pc != null && pc.gc != null)
        {
            List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
            if (monsters != null && monsters.Count > 0)
            {
                foreach (var option in monsters)
                {
                    //被减速的目标
                    if (option.MoveSpeed < option.MoveSpeedBase)
                    {
                        AddBuff(option);
                    }
                }
            }
        }
    }
    private void AddBuff(Unit unit)
    {
        VulnerableBuff vulnerableBuff = new VulnerableBuff();
        vulnerableBuff.InitialValue();
        vulnerableBuff.buffCategory = BuffCategory.易伤;
        vulnerableBuff.value = Convert.ToSingle(Params[0]);

        vulnerableBuff.ParentUnit = ReleaseUnit;
        vulnerableBuff.HurtUnit = unit;
        vulnerableBuff.Ability = this;
        unit.addBuff(vulnerableBuff);
    }
}
