/*
 * Sets IsInjuryFree while applied and clears it on removal, without counting overlapping buffs.
 */
using UnityEngine;

public class InjuryFreeBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.IsInjuryFree = true;
    }
    public override void removeFrom(Unit unit)
    {
        unit.IsInjuryFree = false;
    }
}
