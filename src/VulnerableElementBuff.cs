/*
 * Sets the AddInjurys slot indexed by the element enum to value, overwriting it; removal zeroes
 * that slot whatever other buffs share it.
 */
using UnityEngine;

public class VulnerableElementBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.AddInjurys[(int)vulnerableElement] = value;
    }
    public override void removeFrom(Unit unit)
    {
        unit.AddInjurys[(int)vulnerableElement] = 0;
    }
}
