/*
 * Calls EstablishFireBall at the given unit's position. It then damages every living monster
 * within Params[0] grid distances by Params[1] times the caster's attack force. If the caster also
 * holds an ability whose AbilityCategoryID is 14, each monster still alive after its hit is passed
 * to PresetControl.pc.BurningMonster together with that ability.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using static UnityEngine.UI.GridLayoutGroup;

public class FireBall : Ability
{
    //主动技能
    public override void Executive(Unit unit)
    {
        PresetControl pc = PresetControl.pc;
        bool isHave = false;
        Ability ability = null;
        ElementPreset elementPreset = ReleaseUnit.transform.GetComponent<ElementPreset>();
        MonsterPreset monsterPreset = unit.GetComponent<MonsterPreset>();
        //创建火球
        if (pc != null && pc.gc != null && elementPreset != null)
        {
            pc.EstablishFireBall(unit.transform.position, elementPreset);
            float range = Convert.ToSingle(Params[0]);
            float damageMultiplier = Convert.ToSingle(Params[1]);

            //目标
            foreach (var option in ReleaseUnit.Abilitys)
            {
                if (option.AbilityCategoryID == 14)
                {
                    isHave = true;
                    ability = option;
                }
            }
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

                        if (Vector3.Distance(thisUnit, otherUnit) <= Consts.SKILL_GRID_DISTANCE * range)
                        {
                            // Passes false as the third argument; the burn step below runs only on
                            // targets that this hit leaves with Life above 0.
                            monster.physicsAttack((int)(damageMultiplier * ReleaseUnit.AttackForce), ReleaseUnit, false);
                            if (isHave && monster.Life > 0 && ability != null)
                            {
                                pc.BurningMonster(ReleaseUnit, monster, ability);
                            }
                        }
                    }
                }
            }
        }
    }
}
