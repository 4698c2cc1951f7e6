/*
 * Area skill object. Start fills range, slow value, stun chance, stun time and lifetime from the
 * owning element's category-24 ability before any tick uses them. Update then counts the lifetime
 * down and destroys the object at zero. Roughly once per second it calls CheckPerSecond, which
 * slows every monster from GetMonsterCollection(element.CampType, false) in range of vector3 and
 * may also stun each one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class BunkerPreset : MonoBehaviour
{
    public GameUIController uIController;
    public GameControl gameControl;
    public ElementPreset element;
    public Image image;
    
    private Ability ability;
    private float range;
    private float value;
    private int immobilityProb;
    private float immobilityTime;
    private float time;

    // 每秒钟执行一次
    private float oneTime;
    
    private void Start()
    {
        image.sprite = uIController.skillIcon.First(a => a.name == "003");
        foreach (var ability in element.Abilitys)
        {
            if (ability.AbilityCategoryID == 24)
            {
                this.ability = ability;
                range = System.Convert.ToSingle(ability.Params[0]);
                value = System.Convert.ToSingle(ability.Params[1]);
                // Params[2] is a fraction turned into a whole percent: 0.35 becomes 35, which
                // CheckPerSecond compares with a roll from 1 to 100.
                immobilityProb = (int)(System.Convert.ToSingle(ability.Params[2])*100);
                immobilityTime = System.Convert.ToSingle(ability.Params[3]);
                // Params[4] is the lifetime in seconds; if several category-24 abilities exist,
                // the last one in Abilitys overwrites the others.
                time = System.Convert.ToSingle(ability.Params[4]);
            }
        }
    }

    private void Update()
    {
        time -= Time.deltaTime;

        // Destroy takes effect at the end of the frame, so the per-second check below can still
        // run in the frame where the lifetime ends.
        if (time <= 0)
        {
            Destroy(gameObject);
        }

        oneTime += Time.deltaTime;
        if (oneTime >= 1)
        {
            // Resetting to zero instead of subtracting one drops the leftover fraction, so ticks
            // land slightly later than whole seconds.
            oneTime = 0;
            CheckPerSecond();
        }
    }
    
    // 每秒执行一次
    public void CheckPerSecond()
    {
        var list = gameControl.GetMonsterCollection(element.CampType, false);
        if (list != null && list.Count > 0)
        {
            foreach (var monsterPreset in list)
            {
                // Range is in grid units: a range of 1.5 covers 1.5 times
                // Consts.SKILL_GRID_DISTANCE. The stun roll is an int from 1 to 100, so 35 stuns
                // on 35% of ticks, 0 never stuns and 100 always does.
                if (Vector3.Distance(vector3, monsterPreset.transform.position) <= Consts.SKILL_GRID_DISTANCE * range)
                {
                    // 击晕
                    if (Random.Range(1, 101) <= immobilityProb)
                    {
                        var stunBuff = new StunBuff();
                        stunBuff.InitialValue();
                        stunBuff.buffCategory = BuffCategory.击晕;
                        stunBuff.ParentUnit = element;
                        stunBuff.HurtUnit = monsterPreset;
                        stunBuff.Ability = ability;
                        stunBuff.DurationTime = immobilityTime;
                        stunBuff.EndTime = Time.time + immobilityTime;
                        monsterPreset.addBuff(stunBuff);
                    }
                    
                    // 减速
                    var slowBuff = new DecelerateBuff();
                    // A new slow buff is added to each monster in range on every tick, and no
                    // duration or end time is set on it here.
                    slowBuff.InitialValue();
                    slowBuff.buffCategory = BuffCategory.减速;
                    slowBuff.value = value;
                    slowBuff.ParentUnit = element;
                    slowBuff.HurtUnit = monsterPreset;
                    slowBuff.Ability = ability;
                    monsterPreset.addBuff(slowBuff);
                }
            }
        }
    }
}
