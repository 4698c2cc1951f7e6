/*
 * Gives every element of the releaser's camp a flat attack-value buff that grows with the wave
 * number.
 */
using UnityEngine;
using System;
public class Veteran : Ability
{   
    public override void  Executive()
    {
        PresetControl presetControl = PresetControl.pc;
        if(presetControl != null)
        {
            BasicsUnitController unitControl = presetControl.gc.GetUnitController(ReleaseUnit.CampType);
            if(unitControl != null && unitControl.elementPresets != null)
            {
                foreach(ElementPreset ele in unitControl.elementPresets)
                {
                    // Example: Params[0] of 2 in wave 5 gives each element a buff value of 10.
                    float value = Convert.ToSingle(Params[0]) * GameControl.wave;
                    AttackForceValueBuff buff = new AttackForceValueBuff();
                    buff.InitialValue();
                    buff.buffCategory = BuffCategory.攻击值;
                    buff.ParentUnit = ReleaseUnit;
                    buff.value = value;
                    buff.HurtUnit = ele;
                    buff.Ability = this;
                    ele.addBuff(buff);
                    PresetControl.pc.BuffEffectDisplay(buff, ele);
                }
            }
        }
    }

    private void SkillCooling()
    {
        float value = Convert.ToSingle(Params[0]);
        TotalSkillCooling(value);
    }
}
