/*
 * Adds a flat amount to AttackForce and marks the ability as 执行; removal reverses both. The value
 * is truncated to int, so 12.7 adds 12.
 */
using UnityEngine;

public class AttackForceValueBuff : Buff
{
    public override void execute(Unit unit)
    {
        Ability.SkillExecutionStatus = SkillExecutionStatus.执行;
        unit.AttackForce += (int)value;
    }

    public override void removeFrom(Unit unit)
    {
        Ability.SkillExecutionStatus = SkillExecutionStatus.未执行;
        unit.AttackForce -= (int)value;
    }
}
