/*
 * Turns the caster's critical chance into an area burst. The parameterless Executive adds
 * Params[0] to the caster's critical probability and records whether the caster holds an ability
 * with AbilityCategoryID 66, keeping that ability and its first parameter. Both critical paths
 * depend on this running first. ExecuteCritical, and Executive(Unit) on a successful roll, deal
 * critical damage to every monster within Params[1] grid distances of the given unit. When the ID
 * 66 ability was found, each hit monster also gets a VulnerableElementBuff for element 火.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FireBlast : Ability
{
    //开启灼伤
    private float valueG;
    private bool HaveSkills;
    private Ability ability;
    //被动技能
    public override void Executive()
    {
        // The bonus is added on each call, so two calls raise the probability by twice Params[0].
        ReleaseUnit.CriticalHitProbability += Convert.ToSingle(Params[0]);
        foreach (var option in ReleaseUnit.Abilitys)
        {
            // When there are several ID 66 abilities, the last one found sets valueG and ability.
            if (option.AbilityCategoryID == 66)
            {
                HaveSkills = true;
                valueG = Convert.ToSingle(option.Params[0]);
                ability = option;
            }
        }
    }


    //执行暴击伤害
    public override void ExecuteCritical(Unit unit)
    {
        PresetControl pc = PresetControl.pc;
        if (pc != null)
        {

            //攻击范围
            float range = Convert.ToSingle(Params[1]);

            List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
            if (monsters != null && monsters.Count > 0)
            {
                Vector3 thisUnit = unit.transform.position;
                foreach (var option in monsters)
                {
                    Vector3 otherUnit = option.transform.position;
                    if (Vector3.Distance(thisUnit, otherUnit) <= range * Consts.SKILL_GRID_DISTANCE)
                    {
                        // Damage is CriticalHitHurt times AttackForce, truncated: 1.5 times 100
                        // gives 150.
                        int damage = (int)(ReleaseUnit.CriticalHitHurt * ReleaseUnit.AttackForce);
                        option.physicsAttack(damage, ReleaseUnit, true);
                        if (HaveSkills)
                        {
                            AddBuff(option);
                            pc.EstablishBuffDisplay(ability.AbilityCategory.EffectAnimation[0], option, 0);
                        }
                    }
                }
                // The sound plays whenever the monster list is non-empty, even if no monster was
                // in range.
                ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
            }
        }
    }

    //主动技能
    public override void Executive(Unit unit)
    {
        float rate = ReleaseUnit.CriticalHitProbability * 100;

        // Integer Random.Range excludes the upper bound, so the roll runs from 1 to 100. A
        // probability of 0.25 gives a rate of 25, which succeeds on 25 of the 100 rolls.
        if (UnityEngine.Random.Range(1, 101) <= rate)
        {
            PresetControl pc = PresetControl.pc;
            if (pc != null)
            {

                //攻击范围
                float range = Convert.ToSingle(Params[1]);
                List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);
                if (monsters != null && monsters.Count > 0)
                {
                    Vector3 thisUnit = unit.transform.position;
                    foreach (var option in monsters)
                    {
                        Vector3 otherUnit = option.transform.position;
                        if (Vector3.Distance(thisUnit, otherUnit) <= range * Consts.SKILL_GRID_DISTANCE)
                        {
                            int damage = (int)(ReleaseUnit.CriticalHitHurt * ReleaseUnit.AttackForce);
                            option.physicsAttack(damage, ReleaseUnit, true);
                            if (HaveSkills)
                            {
                                AddBuff(option);
                                pc.EstablishBuffDisplay(ability.AbilityCategory.EffectAnimation[0], option, 0);
                            }
                        }
                    }
                    ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
                }
            }
        }
    }
    private void AddBuff(Unit unit)
    {
        VulnerableElementBuff vulnerableElementBuff = new VulnerableElementBuff();
        vulnerableElementBuff.InitialValue();
        vulnerableElementBuff.buffCategory = BuffCategory.易伤元素;
        vulnerableElementBuff.vulnerableElement = ElementSystem.火;
        vulnerableElementBuff.value = valueG;//持续时间

        vulnerableElementBuff.ParentUnit = ReleaseUnit;
        vulnerableElementBuff.HurtUnit = unit;
        vulnerableElementBuff.Ability = this;
        unit.addBuff(vulnerableElementBuff);
    }
}
