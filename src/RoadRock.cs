/*
 * When the cooldown is ready, picks the living monster furthest along its route, skipping monsters
 * of UnitCategory.包裹. It drops a boulder at that monster and then starts a cooldown of Params[1]
 * with the skill sound. The boulder is only created when presetControl has a mistPreset.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class RoadRock : Ability
{

    public override void Executive()
    {
        if(TotalObtainCoolingResults())
        {
            PresetControl presetControl = PresetControl.pc;
            if(presetControl != null && presetControl.gc != null)
            {
                List<MonsterPreset> mlist = presetControl.gc.GetMonsterCollection(ReleaseUnit.CampType);
                if(mlist != null && mlist.Count > 0)
                {
                    int index = 0;
                    int step = -1;
                    for(int i = 0; i < mlist.Count; i++)
                    {
                        MonsterPreset m = mlist[i];
                        // 包裹 units are skipped here and checked again below. When no monster
                        // qualifies, index falls back to 0, which may point to one of them.
                        if(m.Life > 0 && step < m.step && m.UnitCategory != UnitCategory.包裹)
                        {
                            step = m.step;
                            index = i;
                        }
                    }
                    MonsterPreset mon = mlist[index];
                    if(mon != null && mon.Life > 0 && mon.UnitCategory != UnitCategory.包裹)
                    {
                        // Uses the monster's live transform position, with its step passed along
                        // separately.
                        Vector3 epos = mon.transform.position;
                        ElementPreset elem = ReleaseUnit.GetComponent<ElementPreset>();
                        if(presetControl != null && presetControl.mistPreset != null && elem != null)
                        {
                            presetControl.EstablishBoulder(epos, elem, mon.step);
                            // The cooldown starts only after a boulder was placed.
                            SkillCooling();
                        }
                    }
                }
            }
        }
    }

    private void SkillCooling()
    {
        float value = Convert.ToSingle(Params[1]);
        TotalSkillCooling(value);
        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }
}
