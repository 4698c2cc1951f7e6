/*
 * Slows a unit by value times MoveSpeedBase, floored at zero. The amount cut off by the floor is
 * kept, so removal restores only what was taken. Example: speed 30, base 100, value 0.5 gives
 * clamped 20, and removal adds 30.
 */
using UnityEngine;

public class DecelerateBuff : Buff
{
	int clamped;//减到0时没减掉的移速，移除时不加回
    public override void execute(Unit unit)
    {
		unit.MoveSpeed -= (int)(unit.MoveSpeedBase * value);
		if(unit.MoveSpeed < 0)
        {
			clamped = -unit.MoveSpeed;
			unit.MoveSpeed = 0;
		}
	}
    public override void removeFrom(Unit unit)
    {
		unit.MoveSpeed += (int)(unit.MoveSpeedBase * value) - clamped;
	}
}
