using UnityEngine;

public class AttackForceDeBuff : Buff
{
    public override void execute(Unit unit)
    {
        Ability.SkillExecutionStatus = SkillExecutionStatus.执行;
        unit.AttackForce -= (int)(value * unit.AttackForceBase);
    }

    public override void removeFrom(Unit unit)
    {
        Ability.SkillExecutionStatus = SkillExecutionStatus.未执行;
        unit.AttackForce += (int)(value * unit.AttackForceBase);
    }
}
