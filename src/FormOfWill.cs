/*
 * Runs when the cooling check passes and the caster's side has both enemy monsters and its own
 * element units. It gives every own element unit a StormRateBuff and a BlastInjuryBuff, both
 * lasting Params[2] seconds, then starts the cooldown from Params[3]. Params[0] through Params[2]
 * are stored in fields before the loop because AddBuff reads them from there. For the player camp,
 * the effect time is also reported to the player controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FormOfWill : Ability
{
    /// <summary>
    /// The first three fields hold the values read on the latest cast and are read again by AddBuff
    /// and SkillCooling.
    /// </summary>
    private float valueA, valueB, valueC, valueD;
    public override void Executive()
    {
        if (TotalObtainCoolingResults())
        {
            PresetControl pc = PresetControl.pc;
            if (pc != null && pc.gc != null)
            {

                List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
                if (monsters != null && monsters.Count > 0)
                {
                    BasicsUnitController basicsUnitController = pc.gc.GetUnitController(ReleaseUnit.CampType);
                    if (basicsUnitController != null && basicsUnitController.elementPresets.Count > 0)
                    {
                        //暴击几率
                        valueA = Convert.ToSingle(Params[0]);
                        //暴击伤害
                        valueB = Convert.ToSingle(Params[1]);

                        //持续时间
                        valueC = Convert.ToSingle(Params[2]);

                        foreach (var option in basicsUnitController.elementPresets)
                        {
                            AddBuff(option);
                        }
                        SkillCooling();
                    }
                }
            }
        }
    }
    private void AddBuff(Unit unit)
    {

        StormRateBuff stormRateBuff = new StormRateBuff();
        stormRateBuff.InitialValue();
        stormRateBuff.buffCategory = BuffCategory.暴击几率;
        stormRateBuff.value = valueA;//暴击几率值
        stormRateBuff.DurationTime = valueC;//持续时间
        // Both buffs end at the same absolute time: a cast at Time.time 20 with Params[2] of 8
        // ends at 28.
        stormRateBuff.EndTime = Time.time + valueC;

        stormRateBuff.ParentUnit = ReleaseUnit;
        stormRateBuff.HurtUnit = unit;
        stormRateBuff.Ability = this;
        unit.addBuff(stormRateBuff);


        //新增
        PresetControl.pc.BuffEffectDisplay(stormRateBuff, unit);



        BlastInjuryBuff blastInjuryBuff = new BlastInjuryBuff();
        blastInjuryBuff.InitialValue();
        blastInjuryBuff.buffCategory = BuffCategory.暴击伤害;
        blastInjuryBuff.value = valueB;//buff值
        blastInjuryBuff.DurationTime = valueC;//持续时间
        blastInjuryBuff.EndTime = Time.time + valueC;

        blastInjuryBuff.ParentUnit = ReleaseUnit;
        blastInjuryBuff.HurtUnit = unit;
        blastInjuryBuff.Ability = this;
        unit.addBuff(blastInjuryBuff);

        //新增
        PresetControl.pc.BuffEffectDisplay(blastInjuryBuff, unit);


        // Set once for each buffed unit to the same Time.time, so after the loop it holds this
        // cast's time.
        PresetControl.pc.castTimeWill = Time.time;

    }

    private void SkillCooling()
    {
        //技能冷却
        float time = Convert.ToSingle(Params[3]);
        TotalSkillCooling(time);

        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);

        // Only the player camp reports the effect duration, reusing valueC from this cast.
        if (ReleaseUnit.CampType == CampType.玩家)
        {
            PresetControl.pc.gc.playerController.SkillEffectTime(SkillEffectCategory.意志形态, valueC);
        }
    }
}
