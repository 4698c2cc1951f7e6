/*
 * Works as a two-step stun. Executive() rolls Params[0] as a percentage and, on success, sets
 * AttackEffect to "002" and arms isStun. The next Executive(unit) then stuns every living monster
 * within Params[1] grid distances of the hit unit for Params[2], clears the effect, disarms and
 * plays the skill sound.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class SandTrap : Ability
{

    private bool isStun;
    public override void Executive()
    {
        // Example: Params[0] of 0.3 gives r = 30, so outcomes 1 to 30 of Random.Range(1, 101) arm
        // the trap.
        float r = Convert.ToSingle(Params[0]) * 100;
        if(UnityEngine.Random.Range(1,101) <= r)
        {
            ReleaseUnit.AttackEffect = "002";
            isStun = true;
        }
    }

    public override void Executive(Unit unit)
    {
        if(isStun)
        {
            float radius = Convert.ToSingle(Params[1]);
            float value = Convert.ToSingle(Params[2]);
            PresetControl presetControl = PresetControl.pc;
            if(presetControl != null && presetControl.gc != null)
            {
                // The collection is looked up by the hit unit's camp, not the releaser's.
                List<MonsterPreset> mlist = presetControl.gc.GetMonsterCollection(unit.CampType);
                if(mlist != null && mlist.Count > 0)
                {
                    foreach(MonsterPreset m in mlist)
                    {
                        // The radius is in grid units: Params[1] of 2 means twice
                        // Consts.SKILL_GRID_DISTANCE, measured from the hit unit.
                        if(Vector3.Distance(unit.transform.position, m.transform.position) <= Consts.SKILL_GRID_DISTANCE * radius && m != null && m.Life > 0)
                        {
                            StunBuff buff = new StunBuff();
                            buff.InitialValue();
                            buff.buffCategory = BuffCategory.击晕;
                            buff.ParentUnit = ReleaseUnit;
                            buff.HurtUnit = m;
                            buff.Ability = this;
                            buff.DurationTime = value;
                            buff.EndTime = Time.time + value;
                            m.addBuff(buff);
                        }
                    }
                    // The reset happens only inside the non-empty list branch. With no monsters,
                    // isStun and the effect stay set for the next hit.
                    ReleaseUnit.AttackEffect = "";
                    isStun = false;
                    ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
                }
            }
        }
    }
}
