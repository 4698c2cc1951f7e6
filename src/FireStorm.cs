/*
 * Runs when the cooling check passes. It finds the living enemy monster that has the highest step
 * along its route and calls EstablishVortex at that monster's current route point. It then starts
 * the cooldown from Params[2] and plays the skill sound. The cooldown starts only when the vortex
 * call is actually made.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FireStorm : Ability
{
    //主动技能
    public override void Executive()
    {

        if (TotalObtainCoolingResults())
        {
            PresetControl pc = PresetControl.pc;
            if (pc != null && pc.gc != null)
            {
                
                List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
                if (monsters != null && monsters.Count > 0)
                {
                    int index = 0;
                    // Starting at -1 lets a monster on step 0 be chosen; the strict comparison
                    // keeps the first monster on ties.
                    int step = -1;
                    for (int i = 0; i < monsters.Count; i++)
                    {
                        MonsterPreset monster = monsters[i];
                        if (monster.Life > 0 && step < monster.step)
                        {
                            step = monster.step;
                            index = i;
                        }
                    }

                    // If no monster is alive, index stays 0 and the Life check below skips the
                    // cast.
                    MonsterPreset target = monsters[index];

                    if (target != null && target.Life > 0)
                    {
                        ElementPreset elementPreset = ReleaseUnit.transform.GetComponent<ElementPreset>();
                        if (pc != null && elementPreset != null)
                        {
                            pc.EstablishVortex(CreateLocation(target), elementPreset, target, target.step);
                            SkillCooling();
                        }
                    }
                }
            }
        }
    }
    private void SkillCooling()
    {
        //技能冷却
        float time = Convert.ToSingle(Params[2]);
        TotalSkillCooling(time);

        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }

    //纠缠漩涡位置策略
    private Vector3 CreateLocation(MonsterPreset monster)
    {
        // Returns the position of the route waypoint that the monster's step currently indexes.
        return monster.route[monster.step].position;
    }
}
