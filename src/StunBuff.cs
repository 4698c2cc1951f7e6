/*
 * Stops a unit from walking. On removal, walking resumes only if exactly one buff of category 击晕
 * is in the unit's Buffs at that moment.
 */
using UnityEngine;

public class StunBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.IsWalk = false;
    }
    public override void removeFrom(Unit unit)
    {
        int stun=0;
        foreach(Buff b in unit.Buffs)
        {
            if(b.buffCategory == BuffCategory.击晕)
            {
                stun++;
            }
        }
        // A count of zero or of two and more leaves IsWalk unchanged, so overlapping stuns keep
        // the unit stopped.
        if(stun == 1)
        {
            unit.IsWalk = true;
        }
    }
}
