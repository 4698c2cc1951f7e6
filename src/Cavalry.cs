/*
 * Spawns a rider at the last point of its camp's route and moves it point by point back toward the
 * first, destroying it on arrival. InitDisplay reads the ability with ID 57 for damage, repel and
 * stun values. Every frame, each monster of the camp that comes within 43.5 units is handled once
 * in the rider's lifetime. It is repelled by valueC, damaged by valueB times the element's
 * AttackForce, and given a StunBuff lasting valueD seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Cavalry : Field
{
    /// <summary>
    /// Params[1] of ability 57: multiplier on the element's AttackForce for the hit damage.
    /// </summary>
    private float valueB;
    /// <summary>
    /// Params[2] of ability 57, truncated to int and passed to Repel.
    /// </summary>
    private float valueC;
    /// <summary>
    /// Params[3] of ability 57: stun duration and the StunBuff end-time offset, in seconds.
    /// </summary>
    private float valueD;
    private Ability ability;
    /// <summary>
    /// Index of the route point currently targeted; it counts down toward 0.
    /// </summary>
    public  int Step;
    public List<Transform> route;
    private int hurt = 0;
    private List<MonsterPreset> monsterPresets = new List<MonsterPreset>();

    public override void InitDisplay()
    {
        fieldType = FieldType.骑兵;
        route = gameControl.GetUnitController(element.CampType).route;
        transform.position = route[route.Count - 1].position;
        // The rider starts on the last point and first targets the one before it. With 5 points it
        // starts at route[4] and heads to route[3].
        Step = route.Count - 2;
        tf = route[Step].position;
        speed = 200;

        // If more than one ability has ID 57, the last one found sets the values.
        foreach (Ability ability in element.Abilitys)
        {
            if (ability.AbilityCategoryID == 57)
            {
                valueB = System.Convert.ToSingle(ability.Params[1]);
                valueC = System.Convert.ToSingle(ability.Params[2]);
                valueD = System.Convert.ToSingle(ability.Params[3]);
                this.ability = ability;
            }
        }
    }

    private void FixedUpdate()
    {
        transform.position = Vector3.MoveTowards(transform.position, tf, Time.fixedDeltaTime * speed);
        // Within 0.1 units the point counts as reached. After route[0] is reached with Step at 0,
        // the rider is destroyed.
        if (Vector3.Distance(transform.position, tf) <= 0.1f)
        {
            if (Step > 0)
            {
                tf = route[Step - 1].position;
                Step--;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void Update()
    {
        // Despite its name, this runs every frame; the monsterPresets list is what keeps a monster
        // from being hit twice.
        CheckPerSecond();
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
                // The membership check comes first, so a monster that was already hit is skipped
                // even while it stays in range.
                if (!monsterPresets.Contains(monster))
                {
                    if(Vector3.Distance(transform.position,monster.transform.position) <= 43.5f)
                    {
                        // The repel is applied before the damage and stun from AddBuff, and the
                        // monster is recorded in between.
                        monster.Repel((int)valueC, monster.step);
                        monsterPresets.Add(monster);
                        AddBuff(monster);
                    }
                }
            }
        }
    }

    private void AddBuff(Unit unit)
    {
        unit.physicsAttack((int)(element.AttackForce * valueB), element);//伤害计算
        StunBuff sb = new StunBuff();
        sb.InitialValue();
        sb.buffCategory = BuffCategory.击晕;
        sb.ParentUnit = element;//生产者
        sb.HurtUnit = unit;//伤害者
        sb.Ability = ability;
        sb.DurationTime = valueD;
        // The stun's EndTime is set explicitly because InitialValue fixed it at one second from
        // creation.
        sb.EndTime = Time.time + valueD;
        unit.addBuff(sb);
    }
}
