/*
 * Once per second, damages each monster in the releaser's camp collection that stands on a road
 * grid next to the releaser. The damage is Params[0] and may roll a critical hit.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class PowerOfAnger : Ability
{
    public override void Executive()
    {
        // oneTime starts at 1, so the first frame already reaches the threshold and fires. After
        // that it fires whenever a full second of deltaTime has built up again.
        oneTime += Time.deltaTime;
        if(oneTime >= 1f)
        {
            oneTime = 0;
            ThePowerAnger();
        }
    }

    private void ThePowerAnger()
    {
        float value = Convert.ToSingle(Params[0]);
        PresetControl presetControl = PresetControl.pc;
        if(presetControl != null)
        {
            ElementPreset ep = ReleaseUnit.GetComponent<ElementPreset>();
            if(ep == null)
            {
                return;
            }
            List<MonsterPreset> mlist = presetControl.gc.GetMonsterCollection(ReleaseUnit.CampType);
            // rlist holds the lattice IDs of road grids around the releaser's grid. A monster is
            // in range when the ID of its current ground is in this list.
            List<int> rlist = presetControl.gc.GetAroundRoadIDs(ep.battleGridPreset, ReleaseUnit.CampType);
            if(mlist != null && mlist.Count > 0 && rlist.Count > 0)
            {
                foreach(MonsterPreset m in mlist)
                {
                    BattleGridPreset m_grid = m.GetGround();
                    if(m_grid != null && rlist.Contains(m_grid.latticeID))
                    {
                        // Params[0] is truncated to int before any damage is dealt.
                        CriticalHit((int)value, m);
                        presetControl.EstablishBuffDisplay(AbilityCategory.EffectAnimation[0], m, 0);
                    } 
                }
            }
        }
    }

    /// <summary>
    /// Accumulated frame time since the last pulse, reset to 0 on each pulse.
    /// </summary>
    public float oneTime = 1;
    /// <summary>
    /// Example: a probability of 0.25 gives r = 250. The integer Random.Range(1, 1001) yields 1 to
    /// 1000, so 250 of the 1000 outcomes deal value times CriticalHitHurt flagged as critical. A
    /// probability of exactly 0 skips the roll.
    /// </summary>
    private void CriticalHit(int value, Unit unit)
    {
        if(ReleaseUnit.CriticalHitProbability != 0f)
        {
            float r = ReleaseUnit.CriticalHitProbability * 1000;
            if(UnityEngine.Random.Range(1, 1001) <= r)
            {
                int v = (int)(value * ReleaseUnit.CriticalHitHurt);
                unit.physicsAttack(v, ReleaseUnit, true);
                return;
            }
        }
        unit.physicsAttack(value, ReleaseUnit);
    }
}
