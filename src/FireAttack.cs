/*
 * Deals one round of area damage. Every living monster in the caster camp's monster collection
 * that lies within Params[0] grid distances of the given unit takes Params[1] times the caster's
 * attack force.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FireAttack : Ability
{

    //主动技能
    public override void Executive(Unit unit)
    {
        PresetControl pc = PresetControl.pc;
        if (pc != null && pc.gc != null)
        {
            float range = Convert.ToSingle(Params[0]);
            float damageMultiplier = Convert.ToSingle(Params[1]);
            //目标
            List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
            if (monsters != null && monsters.Count > 0)
            {
                for (int i = 0; i < monsters.Count; i++)
                {
                    MonsterPreset monster = monsters[i];
                    if (monster != null && monster.Life > 0)
                    {
                        Vector3 thisUnit = unit.transform.position;
                        Vector3 otherUnit = monster.transform.position;

                        // The radius is measured in grid units, so a range of 2 reaches twice
                        // Consts.SKILL_GRID_DISTANCE.
                        if (Vector3.Distance(thisUnit, otherUnit) <= Consts.SKILL_GRID_DISTANCE * range)
                        {
                            // The cast truncates, so a multiplier of 1.5 with AttackForce 101
                            // deals 151.
                            monster.physicsAttack((int)(damageMultiplier * ReleaseUnit.AttackForce), ReleaseUnit);
                        }
                    }
                }
            }
        }
    }
}
