/*
 * Runs a moving effect area that follows a route of transforms and, about once per second, applies
 * debuffs to every monster of its element's camp that is close enough. Start reads the category-1
 * ability: its three parameters become the reach multiplier, the slow amount and the lifetime.
 * Update counts the lifetime down, destroys the object at zero and triggers the per-second check.
 * FixedUpdate moves the object along the route independently of that timer. The categories of the
 * element's abilities decide which buffs are handed to monsters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public partial class MistPreset : MonoBehaviour
{
    public GameControl gameControl;
    public ElementPreset element;
    public Image image;
    public int Step;
    public int ste;
    public List<Transform> route;
    public int speed;
    //减速buff数值
    private float range;
    /// <summary>
    /// Filled in Start from the category-1 ability. Update then uses time as the remaining
    /// lifetime, so it only decreases after Start.
    /// </summary>
    private float value;
    private float time;
    /// <summary>
    /// 每秒执行
    /// </summary>
    private float oneTime;
    /// <summary>
    /// Needs element and gameControl assigned beforehand. If element has no category-1 ability,
    /// range, value and time stay 0. The lifetime then expires on the first Update.
    /// </summary>
    private void Start()
    {
        // First throws if no skill icon named "001" exists, so that sprite must be present in
        // gameUIController.skillIcon.
        image.sprite = gameControl.gameUIController.skillIcon.First(a => a.name == "001");
        // Every ability is scanned and no loop breaks early, so with several category-1 abilities
        // the last one's parameters win.
        foreach (var ab in element.Abilitys)
        {
            if (ab.AbilityCategoryID == 1)
            {
                range = Convert.ToSingle(ab.Params[0]);
                value = Convert.ToSingle(ab.Params[1]);
                time = Convert.ToSingle(ab.Params[2]);
            }
        }
    }

    /// <summary>
    /// Each call builds new buff objects for each matching ability and hands them to
    /// monster.addBuff. A monster that stays in reach for three ticks therefore receives three slow
    /// buffs. What happens to repeats is decided inside addBuff. Category 2 adds a vulnerability to
    /// 雷电 sized by that ability's first parameter.
    /// </summary>
    public void CheckPerSecond()
    {
        // A null or empty collection skips the whole check.
        List<MonsterPreset> monsters = gameControl.GetMonsterCollection(element.CampType);
        if (monsters != null && monsters.Count > 0)
        {
            foreach (MonsterPreset monster in monsters)
            {
                // The reach is measured in grid units: with range 2 the threshold is twice
                // Consts.SKILL_GRID_DISTANCE.
                if (Vector3.Distance(vector3, monster.transform.position) <= Consts.SKILL_GRID_DISTANCE * range)
                {
                    foreach (var ab in element.Abilitys)
                    {
                        if (ab.AbilityCategoryID == 1)
                        {
                            DecelerateBuff buff = new DecelerateBuff();
                            buff.InitialValue();
                            buff.buffCategory = BuffCategory.减速;
                            buff.value = this.value;
                            buff.ParentUnit = element;
                            buff.HurtUnit = monster;
                            buff.Ability = ab;
                            monster.addBuff(buff);
                        }
                        if (ab.AbilityCategoryID == 2)
                        {
                            float vulnerability = Convert.ToSingle(ab.Params[0]);
                            VulnerableElementBuff buff = new VulnerableElementBuff();
                            buff.InitialValue();
                            buff.buffCategory = BuffCategory.易伤元素;
                            buff.vulnerableElement = ElementSystem.雷电;
                            buff.value = vulnerability;
                            buff.ParentUnit = element;
                            buff.HurtUnit = monster;
                            buff.Ability = ab;
                            monster.addBuff(buff);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame in Unity, so the per-second tick below can still
    /// run in the frame the lifetime ends.
    /// </summary>
    private void Update()
    {
        time -= Time.deltaTime;
        if (time <= 0)
            Destroy(gameObject);
        oneTime += Time.deltaTime;
        if (oneTime >= 1)
        {
            // Resetting to 0 drops any overshoot instead of carrying it. Ticks are therefore at
            // least one second apart and slowly drift later.
            oneTime = 0;
            CheckPerSecond();
        }
    }

    /// <summary>
    /// Moves speed units per second toward tf. Within 0.1 units of it, the next route point becomes
    /// the target unless IsItnode reports true for (Step, ste, route) or route has no point after
    /// Step. In either case the object stays put.
    /// </summary>
    private void FixedUpdate()
    {
        this.transform.position = Vector3.MoveTowards(this.transform.position, tf, Time.fixedDeltaTime * speed);
        if (Vector3.Distance(this.transform.position, tf) <= 0.1f)
        {
            if (route != null)
            {
                if (!gameControl.IsItnode(Step, ste, route) && route.Count > Step + 1)
                {
                    tf = route[Step + 1].position;
                    Step++;
                }
            }
        }
    }
}
