/*
 * Creates a satellite that orbits the element at speed degrees per physics step. It deals valueA
 * times AttackForce once to each monster within 72.5 units. The list of hit monsters is cleared
 * once per lap, so a monster can be hit again on each revolution. Accelerate can raise the rate
 * for a while before it falls back to speedBase.
 */
using System.Collections.Generic;
using UnityEngine;

public class SmallSatellite : Field
{
    private List<MonsterPreset> monsterPresets = new List<MonsterPreset>();
    private float valueA;
    private float speedBase;
    private float speedTime = 0;
    private float clearingTime;
    /// <summary>
    /// Arms the per-lap reset. It is set when the angle is below 10 degrees and consumed when the
    /// angle is past 350.
    /// </summary>
    private bool isImplement;

    /// <summary>
    /// Clearing only after both checks pass means one reset per full turn, not one on every frame
    /// near zero.
    /// </summary>
    private void ImplementClear()
    {
        if (isImplement)
        {
            if(transform.rotation.eulerAngles.z > 350)
            {
                monsterPresets.Clear();
                isImplement = false;
            }
        }
        else if(transform.rotation.eulerAngles.z < 10)
        {
            isImplement = true;
        }
    }

    public override void InitDisplay()
    {
        fieldType = FieldType.卫星;
        speed = 2;
        speedBase = 2;
        foreach (Ability ability in element.Abilitys)
        {
            if (ability.AbilityCategoryID == 39)
            {
                valueA = System.Convert.ToSingle(ability.Params[0]);
            }
        }
    }

    private void FixedUpdate()
    {
        ImplementClear();
        // RotateAround also turns the satellite itself, so its z angle follows its position in the
        // orbit. At speed 2 a lap takes 180 physics steps.
        transform.RotateAround(element.transform.position, new Vector3(0, 0, 1), speed);
        CheckPerSecond();
        if(speedTime > 0)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the boost ends after the
            // accumulated seconds of physics time.
            speedTime -= Time.deltaTime;
            if(speedTime <= 0)
            {
                speed = speedBase;
            }
        }
    }

    public void CheckPerSecond()
    {
        if (gameControl == null || element == null)
        {
            return;
        }
        List<MonsterPreset> monsters = gameControl.GetMonsterCollection(element.CampType);
        if (monsters != null && monsters.Count > 0)
        {
            foreach (MonsterPreset monster in monsters)
            {
                if (!monsterPresets.Contains(monster))
                {
                    // Already-hit monsters are skipped before the distance check, until
                    // ImplementClear empties the list.
                    if (Vector3.Distance(transform.position, monster.transform.position) <= 72.5f)
                    {
                        monster.physicsAttack((int)(valueA * element.AttackForce), element);
                        monsterPresets.Add(monster);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The speed is set rather than stacked, but the time adds up. Two calls of (0.5, 3) give speed
    /// 3 for 6 seconds.
    /// </summary>
    public void Accelerate(float value,float time)
    {
        speed = speedBase + speedBase * value;
        speedTime += time;
    }
}
