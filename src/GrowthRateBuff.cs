/*
 * Raises MoveSpeed by value times MoveSpeedBase, truncated to int, and takes the recomputed amount
 * off again on removal.
 */
using UnityEngine;

public class GrowthRateBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.MoveSpeed += (int)(unit.MoveSpeedBase * value);
    }
    public override void removeFrom(Unit unit)
    {
        unit.MoveSpeed -= (int)(unit.MoveSpeedBase * value);
    }
}
