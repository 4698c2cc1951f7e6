/*
 * Adds value to CriticalHitProbability while applied and subtracts it on removal.
 */
using UnityEngine;

public class StormRateBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.CriticalHitProbability += value;
    }
    public override void removeFrom(Unit unit)
    {
        unit.CriticalHitProbability -= value;
    }
}
