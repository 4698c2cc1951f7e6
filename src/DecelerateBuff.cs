using UnityEngine;

public class DecelerateBuff : Buff
{
    public override void execute(Unit unit)
    {
		unit.MoveSpeed -= (int)(unit.MoveSpeedBase * value);
		if(unit.MoveSpeed < 0)
        {
			unit.MoveSpeed = 0;
		}
	}
    public override void removeFrom(Unit unit)
    {
		unit.MoveSpeed += (int)(unit.MoveSpeedBase * value);
	}
}
