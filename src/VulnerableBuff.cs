/*
 * Stores value in BuffAddInjury and adds it to AddInjury. Removal subtracts value and zeroes
 * BuffAddInjury, which therefore holds only the latest such buff's value.
 */
using UnityEngine;

public class VulnerableBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.BuffAddInjury = value;
        unit.AddInjury += unit.BuffAddInjury;
    }
    public override void removeFrom(Unit unit)
    {
        unit.AddInjury -= value;
        unit.BuffAddInjury = 0;
    }
}
