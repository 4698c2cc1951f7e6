/*
 * Creates a projectile that flies along vector3 at 2000 units per second. It hits each monster of
 * the camp once when the monster comes within 145 times valueB units. A hit deals valueA times the
 * element's AttackForce. When ability 22 is present, the hit also applies a 金
 * VulnerableElementBuff with value valueD for valueC seconds and shows its effect animation. The
 * arrow is destroyed once its timer passes 5.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MagicArrow : Field
{
    /// <summary>
    /// Limit for the oneTime counter. Since oneTime starts at Field's default of 1 and only
    /// increases, the arrow lasts about 4 seconds.
    /// </summary>
    private float time = 5;
    private float valueA;  //攻击倍数
    private float valueB;  //范围
    private float valueC;  //持续时间
    private float valueD;  //减抗倍数
    private Dazzling ability;
    private bool isImplement;
    private List<MonsterPreset> monsterPresets = new List<MonsterPreset>();

    public override void InitDisplay()
    {
        speed = 2000;
        fieldType = FieldType.魔箭;

        foreach (Ability ability in element.Abilitys)
        {
            if (ability.AbilityCategoryID == 21)
            {
                valueA = System.Convert.ToSingle(ability.Params[1]);
                valueB = System.Convert.ToSingle(ability.Params[2]);
            }
            if (ability.AbilityCategoryID == 22)
            {
                // Cast to Dazzling; if the ability with ID 22 is some other Ability type, the cast
                // throws InvalidCastException.
                this.ability = (Dazzling)ability;
                valueC = System.Convert.ToSingle(ability.Params[0]);
                valueD = System.Convert.ToSingle(ability.Params[1]);
            }
        }
    }

    private void Update()
    {
        // vector3 is used as given, so its length scales the travel speed along with the 2000.
        transform.position += vector3 * Time.deltaTime * speed;
        CheckPerSecond();
        oneTime += Time.deltaTime;
        if (oneTime > time)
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
            foreach(MonsterPreset monster in monsters)
            {
                // The radius is 145 times valueB. With valueB 0.5 the radius is 72.5 units, and
                // with 0 only a monster at the arrow's exact position is hit.
                if(Vector3.Distance(transform.position, monster.transform.position) <= 72.5f * 2 * valueB)
                {
                    if (!monsterPresets.Contains(monster))
                    {
                        monsterPresets.Add(monster);
                        int hurt = (int)(valueA * element.AttackForce);
                        monster.physicsAttack(hurt, element);
                        AddBuff(monster);
                    }
                }
            }
        }
    }

    private void AddBuff(Unit unit)
    {
        // Without ability 22 the monster takes only the damage and no element debuff.
        if (ability != null)
        {
            VulnerableElementBuff meb = new VulnerableElementBuff();
            meb.InitialValue();
            meb.buffCategory = BuffCategory.易伤元素;
            meb.vulnerableElement = ElementSystem.金;
            meb.value = valueD;
            meb.ParentUnit = element;//生产者
            meb.HurtUnit = unit;//伤害者
            meb.Ability = ability;
            meb.DurationTime = valueC;
            meb.EndTime = Time.time + valueC;
            unit.addBuff(meb);
            // The effect is shown until the buff's EndTime, using the first of the ability's
            // effect animations.
            PresetControl.pc.EstablishBuffDisplay(ability.AbilityCategory.EffectAnimation[0],unit, meb.EndTime);
        }
    }
}
