/*
 * On each interval tick, a living unit takes value times addLayer physical damage from ParentUnit.
 * For example, value 10 with 3 layers deals 30.
 */
using UnityEngine;

public class HurtBuff : Buff
{
    public override void executeInterval(Unit unit)
    {
        if(unit.Life > 0)
        {
            unit.physicsAttack((int)(value * addLayer),ParentUnit);
		}
	}
}
