/*
 * Projectile that moves toward its target at speed units per second. Within 0.2 units it runs the
 * hit calls on the target and on the ElementPreset that fired it, then destroys itself. It also
 * destroys itself at once if the shooter or the target is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletPreset : Unit
{
    public ElementPreset injure;
    public Unit target;
    public int hurt;
    public bool isCrit;
    public float speed;
    public Image image;
    private float time;
    
    private void Update()
    {
        time += Time.deltaTime;

        if (injure != null && target != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed*Time.deltaTime);
            if(Vector3.Distance(transform.position, target.transform.position) < 0.2f)
            {
                var abilityHurt = injure.executeHurt(target, hurt);
                // The ability damage replaces the base hurt only when it is larger, so abilities
                // can raise but not lower the hit. The final value also feeds executeBuff.
                if (abilityHurt != 0 && abilityHurt > hurt)
                {
                    hurt = abilityHurt;
                }
                target.physicsAttack(hurt, injure, isCrit);
                injure.executeAbility(target);
                target.executeBuff(hurt);
                if (isCrit)
                {
                    injure.executeCritical(target);
                }
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
