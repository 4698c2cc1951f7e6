/*
 * When run on a living unit, deals an extra AttackForce times Params[1] with chance Params[0]; a
 * Params[0] of 0.2 succeeds on 20 of 100 rolls.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class MetalAttack : Ability
{

    //主动技能
    public override void Executive(Unit unit)
    {
        float valueA = Convert.ToSingle(Params[0]) * 100;
        float valueB = Convert.ToSingle(Params[1]);
        if (UnityEngine.Random.Range(1, 101) <= valueA && unit != null && unit.Life > 0)
        {

            unit.physicsAttack((int)(ReleaseUnit.AttackForce * valueB), ReleaseUnit);

        }
    }
}
