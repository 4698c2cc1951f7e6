/*
 * On each hit, puts a VulnerableBuff on the hit unit with strength Params[0] and duration
 * Params[1]. The end time is counted from the current Time.time.
 */
using UnityEngine;
using System;
public class ThunderAttack : Ability
{
    public override void Executive(Unit unit)
    {
        float value = Convert.ToSingle(Params[0]);
        float time = Convert.ToSingle(Params[1]);
        VulnerableBuff buff = new VulnerableBuff();
   
        buff.InitialValue();
        buff.buffCategory = BuffCategory.易伤;
        buff.value = value;
        buff.DurationTime = time;
        buff.EndTime = Time.time + time;
        buff.ParentUnit = ReleaseUnit;
        buff.HurtUnit = unit;
        buff.Ability = this;
        unit.addBuff(buff);
    }
}
