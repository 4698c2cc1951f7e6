/*
 * Adds value to CriticalHitHurt while applied and subtracts it on removal.
 */
using UnityEngine;

public class BlastInjuryBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.CriticalHitHurt += value;
    }
    public override void removeFrom(Unit unit)
    {
        unit.CriticalHitHurt -= value;
    }
}
