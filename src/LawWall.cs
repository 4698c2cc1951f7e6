/*
 * Creates a wall that stuns monsters. The ability with ID 25 gives valueA, which is both the
 * wall's remaining lifetime and the stun length handed out. Every frame, monsters of the camp
 * within 72.5 units are added once to a list. Every non-null listed monster then receives a new
 * StunBuff lasting the wall's remaining time. Listing is permanent, so a monster keeps being
 * re-stunned after leaving the radius until the wall is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
public class LawWall : Field
{
    /// <summary>
    /// Counts down by the frame time in Update. Because each new stun copies its current value, the
    /// stuns end at about the moment the wall disappears.
    /// </summary>
    public float valueA;
    private Ability ability;
    private List<MonsterPreset> monsterPresets = new List<MonsterPreset>();
    public override void InitDisplay()
    {
        fieldType = FieldType.法墙;

        foreach (Ability ability in element.Abilitys)
        {
            if (ability.AbilityCategoryID == 25)
            {
                valueA = System.Convert.ToSingle(ability.Params[0]);
                this.ability = ability;
            }
        }
    }

    /// <summary>
    /// Stuns are issued before the countdown, so the last frame still hands out a stun with the
    /// time left before this frame's subtraction.
    /// </summary>
    private void Update()
    {
        CheckPerSecond();

        valueA -= Time.deltaTime;
        if (valueA <= 0)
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
                if (Vector3.Distance(transform.position, monster.transform.position) <= 72.5f)
                {
                    if (!monsterPresets.Contains(monster))
                    {
                        monsterPresets.Add(monster);
                    }
                }
            }
        }
        // The null check skips monsters in the list whose GameObject has since been destroyed,
        // because Unity's == reports them as null.
        foreach (MonsterPreset monster in monsterPresets)
        { if (monster != null)
            {
                AddBuff(monster);
            }
        }
    }

    private void AddBuff(Unit unit)
    {
        StunBuff sb = new StunBuff();
        sb.InitialValue();
        sb.buffCategory = BuffCategory.击晕;
        sb.ParentUnit = element;//生产者
        sb.HurtUnit = unit;//伤害者
        sb.Ability = ability;
        // With 3.2 seconds left, the stun gets DurationTime 3.2 and EndTime Time.time + 3.2.
        sb.DurationTime = valueA;
        sb.EndTime = Time.time + valueA;
        unit.addBuff(sb);
    }
}
