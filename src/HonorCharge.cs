/*
 * Runs when the cooling check passes and the caster has an ElementPreset. It calls
 * EstablishCavalry through PresetControl.pc and starts the cooldown from Params[0]; otherwise no
 * cooldown starts.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class HonorCharge : Ability
{
    //主动技能
    public override void Executive()
    {
        if (TotalObtainCoolingResults())
        {
            PresetControl pc = PresetControl.pc;
            ElementPreset elementPreset = ReleaseUnit.transform.GetComponent<ElementPreset>();
            if (pc != null && elementPreset != null)
            {
                //生成
                pc.EstablishCavalry(elementPreset);

                TotalSkillCooling(Convert.ToSingle(Params[0]));
            }
        }
    }
}
