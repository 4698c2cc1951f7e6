/*
 * Spawns a random element for the player on a random ground cell, then starts a cooldown of
 * Params[0] seconds with the skill sound.
 */
using System;
using UnityEngine;

public class BonusChance : Ability
{
    #region 方法
    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive()
    {
        if (TotalObtainCoolingResults())
        {
            // Computer-camp units pass the cooldown check but never spawn anything.
            if (ReleaseUnit.CampType == CampType.电脑)
                return;
            PresetControl pc = PresetControl.pc;
            if (pc != null && pc.gc != null && pc.gc.CallorNot(CampType.玩家))
            {
                int groundID = pc.gc.RandomGroundID(CampType.玩家);           //随机空地
                // A ground id of 0 is treated as no cell available, so nothing is created and the
                // cooldown does not start.
                if (groundID != 0)
                {
                    int elementID = pc.gc.RandomElementID();
                    PresetControl.pc.gc.Create(groundID, elementID, CampType.玩家);
                    SkillCooling();
                }
            }
        }
    }

    /// <summary>
    /// 技能冷却
    /// </summary>
    private void SkillCooling()
    {
        float Cooling = Convert.ToSingle(Params[0]);
        TotalSkillCooling(Cooling);
        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }
    #endregion
}
