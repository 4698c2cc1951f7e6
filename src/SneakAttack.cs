/*
 * Executive() arms the ability with a percentage chance of Params[0], sets AttackEffect to "003"
 * and shows an effect on the releaser. The next Executive(unit) then damages the hit monster and
 * disarms.
 */
using UnityEngine;
using System;
public class SneakAttack : Ability
{
    private bool isSneakAttack;
    public override void  Executive()
    {
        float r = Convert.ToSingle(Params[0]) * 100;
        if(UnityEngine.Random.Range(1,101) <= r)
        {
            ReleaseUnit.AttackEffect = "003";
            isSneakAttack = true;
            PresetControl.pc.EstablishBuffDisplay(AbilityCategory.EffectAnimation[0], ReleaseUnit, 0);
        }
    }

    public override void Executive(Unit unit)
    {
        if(isSneakAttack)
        {
            MonsterPreset mon = unit.GetComponent<MonsterPreset>();
            if(mon != null && mon.Life > 0)
            {
                // Example: a 首领 monster takes Params[1] times AttackForce, so 2 and 50 give 100
                // damage.
                if(mon.UnitCategory == UnitCategory.首领)
                {
                    float value = Convert.ToSingle(Params[1]);
                    mon.physicsAttack((int)(value * ReleaseUnit.AttackForce), ReleaseUnit);
                }
                else
                {
                    // A non-首领 monster takes damage equal to its remaining Life.
                    mon.physicsAttack((int)mon.Life, ReleaseUnit);
                }
            }
            // The ability disarms even when the hit unit is no living monster, so an armed attack
            // is used up by any hit.
            ReleaseUnit.AttackEffect = "";
            isSneakAttack = false;
            ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        }
    }


}
