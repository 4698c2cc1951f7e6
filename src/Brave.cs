/*
 * Sets the releasing unit's skill attack bonus to Params[0] times the number of monsters currently
 * returned for its camp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Brave : Ability
{
    #region 方法  
    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive()
    {
        PresetControl pc = PresetControl.pc;
        if (pc != null && pc.gc != null)
        {
            List<MonsterPreset> monsterPreset = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);          //获取目标单位或多个目标单位
            if (monsterPreset != null && monsterPreset.Count > 0)
            {
                float valueA = Convert.ToSingle(Params[0]) * monsterPreset.Count;
                // The previous bonus is removed before the new one is added, so each call replaces
                // it. With Params[0] 2 and 5 monsters the bonus becomes 10. An empty list leaves
                // the old bonus in place.
                ReleaseUnit.AttackForce -= ReleaseUnit.AttackForceSkillAdd;
                ReleaseUnit.AttackForceSkillAdd = (int)valueA;
                ReleaseUnit.AttackForce += ReleaseUnit.AttackForceSkillAdd;
            }
        }
    }
    #endregion
}
