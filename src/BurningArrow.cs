/*
 * Fires a magic arrow from the releasing element toward the hit unit on every Nth call, where N is
 * Params[0].
 */
using System;
using UnityEngine;

public class BurningArrow : Ability
{
    #region 属性
    private int count = 0;
    #endregion
    #region 方法
    /// <summary>
    /// 执行
    /// </summary>
    /// <param name="unit">受伤害目标</param>
    public override void Executive(Unit unit)
    {
        PresetControl pc = PresetControl.pc;
        if (pc == null)
            return;
        // count persists across calls. With Params[0] 3 it goes 1, 2, 3, then fires and resets to
        // 0.
        count += 1;
        float Frequency = Convert.ToSingle(Params[0]);
        if (count == Frequency)
        {
            // The reset happens before the element check, so a missing element loses that cycle's
            // arrow.
            count = 0;
            ElementPreset element = ReleaseUnit.GetComponent<ElementPreset>();
            if (element == null)
                return;
            pc.EstablishMagicArrow(unit.transform.position - element.transform.position, element);
            ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        }
    }
    #endregion
}
