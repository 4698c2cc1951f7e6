/*
 * Runs when the cooling check passes and the given unit is a monster. It calls EstablishMist at
 * the monster's position, starts the cooldown from Params[3], and plays the skill sound with
 * Params[2] as an extra argument.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class Mist : Ability
{
    //被动技能
    public override void Executive(Unit unit)
    {
        if (TotalObtainCoolingResults())
        {
            MonsterPreset monsterPreset = unit.GetComponent<MonsterPreset>();
            if (monsterPreset != null)
            {
                float value = Convert.ToSingle(Params[3]);
                Vector3 position = monsterPreset.transform.position;
                ElementPreset elementPreset = ReleaseUnit.transform.GetComponent<ElementPreset>();
                PresetControl pc = PresetControl.pc;
                // The cooldown and sound happen only when mistPreset and the caster's
                // ElementPreset are present.
                if (pc != null && pc.mistPreset != null && elementPreset != null)
                {
                    pc.EstablishMist(position, elementPreset, monsterPreset);
                    TotalSkillCooling(value);
                    elementPreset.PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0], Convert.ToSingle(Params[2]));
                }
            }
        }
    }
}
