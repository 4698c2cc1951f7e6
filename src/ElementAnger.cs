/*
 * Deals wave-scaled damage to every living monster the releasing unit's camp faces, either by
 * manual cast or by enchanting an element. ManualExecutive uses Params[0] times GameControl.wave.
 * Executive(unit) also multiplies by the target element's Level, spawns a fireball at each hit
 * monster, and calls ElementModify. Both paths start a Params[1]-second cooldown, but only the
 * enchant path plays sounds. The Lift methods mark any 元素 element as a candidate while off
 * cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ElementAnger : Ability
{
    /// <summary>
    /// 判断是否满足升级条件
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
                element.StatusDisplay(ElementStatus.互动);
            }
        }
    }

    /// <summary>
    /// 手动执行        
    /// </summary>
    /// <param name="es">手动附魔目标系</param>
    public override void ManualExecutive(ElementSystem es)
    {
        if (TotalObtainCoolingResults())
        {
            // With Params[0] 5 on wave 6, each living monster takes 30, truncated to int.
            float valueA = Convert.ToSingle(Params[0]) * GameControl.wave;
            List<MonsterPreset> monsters = PresetControl.pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
            if (monsters != null && monsters.Count > 0)
            {
                for (int i = 0; i < monsters.Count; i++)
                {
                    MonsterPreset m = monsters[i];
                    if (m.Life > 0)
                    {
                        // When the hit is expected to kill, the index steps back. This keeps the
                        // next monster from being skipped if the dead one leaves the list. The
                        // test compares Life with valueA, not with the damage actually applied.
                        if (m.Life <= valueA)
                            i--;
                        m.physicsAttack((int)valueA, ReleaseUnit);
                    }
                }
            }
            // The cooldown starts even when no monster is hit.
            float Cooling = Convert.ToSingle(Params[1]);
            TotalSkillCooling(Cooling);
        }
    }

    /// <summary>
    /// 执行    
    /// </summary>
    /// <param name="unit">附魔目标</param>
    public override void Executive(Unit unit)
    {
        if (TotalObtainCoolingResults())
        {
            ElementPreset elem = unit.GetComponent<ElementPreset>();
            ElementPreset element = ReleaseUnit.GetComponent<ElementPreset>();
            PresetControl pc = PresetControl.pc;
            if (pc != null && pc.gc != null && Satisfied(elem) && element != null)
            {
                // Params[0] 5, Level 3 and wave 4 give 60 damage per living monster.
                float valueA = Convert.ToSingle(Params[0]) * elem.Level * GameControl.wave;
                List<MonsterPreset> monsters = PresetControl.pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
                if (monsters != null && monsters.Count > 0)
                {
                    for (int i = 0; i < monsters.Count; i++)
                    {
                        MonsterPreset m = monsters[i];
                        if (m.Life > 0)
                        {
                            // The same step-back as in ManualExecutive.
                            if (m.Life <= valueA)
                                i--;
                            m.physicsAttack((int)valueA, ReleaseUnit);
                            pc.EstablishFireBall(m.transform.position, elem);
                        }
                    }
                }
                // Success calls ElementModify with null, while a failed check passes elem instead.
                // Being on cooldown calls neither.
                pc.ElementModify(null);
                SkillCooling();
            }
            else
                pc.ElementModify(elem);
        }
    }

    /// <summary>
    /// 技能冷却
    /// </summary>
    private void SkillCooling()
    {
        float Cooling = Convert.ToSingle(Params[1]);
        TotalSkillCooling(Cooling);
        ElementPreset element = ReleaseUnit.GetComponent<ElementPreset>();
        // Two sound pairs, at indices 0 and 1, play one after the other.
        element.PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        element.PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[1], AbilityCategory.SkillSoundCategoryEffect[1]);
    }
    #endregion
}
