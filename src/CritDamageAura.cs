/*
 * Gives every element returned by GetAround for the releasing element's grid cell a StormRateBuff
 * of category 暴击几率 with value Params[1], and shows each buff's effect. Every neighbour qualifies,
 * with no ElementSystem filter, duration or cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CritDamageAura : Ability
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
            // Passes true as the last GetAround argument, where CritChanceAura passes false.
            List<ElementPreset> elements = pc.gc.GetAround(element.battleGridPreset, ReleaseUnit.CampType, true);
            if (elements != null && elements.Count > 0)
            {
                foreach (ElementPreset ep in elements)
                {
                    // A fresh buff object is built per neighbour, so each one holds its own
                    // HurtUnit.
                    StormRateBuff buff = new StormRateBuff();
                    buff.InitialValue();
                    buff.buffCategory = BuffCategory.暴击几率;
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
