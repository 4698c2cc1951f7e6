/*
 * Gives every element returned by GetAround for the releasing element's grid cell a
 * BlastInjuryBuff of category 暴击伤害 with value Params[1], and shows each buff's effect. No duration
 * or cooldown is set here, and no ElementSystem filter is applied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CritChanceAura : Ability
{
    #region 方法
    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive()
    {
        PresetControl pc = PresetControl.pc;
        ElementPreset element = ReleaseUnit.GetComponent<ElementPreset>();
        if (pc != null && element != null)
        {
            // The last GetAround argument is false here, where CritDamageAura passes true.
            List<ElementPreset> elements = pc.gc.GetAround(element.battleGridPreset, ReleaseUnit.CampType, false);
            if (elements != null && elements.Count > 0)
            {
                foreach (ElementPreset ep in elements)
                {
                    BlastInjuryBuff buff = new BlastInjuryBuff();
                    buff.InitialValue();
                    buff.buffCategory = BuffCategory.暴击伤害;
                    buff.value = Convert.ToSingle(Params[1]);
                    buff.ParentUnit = ReleaseUnit;
                    buff.HurtUnit = ep;
                    buff.Ability = this;
                    ep.addBuff(buff);
                    PresetControl.pc.BuffEffectDisplay(buff, ep);
                }
            }
        }
    }
    #endregion
}
