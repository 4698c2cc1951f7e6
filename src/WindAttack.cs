/*
 * Raises the releasing unit's AttackSpeedMagAdd by Params[0] and recomputes AttackSpeed. With base
 * 1 and a multiplier going from 1 to 1.25, AttackSpeed becomes 0.8.
 */
using UnityEngine;
public class WindAttack : Ability
{
    public override void Executive()
    {
		float value = System.Convert.ToSingle(Params[0]);
		ReleaseUnit.AttackSpeedMagAdd += value;
		ReleaseUnit.AttackSpeed = ReleaseUnit.AttackSpeedBase / ReleaseUnit.AttackSpeedMagAdd;
	}
}
