/*
 * When the cooldown is ready and no 首领 monster is present, packs the first monster of the camp
 * collection using Params[0]. It then starts a cooldown of Params[1] and plays the skill sound.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class SurpriseBox : Ability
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
                    foreach(MonsterPreset m in mlist)
                    {
                        // A single 首领 anywhere in the list cancels the whole cast, and the
                        // cooldown does not start.
                        if(m.UnitCategory == UnitCategory.首领)
                        {
                            return;
                        }
                    }
                    ElementPreset elem = ReleaseUnit.GetComponent<ElementPreset>();
                    if(elem != null)
                    {
                        // The target is simply mlist[0], with no check on its Life or step.
                        presetControl.EstablishPacking(mlist[0], elem, Convert.ToSingle(Params[0]));
                        SkillCooling();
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
