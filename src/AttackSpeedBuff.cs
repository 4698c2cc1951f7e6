/*
 * Adds value to the unit's AttackSpeedMagAdd and recomputes AttackSpeed as AttackSpeedBase divided
 * by it. Removal subtracts and recomputes, so stacked buffs sum in the divisor.
 */
using UnityEngine;

public class AttackSpeedBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.AttackSpeedMagAdd += value;
        unit.AttackSpeed = unit.AttackSpeedBase / unit.AttackSpeedMagAdd;
    }
    public override void removeFrom(Unit unit)
    {
        unit.AttackSpeedMagAdd -= value;
        unit.AttackSpeed = unit.AttackSpeedBase / unit.AttackSpeedMagAdd;
    }
}
