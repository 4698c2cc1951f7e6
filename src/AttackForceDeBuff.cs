/*
 * Lowers AttackForce by value times AttackForceBase, truncated to int, and adds the recomputed
 * amount back on removal.
 */
using UnityEngine;

public class AttackForceDeBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.AttackForce -= (int)(value * unit.AttackForceBase);
    }

    public override void removeFrom(Unit unit)
    {
        unit.AttackForce += (int)(value * unit.AttackForceBase);
    }
}
