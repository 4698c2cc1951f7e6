/*
 * Lets a releasing unit absorb a qualifying element into the law wall. An element qualifies when
 * its category is 元素, its ElementSystem contains 5, and lawWallST exists. The two Lift methods
 * mark candidates with the 互动 status once the cooldown has run out. Executive does the absorption:
 * it adds the element's Level to lawWallST.valueA and starts a cooldown of Params[0] seconds.
 */
using System;
using UnityEngine;

public class BlessingWall : Ability
{
    /// <summary>
    /// 判断是否满足升级条件
    /// </summary>
    private bool Satisfied(ElementPreset ep)
    {
        if (ep != null && ep.UnitCategory == UnitCategory.元素 && Array.Exists(ep.ElementSystem, s => s == 5) && PresetControl.pc.lawWallST != null)
        {
            return true;
        }
        return false;
    }

    #region 方法
    /// <summary>
    /// 附魔激活技能之前执行
    /// </summary>
    public override void LiftExecutiveActive()
    {
        // The cooldown is checked directly here. With ReleaseTime 10 and CoolingTime 5, nothing is
        // shown until Time.time reaches 15.
        if (Time.time < ReleaseTime + CoolingTime)
            return;
        BasicsUnitController buc = PresetControl.pc.gc.GetUnitController(CampType.玩家);
        if (buc != null && buc.elementPresets != null && buc.elementPresets.Count > 0)
        {
            foreach (ElementPreset ep in buc.elementPresets)
            {
                if (Satisfied(ep))
                    ep.StatusDisplay(ElementStatus.互动);
            }
        }
    }

    /// <summary>
    /// 附魔之后执行
    /// </summary>
    public override void LiftExecutivePassive(ElementPreset ep)
    {
        if (Time.time < ReleaseTime + CoolingTime)
            return;
        ElementPreset element = ReleaseUnit.GetComponent<ElementPreset>();
        // Here the releasing unit, not the candidate, is marked when the enchanted element
        // qualifies.
        if (element != null && Satisfied(ep))
        {
            element.StatusDisplay(ElementStatus.互动);
        }
    }

    /// <summary>
    /// 执行        
    /// </summary>
    /// <param name="unit">附魔目标</param>
    public override void Executive(Unit unit)
    {
        PresetControl pc = PresetControl.pc;
        ElementPreset elem = unit.GetComponent<ElementPreset>();
        // Each failed check below hands the element back through ElementModify(elem). The
        // exception is the null check on elem, pc and pc.gc, which does nothing at all.
        if (pc.lawWallST != null)
        {
            if (TotalObtainCoolingResults())
            {
                if (elem != null && pc != null && pc.gc != null)
                {
                    if (Satisfied(elem))
                    {
                        // The wall gain and the cooldown run once for each ability on the
                        // releasing unit whose AbilityCategoryID is 25. With no such ability, the
                        // element is neither absorbed nor handed back.
                        foreach (Ability ability in ReleaseUnit.Abilitys)
                        {
                            if (ability.AbilityCategoryID == 25)
                            {
                                pc.lawWallST.valueA += elem.Level;
                                pc.ElementModify(null);
                                SkillCooling();
                            }
                        }
                    }
                    else
                        pc.ElementModify(elem);
                }
            }
            else
                pc.ElementModify(elem);
        }
        else
            pc.ElementModify(elem);
    }

    /// <summary>
    /// 技能冷却
    /// </summary>
    private void SkillCooling()
    {
        float Cooling = Convert.ToSingle(Params[0]);
        TotalSkillCooling(Cooling);
    }
    #endregion
}
