/*
 * Runs when the cooling check passes. It hits a number of random enemy monsters whose UnitCategory
 * is below 包裹 for damage equal to their Life, calling EstablishKillerBonus at each one. For the
 * player camp it then extends the call time. It starts the cooldown from Params[2] even when there
 * were no monsters.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;

public class KillerBonus : Ability
{
    //主动技能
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
                    List<int> typeIndex = new List<int>();
                    for (int i = 0; i < monsters.Count; i++)
                    {
                        // The comparison uses the enum's declared order. Indices are stored rather
                        // than monsters, and they are checked against the list again before use.
                        if (monsters[i].UnitCategory < UnitCategory.包裹)
                        {
                            typeIndex.Add(i);
                        }
                    }
                    if (typeIndex.Count > 0)
                    {
                        float killCount = Convert.ToSingle(Params[0]);
                        // The count is a float, so Params[0] of 2.5 gives three picks (i = 0, 1,
                        // 2).
                        for (int i = 0; i < killCount; i++)
                        {
                            // Picks are drawn with replacement. A monster picked twice is skipped
                            // the second time only if its Life has already dropped to 0 or below.
                            int t = UnityEngine.Random.Range(0, typeIndex.Count);

                            if (typeIndex.Count > 0 && monsters.Count > 0 && typeIndex[t] < monsters.Count)
                            {

                                MonsterPreset target = monsters[typeIndex[t]];
                                ElementPreset elementPreset = ReleaseUnit.transform.GetComponent<ElementPreset>();
                                if (target != null && target.Life > 0 && elementPreset != null && target.UnitCategory < UnitCategory.包裹)
                                {
                                    //伤害
                                    target.physicsAttack((int)target.Life, ReleaseUnit);

                                    pc.EstablishKillerBonus(target.transform.position, elementPreset, target);
                                }
                            }
                        }
                    }
                }

                if (ReleaseUnit.CampType == CampType.玩家)
                {
                    //时间增加5s
                    float incremental = Convert.ToSingle(Params[1]);
                    // Params[1] scales a fixed 5, so a value of 2 adds 10.
                    pc.guic.playerPanel.IncreaseCallTime(5 * incremental);
                }
                SkillCooling();
            }
        }
    }
    private void SkillCooling()
    {
        //技能冷却
        float time = Convert.ToSingle(Params[2]);
        TotalSkillCooling(time);

        ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
    }
}
