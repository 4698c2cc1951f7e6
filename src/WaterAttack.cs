/*
 * Slows a living target with a DecelerateBuff: Params[0] is the fraction of MoveSpeedBase removed
 * and Params[1] is the duration in seconds.
 */
using UnityEngine;

public class WaterAttack : Ability
{
    public override void Executive(Unit unit)
    {
        if(unit != null && unit.Life > 0)
        {
            // Dead or null targets return before Params are read.
            float value = System.Convert.ToSingle(Params[0]);
            float time = System.Convert.ToSingle(Params[1]);
            DecelerateBuff db = new DecelerateBuff();
            db.InitialValue();
            db.buffCategory = BuffCategory.减速;
            db.value = value;
            db.DurationTime = time;
            db.EndTime = Time.time + time;
            db.ParentUnit = ReleaseUnit;//生产者
            db.HurtUnit = unit;//伤害者
            db.Ability = this;
            unit.addBuff(db);
        }
    }
}
