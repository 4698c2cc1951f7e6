/*
 * Resets a unit's base move speed to Params[0] while keeping its current-to-base ratio, and uses
 * up one DebuffImmunes[0] count.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class Frozen : Ability
{
    //被动技能
    public override void Executive(Unit unit)
    {
        if (PresetControl.pc == null)
            return;
        if (unit.DebuffImmunes[0] > 0)
        {


            float value = Convert.ToSingle(Params[0]);
            // Example: a speed of 50 on a base of 100 gives a ratio of 0.5, so with Params[0] at
            // 60 the new speed is 30.
            float speedRatio = (float)unit.MoveSpeed / (float)unit.MoveSpeedBase;
            unit.MoveSpeedBase = (int)value;
            unit.MoveSpeed = (int)(unit.MoveSpeedBase * speedRatio);
            unit.DebuffImmunes[0]--;
        }
    }
}
