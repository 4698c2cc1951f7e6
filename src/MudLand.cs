/*
 * Creates a mud patch. Ability 3 gives a slow fraction and ability 4 gives a 土 element
 * vulnerability. Monsters entering its 2D trigger get both effects. Those staying inside get them
 * again once at least a second has passed since the last application. CheckPerSecond applies the
 * same pair to every monster of the camp within 145 units. Units that WhetherPerformSkillsBuff
 * reports for abilityB are skipped entirely, slow included.
 */
using System.Collections.Generic;
using UnityEngine;

public class MudLand : Field
{
    private Ability abilityA;
    private Ability abilityB;
    private float valueA;//减速
    private float valueB;//易伤
    private float releaseTime = 0;
    public int step;
    /// <summary>
    /// A zero valueA or valueB disables that effect. It also stays zero when the matching ability
    /// is missing.
    /// </summary>
    public override void InitDisplay()
    {
        fieldType = FieldType.泥地;

        foreach (Ability ability in element.Abilitys)
        {
            if(ability.AbilityCategoryID == 3)
            {
                valueA = System.Convert.ToSingle(ability.Params[0]);
                abilityA = ability;
            }
            if (ability.AbilityCategoryID == 4)
            {
                valueB = System.Convert.ToSingle(ability.Params[0]);
                abilityB = ability;
            }
        }
    }
    /// <summary>
    /// Applies to all monsters in range at once, without the one-second timer that the trigger path
    /// uses.
    /// </summary>
    public void CheckPerSecond()
    {
        if(gameControl == null ||  element == null)
        {
            return;
        }
        List<MonsterPreset> monsters = gameControl.GetMonsterCollection(element.CampType);
        if(monsters != null && monsters.Count > 0)
        {
            foreach(MonsterPreset monster in monsters)
            {
                // The range is 72.5 times 2, so 145 units.
                if(Vector3.Distance(transform.position,monster.transform.position) <= 72.5f * 2 && !monster.WhetherPerformSkillsBuff(abilityB))
                {
                    if (valueA != 0)
                    {
                        DecelerateBuff db = new DecelerateBuff();
                        db.InitialValue();
                        db.buffCategory = BuffCategory.减速;
                        db.value = valueA;
                        // The slow lasts a fixed 2 seconds, overriding InitialValue's 1.
                        db.DurationTime = 2;
                        db.EndTime = Time.time + 2;
                        db.ParentUnit = element;//生产者
                        db.HurtUnit = monster;//伤害者
                        db.Ability = abilityA;
                        monster.addBuff(db);
                    }
                    // The vulnerability keeps InitialValue's timing, a DurationTime of 1 and an
                    // EndTime one second from now, because neither is overwritten here.
                    if(valueB != 0)
                    {
                        VulnerableElementBuff meb = new VulnerableElementBuff();
                        meb.InitialValue();
                        meb.buffCategory = BuffCategory.易伤元素;
                        meb.vulnerableElement = ElementSystem.土;
                        meb.value = valueB;
                        meb.ParentUnit = element;//生产者
                        meb.HurtUnit = monster;//伤害者
                        meb.Ability = abilityB;
                        monster.addBuff(meb);
                    }
					// The effect is requested whenever abilityB exists, even if valueB is zero and
					// no vulnerability was applied, and it is passed an end time of 0.
					if (abilityB != null)
						PresetControl.pc.EstablishBuffDisplay(abilityB.AbilityCategory.EffectAnimation[0], monster,0);
				}
            }
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Entry applies the effects at once, regardless of the stay timer.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Monster")
        {
            MonsterPreset monster = collision.GetComponent<MonsterPreset>();
            if (monster != null && monster.Life > 0)
            {
                AddBuff(monster);
            }
            
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Monster")
        {
            // True once at least one second has passed since releaseTime. The timer is shared by
            // the whole patch, not kept per monster.
            if(releaseTime - Time.time<= -1)
            {
                MonsterPreset monster = collision.GetComponent<MonsterPreset>();
                if (monster != null && monster.Life > 0)
                {
                    AddBuff(monster);
                }
            }
            
        }
    }

    public void AddBuff(Unit unit)
    {
        // The same WhetherPerformSkillsBuff gate as in CheckPerSecond.
        if (!unit.WhetherPerformSkillsBuff(abilityB))
        {
            if (valueA != 0)
            {
                DecelerateBuff db = new DecelerateBuff();
                db.InitialValue();
                db.buffCategory = BuffCategory.减速;
                db.value = valueA;
                db.DurationTime = 2;
                db.EndTime = Time.time + 2;
                db.ParentUnit = element;//生产者
                db.HurtUnit = unit;//伤害者
                db.Ability = abilityA;
                unit.addBuff(db);
            }
            if (valueB != 0)
            {
                VulnerableElementBuff meb = new VulnerableElementBuff();
                meb.InitialValue();
                meb.buffCategory = BuffCategory.易伤元素;
                meb.vulnerableElement = ElementSystem.土;
                meb.value = valueB;
                meb.ParentUnit = element;//生产者
                meb.HurtUnit = unit;//伤害者
                meb.Ability = abilityB;
                unit.addBuff(meb);
				// Unlike the 1-second buff, the effect display is given an end two seconds from
				// now.
				PresetControl.pc.EstablishBuffDisplay(abilityB.AbilityCategory.EffectAnimation[0], unit, Time.time + 2);
			}
			// The timer restarts whenever the gate passes, even if both values are zero and no
			// buff was added.
			releaseTime = Time.time;
        }
    }
}
