/*
 * Scales damage to 精英 and 首领 units by Params[0]; other units take it unchanged.
 */
using System;
using UnityEngine;

public class DeathOfKing : Ability
{
    #region 方法  
    /// <summary>
    /// 计算伤害
    /// </summary>
    /// <param name="unit">受伤目标</param>
    /// <param name="hurt">伤害值</param>
    public override int ExecuteHurt(Unit unit, int hurt)
    {
        if (unit.UnitCategory == UnitCategory.精英 || unit.UnitCategory == UnitCategory.首领)
            return (int)(Convert.ToSingle(Params[0]) * hurt);
        return hurt;
    }
    #endregion
}
