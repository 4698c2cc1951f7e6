/*
 * Gives an attack-force buff to the surrounding elements found by GetAround whose ElementSystem
 * contains 0. Executive finds the neighbours from the releasing unit's battleGridPreset, and
 * AddBuffs builds one AttackForceBuff per match with value Params[1]. No duration or cooldown is
 * set here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Blow : Ability
{
    #region 方法
    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive()
    {
        PresetControl pc = PresetControl.pc;
        ElementPreset element = ReleaseUnit.GetComponent<ElementPreset>();
        if (pc != null && pc.gc != null && element != null)
        {
            List<ElementPreset> elements = PresetControl.pc.gc.GetAround(element.battleGridPreset, ReleaseUnit.CampType, true);
            if (elements != null && elements.Count > 0)
            {
                foreach (ElementPreset ep in elements)
                {
                    // Elements whose ElementSystem lacks 0 are skipped. An element that lists 0
                    // more than once still gets only one buff per call.
                    if (Array.Exists(ep.ElementSystem, s => s == 0))
                        AddBuffs(ep);
                }
            }
        }
    }

    /// <summary>
    /// 给技能buff
    /// </summary>
    private void AddBuffs(Unit unit)
    {
        float valueA = Convert.ToSingle(Params[1]);
        AttackForceBuff buff = new AttackForceBuff();
        buff.InitialValue();
        buff.buffCategory = BuffCategory.攻击力;
        buff.value = valueA;
        buff.ParentUnit = ReleaseUnit;
        buff.HurtUnit = unit;
        buff.Ability = this;
        unit.addBuff(buff);
        PresetControl.pc.BuffEffectDisplay(buff, unit);
    }
    #endregion
}
