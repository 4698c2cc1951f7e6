/*
 * On each hit, stuns the hit unit for Params[1] seconds with probability Params[0]. This ability
 * sets no cooldown.
 */
using System;
using UnityEngine;

public class EarthAttack : Ability
{
    /// <summary>
    /// 执行        
    /// </summary>
    public override void Executive(Unit unit)
    {
        float Probability = Convert.ToSingle(Params[0]) * 100;
        float stunTime = Convert.ToSingle(Params[1]);
        // With Params[0] 0.3 the threshold is 30, so rolls 1 to 30 out of 1 to 100 succeed. Null
        // or dead targets are skipped after the roll.
        if (UnityEngine.Random.Range(1, 101) <= Probability)
        {
            if (unit != null && unit.Life > 0)
            {
                StunBuff buff = new StunBuff();
                buff.InitialValue();
                buff.buffCategory = BuffCategory.击晕;
                buff.ParentUnit = ReleaseUnit;
                buff.HurtUnit = unit;
                buff.Ability = this;
                buff.DurationTime = stunTime;
                buff.EndTime = Time.time + stunTime;
                unit.addBuff(buff);
            }
        }
    }
}
