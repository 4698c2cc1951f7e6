/*
 * Creates a portal that lives for Params[0] of ability 55, in whole seconds. Each monster of the
 * camp within 72.5 units is handled at most once. If its DebuffImmunes[1] count is above zero, one
 * is spent, and the monster is sent back to the start of its route. Then, with a chance of
 * Params[0] of ability 56 read as a fraction, it takes damage equal to its current Life.
 */
using System.Collections.Generic;
using UnityEngine;

public class Portal : Field
{
    private List<MonsterPreset> monsterPresets = new List<MonsterPreset>();
    /// <summary>
    /// Kill chance as an integer percentage. Params[0] 0.25 becomes 25.
    /// </summary>
    private int value;
    public override void InitDisplay()
    {
        fieldType = FieldType.传送门;

        foreach (Ability ability in element.Abilitys)
        {
            if (ability.AbilityCategoryID == 55)
            {
                // The fraction is truncated, so 2.9 gives a 2-second portal. Without ability 55,
                // Field's default of 1 second remains.
                oneTime = (int)System.Convert.ToSingle(ability.Params[0]);
            }
            if (ability.AbilityCategoryID == 56)
            {
                value = (int)(System.Convert.ToSingle(ability.Params[0]) * 100);
            }
        }
    }

    private void Update()
    {
        CheckPerSecond();
        oneTime -= Time.deltaTime;
        if (oneTime <= 0)
        {
            Destroy(gameObject);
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
                    // A monster with no charge left in DebuffImmunes[1] is ignored and not
                    // recorded, so it is checked again on later frames.
                    if (monster.DebuffImmunes[1] > 0 && Vector3.Distance(transform.position, monster.transform.position) <= 72.5f)
                    {
                        monster.DebuffImmunes[1]--;
                        monster.step = 0;
                        // The monster is placed on route[0] plus its own initDeviation, with step
                        // and tf reset to match.
                        monster.transform.position = monster.route[0].position + monster.initDeviation;
                        monster.tf = monster.route[0];
                        monsterPresets.Add(monster);
                        if(value != 0)
                        {
                            // Random.Range with int bounds excludes the upper bound and yields 1
                            // to 100, so a value of 25 succeeds on 25 of 100 outcomes.
                            if(Random.Range(1, 101) <= value)
                            {
                                monster.physicsAttack((int)monster.Life, element);
                            }
                        }
                    }
                }
            }
        }
    }
}
