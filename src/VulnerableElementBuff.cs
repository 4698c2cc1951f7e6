using UnityEngine;

public class VulnerableElementBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.AddInjurys[(int)buffEasyAdd] = value;
    }
    public override void removeFrom(Unit unit)
    {
        unit.AddInjurys[(int)buffEasyAdd] = 0;
    }
}
