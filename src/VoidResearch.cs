/*
 * Gives each ElementPreset of the releasing unit's camp an AttackForceBuff of category 攻击力. Its
 * value is Params[0], it keeps InitialValue's one-second duration, and its effect is shown on that
 * element.
 */
using UnityEngine;
public class VoidResearch :Ability
{
    public override void Executive()
    {
		PresetControl pc = PresetControl.pc;
		if (pc != null && pc.gc != null)
		{
			BasicsUnitController buc = pc.gc.GetUnitController(ReleaseUnit.CampType);
			if (buc != null && buc.elementPresets.Count > 0)
			{
				foreach (ElementPreset ep in buc.elementPresets)
                {
					AttackForceBuff afb = new AttackForceBuff();
					afb.InitialValue();
					afb.buffCategory = BuffCategory.攻击力;
					afb.ParentUnit = ReleaseUnit;
					// Params[0] is converted again for each element; it is the fraction of
					// AttackForceBase that the buff adds.
					afb.value = System.Convert.ToSingle(Params[0]);
					afb.HurtUnit = ep;
					afb.Ability = this;
					ep.addBuff(afb);
					PresetControl.pc.BuffEffectDisplay(afb, ep);
				}
			}
		}
    }
}
