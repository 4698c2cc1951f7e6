/*
 * Raises the releaser's critical stats and turns critical hits into a stone strike on every
 * monster. Executive() adds Params[0] to the critical probability and Params[1] to the critical
 * damage each time it runs. ExecuteCritical and Executive(unit) both deal CriticalHitHurt times
 * AttackForce to every monster in the camp collection and create a stone at each one.
 * Executive(unit) makes its own roll first. IsBuffCooling decides once per strike whether a stun
 * of Params[2] is added, and if so starts a cooldown of Params[3].
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class RockGuard : Ability
{
    /// <summary>
    /// Set by IsBuffCooling before each strike and read by AddBuff for every monster hit by that
    /// strike.
    /// </summary>
    private bool isBuff;
    public override void Executive()
    {
        // The stats grow cumulatively, so each call adds the parameters again.
        ReleaseUnit.CriticalHitProbability += Convert.ToSingle(Params[0]);
        ReleaseUnit.CriticalHitHurt += Convert.ToSingle(Params[1]);
    }

    public override void ExecuteCritical(Unit unit)
    {
        PresetControl presetControl = PresetControl.pc;
        if(presetControl != null && presetControl.gc != null)
        {
            // This must run before the loop, so that every monster of one strike sees the same
            // isBuff value.
            IsBuffCooling();
            
            // Example: CriticalHitHurt 1.5 and AttackForce 40 give 60 damage to each monster,
            // truncated to int.
            int value = (int)(ReleaseUnit.CriticalHitHurt * ReleaseUnit.AttackForce);
            List<MonsterPreset> mlist = presetControl.gc.GetMonsterCollection(ReleaseUnit.CampType);
            if(mlist != null && mlist.Count > 0)
            {
                foreach(MonsterPreset m in mlist)
                {
                    m.physicsAttack(value, ReleaseUnit);
                    PresetControl.pc.EstablishStone(m.transform.position, ReleaseUnit.GetComponent<ElementPreset>());
                    AddBuff(m);
                }
            }
        }
    }
    public override void Executive(Unit unit)
    {
        // Example: a probability of 0.2 gives r = 20. The integer Random.Range(1, 101) yields 1 to
        // 100, so 20 of the 100 outcomes trigger the strike.
        float r = ReleaseUnit.CriticalHitProbability * 100;
        if(UnityEngine.Random.Range(1, 101) <= r)
        {   
            PresetControl presetControl = PresetControl.pc;
            if(presetControl != null && presetControl.gc != null)
            {
                IsBuffCooling();
                
                List<MonsterPreset> mlist = presetControl.gc.GetMonsterCollection(ReleaseUnit.CampType);
                if(mlist != null && mlist.Count > 0)
                {
                    foreach(MonsterPreset m in mlist)
                    {
                        m.physicsAttack((int)(ReleaseUnit.CriticalHitHurt * ReleaseUnit.AttackForce), ReleaseUnit);
                        PresetControl.pc.EstablishStone(m.transform.position, ReleaseUnit.GetComponent<ElementPreset>());
                        AddBuff(m);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears isBuff first, so a strike made while the skill is cooling adds no stun.
    /// </summary>
    private void IsBuffCooling()
    {
        isBuff = false;
        if(TotalObtainCoolingResults())
        {
            isBuff = true;
            SkillCooling();
        }
    }

    private void AddBuff(Unit unit)
    {
        if(isBuff)
        {
            StunBuff buff = new StunBuff();
            buff.InitialValue();
            buff.buffCategory = BuffCategory.击晕;
            buff.ParentUnit = ReleaseUnit;
            buff.HurtUnit = unit;
            buff.Ability = this;
            buff.DurationTime = Convert.ToSingle(Params[2]);
            // EndTime is absolute game time, while DurationTime holds the length.
            buff.EndTime = Time.time + Convert.ToSingle(Params[2]);
            unit.addBuff(buff);
        }
    }

    private void SkillCooling()
    {
        float value = Convert.ToSingle(Params[3]);
        TotalSkillCooling(value);
        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }
    
}
