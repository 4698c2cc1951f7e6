/*
 * Marks enchantment candidates while off cooldown; any element of category 元素 qualifies, with no
 * ElementSystem check. LiftExecutiveActive highlights all qualifying player elements.
 * LiftExecutivePassive highlights the releasing element when the enchanted one qualifies.
 * Executive(unit) does nothing, so applying the enchantment starts no cooldown here.
 */
using UnityEngine;

public class Dazzling : Ability
{
    #region 属性
    public float DazzlingAddition;
    #endregion

    /// <summary>
    /// 判断是否满足条件
    /// </summary>
    private bool Satisfied(ElementPreset ep)
    {
        if (ep != null && ep.UnitCategory == UnitCategory.元素)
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
        if (TotalObtainCoolingResults())
        {
            // Only the player camp's elements are scanned, whatever the releasing unit's camp.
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
    }

    /// <summary>
    /// 附魔之后执行
    /// </summary>
    public override void LiftExecutivePassive(ElementPreset ep)
    {
        if (TotalObtainCoolingResults())
        {
            ElementPreset element = ReleaseUnit.GetComponent<ElementPreset>();
            if (Satisfied(ep))
            {
                element.StatusDisplay(ElementStatus.互动);
            }
        }
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive(Unit unit)
    {
    }
    #endregion
}
