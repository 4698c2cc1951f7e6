/*
 * Swaps or pairs two elements and gives both an attack-speed buff, gated by
 * TotalObtainCoolingResults. Executive chooses by which of the releaser and target sit on a battle
 * grid. A swap updates both grids, resets the drag state and tells other clients through an
 * ExchangeElement RPC. Every path that swaps or buffs ends in SkillCooling. Params[0] is the buff
 * size, Params[1] its duration and Params[2] the cooldown.
 */
using UnityEngine;


public class WindChange : Ability
{
    /// <summary>
    /// Marks every player-camp element with status 互动 when the cooldown check passes.
    /// </summary>
    public override void LiftExecutiveActive()
    {
        if (TotalObtainCoolingResults())
        {
			PresetControl pc = PresetControl.pc;
			BasicsUnitController buc = pc.gc.GetUnitController(CampType.玩家);
			if (buc != null && buc.elementPresets != null && buc.elementPresets.Count > 0)
            {
				foreach(ElementPreset ep in buc.elementPresets)
                {
					ep.StatusDisplay(ElementStatus.互动, 0);
				}
            }
        }
    }
    /// <summary>
    /// Same as the active version, but marks only the releasing unit's element.
    /// </summary>
    public override void LiftExecutivePassive(ElementPreset ep)
    {
        if (TotalObtainCoolingResults())
        {
			ElementPreset ep1 = ReleaseUnit.GetComponent<ElementPreset>();
			if (ep1 != null)
            {
				ep1.StatusDisplay(ElementStatus.互动, 0);
			}
		}
	}

	public override void Executive(Unit unit)
    {
        if (TotalObtainCoolingResults())
        {
			PresetControl pc = PresetControl.pc;
			ElementPreset epA = ReleaseUnit.GetComponent<ElementPreset>();
			ElementPreset epB = unit.GetComponent<ElementPreset>();

			// The releaser is off-grid and the target is on-grid. The releaser's slot is taken
			// from the drag handler's current parent, and the two are swapped there.
			if(epA.battleGridPreset == null && epB.battleGridPreset != null)
            {
				BattleGridPreset ps = pc.dgh.currentParent.GetComponent<BattleGridPreset>();//拖拽位置

                ElementChangePosition(pc,ps,epB.battleGridPreset,epA,epB);
                return;
            }

			// The target is off-grid, so nothing moves: both get the buff, the cooldown starts and
			// the target is handed to ElementModify.
			if(epA.battleGridPreset != null && epB.battleGridPreset == null)
            {
				AddBuffs(epA);
				AddBuffs(epB);
				SkillCooling();
				pc.ElementModify(epB);
                return;
            }

			if (epA.battleGridPreset != null && epB.battleGridPreset != null)
			{
				ElementChangePosition(pc, epA.battleGridPreset, epB.battleGridPreset, epA, epB);
				return;
			}

			// Neither element is on a grid: no buffs and no cooldown, only ElementModify on the
			// target.
			pc.ElementModify(epB);//选择确认
		}
    }

	private void ElementChangePosition(PresetControl pc,BattleGridPreset gridA, BattleGridPreset gridB, ElementPreset elemA, ElementPreset elemB)
    {
        if (gridA != null && gridB != null && elemA != null && elemB != null)
        {
			// Both grids are emptied before either is refilled, so each receives the other's
			// element into an empty slot.
			gridA.RemElement();
			gridB.RemElement();
			gridA.AddElement(elemB);
			gridB.AddElement(elemA);
        }

		pc.dgh.dragDropType = DragDropType.空地;
		// The lattice IDs are sent in the same order as the local swap, with CampType.电脑 as the
		// third argument.
		RangerNet.RangerNetwork.SendGlobalRPC("ExchangeElement", RangerNet.CustomTarget.Othter, new object[] { gridA.latticeID, gridB.latticeID,CampType.电脑});
		// The drag reset, the RPC, the buffs and the cooldown follow the guarded swap.
		AddBuffs(elemA);
		AddBuffs(elemB);
		SkillCooling();
    }

	private void AddBuffs(Unit unit)
    {
		AttackSpeedBuff asb = new AttackSpeedBuff();
		asb.InitialValue();
		asb.buffCategory = BuffCategory.攻击速度;
		// The buff adds Params[0] to the target's attack-speed divisor for Params[1] seconds.
		asb.value = System.Convert.ToSingle(Params[0]);
		asb.DurationTime = System.Convert.ToSingle(Params[1]);
		asb.EndTime = Time.time + System.Convert.ToSingle(Params[1]);
		asb.ParentUnit = ReleaseUnit;//生产者
		asb.HurtUnit = unit;//伤害者
		asb.Ability = this;
		unit.addBuff(asb);
		PresetControl.pc.BuffEffectDisplay(asb, unit);
	}

	private void SkillCooling()
    {
		// Params[2] is passed to TotalSkillCooling. The two sounds then come from index 0 and 1 of
		// the ability category's sound arrays.
		float value = System.Convert.ToSingle(Params[2]);
		TotalSkillCooling(value);

		ElementPreset ep = ReleaseUnit.GetComponent<ElementPreset>();
		ep.PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
		ep.PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[1], AbilityCategory.SkillSoundCategoryEffect[1]);
	}
}
