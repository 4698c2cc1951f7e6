/*
 * Splits a critical strike over two calls. Executive rolls the crit chance and sets a flag, and
 * Executive(unit) then deals splash damage around the hit unit and clears the flag. isCrit and
 * ReleaseUnit.AttackEffect are the state the two calls share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Burst : Ability
{
    /// <summary>
    /// 是否暴击
    /// </summary>
    private bool isCrit = false;
    #region 方法
    /// <summary>
    /// 保存默认执行
    /// </summary>
    public override void Executive()
    {
        // Params[0] is a fraction: 0.25 gives 25. Random.Range(1, 101) yields an integer from 1 to
        // 100, so the roll succeeds a quarter of the time.
        float Probability = Convert.ToSingle(Params[0]) * 100;
        if (UnityEngine.Random.Range(1, 101) <= Probability)
        {
            ReleaseUnit.AttackEffect = "004";              //替换为暴击特效
            isCrit = true;
        }
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Executive(Unit unit)
    {
        if (isCrit)
        {
            PresetControl pc = PresetControl.pc;
            if (pc != null)
            {
                MonsterPreset target = unit.GetComponent<MonsterPreset>();
                List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType);          //获取目标单位或多个目标单位
                if (target != null && monsters != null && monsters.Count > 0)
                {
                    float valueA = Convert.ToSingle(Params[1]);
                    float valueB = Convert.ToSingle(Params[2]);
                    for (int i = 0; i < monsters.Count; i++)
                    {
                        MonsterPreset monster = monsters[i];
                        if (monster != null && monster.Life > 0)
                        {
                            Vector3 posA = unit.transform.position;
                            Vector3 posB = monster.transform.position;
                            // The radius is Params[1] grid distances. Each living monster inside
                            // takes Params[2] times the attack force, truncated, so 1.5 times 40
                            // deals 60.
                            if (Vector3.Distance(posA, posB) <= Consts.SKILL_GRID_DISTANCE * valueA)
                            {
                                monster.physicsAttack((int)(valueB * ReleaseUnit.AttackForce), ReleaseUnit);
                            }
                        }
                    }
                    // The flag and effect reset only when the target is a monster and the list is
                    // non-empty. Otherwise the crit stays pending for the next hit.
                    ReleaseUnit.AttackEffect = "";
                    isCrit = false;
                    ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
                }
            }
        }
    }
    #endregion
}
