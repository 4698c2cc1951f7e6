/*
 * Turns a player element whose ElementSystem contains 5 into the element data entry with the same
 * Level, Element 0, and an ElementSystem containing 3. The Lift methods mark candidates with 互动
 * while off cooldown. Executive destroys the target, creates the replacement for the player at
 * pc.gridPreset.latticeID, and starts a Params[0]-second cooldown.
 */
using System;
using UnityEngine;

public class EarthToGold : Ability
{
    /// <summary>
    /// 判断是否满足升级条件
    /// </summary>
    private bool Satisfied(ElementPreset ep)
    {
        if (ep != null && ep.UnitCategory == UnitCategory.元素 && Array.Exists(ep.ElementSystem, s => s == 5))
        {
            return true;
        }
        return false;
    }

    #region 方法
    /// <summary>
    /// Marks every qualifying player element without checking that a replacement entry exists,
    /// unlike LiftExecutivePassive.
    /// </summary>
    public override void LiftExecutiveActive()
    {
        if (TotalObtainCoolingResults())
        {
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
            if (element != null && Satisfied(ep))
            {
                // The releasing element is marked only when a replacement entry exists for the
                // enchanted element's Level.
                if(GameData.getAllData<ElementData>().Find(s => s.Level == ep.Level && s.Element == 0 && Array.Exists(s.ElementSystem, a => a == 3)) != null)
                    element.StatusDisplay(ElementStatus.互动);
            }
        }
    }

    /// <summary>
    /// 执行        
    /// </summary>
    public override void Executive(Unit unit)
    {
        // Computer-camp targets are ignored, and so is any target while on cooldown. Neither of
        // these paths calls ElementModify.
        if (unit.CampType == CampType.电脑)
            return;
        if (TotalObtainCoolingResults())
        {
            ElementPreset elem = unit.GetComponent<ElementPreset>();
            PresetControl pc = PresetControl.pc;
            if (pc != null && pc.gc != null)
            {
                if (Satisfied(elem))
                {
                    ElementData element = GameData.getAllData<ElementData>().Find(s => s.Level == elem.Level && s.Element == 0 && Array.Exists(s.ElementSystem, a => a == 3));
                    if (element != null)
                    {
                        // The target is destroyed first, then the replacement is created at
                        // pc.gridPreset.latticeID. For a level 2 target, the lookup picks the
                        // level 2 entry with Element 0.
                        elem.DestroyElement();
                        PresetControl.pc.gc.Create(pc.gridPreset.latticeID, element.ID, CampType.玩家);
                        SkillCooling();
                    }
                    else
                        pc.ElementModify(elem);
                }
                else
                    pc.ElementModify(elem);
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
