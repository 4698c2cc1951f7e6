/*
 * Runs when the cooling check passes. It finds the living enemy monster with the highest step
 * along its route and calls EstablishLawWall at that monster's current route point, oriented
 * toward the previous waypoint. It then starts the cooldown from Params[1] and plays the skill
 * sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class MagicWall : Ability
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
                    // Starting at 0 means only monsters past step 0 can be chosen; the strict
                    // comparison keeps the first monster on ties.
                    int step = 0;
                    for (int i = 0; i < monsters.Count; i++)
                    {
                        MonsterPreset monster = monsters[i];
                        if (monster.Life > 0 && step < monster.step)
                        {
                            step = monster.step;
                            index = i;
                        }
                    }

                    MonsterPreset target = monsters[index];

                    // Step 0 has no previous waypoint, so this check keeps step - 1 a valid index.
                    if (target != null && target.step != 0)
                    {
                        Vector3 location = target.route[target.step].position;
                        // Points from the current waypoint back to the previous one: a previous
                        // point of (0,0,0) and a current point of (4,0,0) give (-4,0,0).
                        Vector3 orientation = target.route[target.step - 1].position - location;

                        ElementPreset elementPreset = ReleaseUnit.transform.GetComponent<ElementPreset>();
                        if (pc != null && elementPreset != null)
                        {
                            pc.EstablishLawWall(location, elementPreset, orientation);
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
        float time = Convert.ToSingle(Params[1]);
        TotalSkillCooling(time);

        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }
}
