/*
 * Creates a vortex that spins at 360 degrees per second and moves toward tf at 10 units per
 * second. Each tick, every monster of the camp within 72.5 units takes valueA times AttackForce,
 * and no monster is exempt from later ticks. The vortex is destroyed after 5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Vortex : Field
{
    private float time = 5;
    public int Step;
    public int ste;
    public System.Collections.Generic.List<UnityEngine.Transform> route;
    private float valueA;
    private Ability ability;

    public override void InitDisplay()
    {
        speed = 10;
        // Starting at 1 makes the first damage tick happen on the first frame.
        oneTime = 1;
        fieldType = FieldType.旋涡;

        foreach (Ability ability in element.Abilitys)
        {
            if(ability.AbilityCategoryID == 37)
            {
                valueA = System.Convert.ToSingle(ability.Params[0]);
                this.ability = ability;
            }
        }
    }

    private void FixedUpdate()
    {
        // The rotation is cosmetic and does not change the path taken by MoveTowards.
        transform.Rotate(-Vector3.forward * Time.deltaTime * 360);
        transform.position = Vector3.MoveTowards(transform.position, tf, Time.fixedDeltaTime * speed);
    }

    private void Update()
    {

        oneTime += Time.deltaTime;
        // Ticks need more than one second since the last reset, giving hits at about 0, 1, 2, 3
        // and 4 seconds within the lifetime.
        if (oneTime > 1)
        {
            CheckPerSecond();
            oneTime = 0;
        }

        time -= Time.deltaTime;
        if (time <= 0)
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
                // No hit list is kept, so a monster in range takes damage on every tick.
                if (Vector3.Distance(transform.position, monster.transform.position) <= 72.5f)
                {
                    monster.physicsAttack((int)(valueA * element.AttackForce), element);
                }
            }
        }
    }
}
