/*
 * Subtracts value times MoveSpeedBase from MoveSpeed when executed. Each interval tick adds back
 * addValue times MoveSpeedBase, and removal changes nothing. With base 100, value 0.5 and addValue
 * 0.1, the speed drops by 50 and returns after five ticks.
 */
using UnityEngine;

public class SlowDownBuff : Buff
{
    public override void execute(Unit unit)
    {
		unit.MoveSpeed -= (int)(unit.MoveSpeedBase * value);
	}
    public override void executeInterval(Unit unit)
    {
		unit.MoveSpeed += (int)(unit.MoveSpeedBase * addValue);
	}
}
