/*
 * Keeps one critical-rate blessing per releaser and lets it be moved to another element.
 * Executive() places the blessing, and Executive(unit) removes it from its current holder and puts
 * it on the dropped element. The releaser's blessing field records the current holder.
 * RemoveBlessing must clear that field before AddBlessing runs, because otherwise AddBlessing
 * reapplies to the old holder.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class Sensitive : Ability
{
    /// <summary>
    /// Unlike the ability's filtered variants, every player element is marked, with no category
    /// check.
    /// </summary>
    public override void LiftExecutiveActive()
    {
        BasicsUnitController player = PresetControl.pc.gc.GetUnitController(CampType.玩家);
        if(player != null && player.elementPresets != null && player.elementPresets.Count > 0)
        {
            foreach(ElementPreset s in player.elementPresets)
            {
                s.StatusDisplay(ElementStatus.互动);
                
            }
        }
    }

    public override void LiftExecutivePassive(ElementPreset ep)
    {
        ElementPreset parent = ReleaseUnit.GetComponent<ElementPreset>();
        if(parent != null)
        {
            parent.StatusDisplay(ElementStatus.互动);
        }
    }
    
    public override void Executive()
    {
        AddBlessing();
    }

    public override void Executive(Unit unit)
    {
        ElementPreset elem = unit.GetComponent<ElementPreset>();
        PresetControl presetControl = PresetControl.pc;
        if(elem != null && presetControl != null)
        {
            // RemoveBlessing clears parent.blessing, so AddBlessing then falls through to the
            // dropped element instead of the old holder.
            RemoveBlessing();
            AddBlessing(elem);
            presetControl.ElementModify(elem);
            ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        }
    }

    /// <summary>
    /// Finds the buff this ability placed on the holder. If that buff has isFirstExecute set,
    /// removeFrom is called on the holder before the buff leaves the list. Returning right after
    /// Remove avoids continuing a foreach over a list that has just changed. The field is cleared
    /// even when no buff matched.
    /// </summary>
    public void RemoveBlessing()
    {
        ElementPreset parent = ReleaseUnit.GetComponent<ElementPreset>();
        if(parent != null)
        {
            if(parent.blessing != null && parent.blessing.Buffs != null && parent.blessing.Buffs.Count > 0)
            {
                foreach(Buff b in parent.blessing.Buffs)
                {
                    if(b.Ability == this)
                    {
                        if(b.isFirstExecute)
                        {
                            b.removeFrom(parent.blessing);
                        }
                        parent.blessing.Buffs.Remove(b);
                        parent.blessing = null;
                        return;
                    }
                }
            }
            parent.blessing = null;
        }
    }

    /// <summary>
    /// Picks the target in this order: the current holder if any, else the releaser itself when no
    /// elem is given, else elem. A repeated Executive() call therefore adds another buff to the
    /// same holder.
    /// </summary>
    public void AddBlessing(ElementPreset elem = null)
    {
        ElementPreset par_elem = ReleaseUnit.GetComponent<ElementPreset>();

        // Only a placeholder: every branch below replaces it whenever par_elem is non-null.
        ElementPreset child_elem = new ElementPreset();
        if(par_elem != null)
        {
            if(par_elem.blessing != null)
            {
                child_elem = par_elem.blessing;
            }
            else if(elem == null)
            {
                child_elem = par_elem;    
            }
            else 
            {
                child_elem = elem;
            }
            float value = Convert.ToSingle(Params[0]);
            StormRateBuff buff = new StormRateBuff();
            buff.InitialValue();
            buff.buffCategory = BuffCategory.暴击几率;
            buff.value = value;
            buff.ParentUnit = ReleaseUnit;
            buff.HurtUnit = child_elem;
            buff.Ability = this;
            child_elem.addBuff(buff);
            // Records the holder so that RemoveBlessing can find it later.
            par_elem.blessing = child_elem;
            PresetControl.pc.BuffEffectDisplay(buff, child_elem);
        }
    }
}
