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
    private float rang;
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
                rang = System.Convert.ToSingle(ability.Params[0]);
                value = System.Convert.ToSingle(ability.Params[1]);
                immobilityProb = (int)(System.Convert.ToSingle(ability.Params[2])*100);
                immobilityTime = System.Convert.ToSingle(ability.Params[3]);
                time = System.Convert.ToSingle(ability.Params[4]);
            }
        }
    }

    private void Update()
    {
        time -= Time.deltaTime;

        if (time <= 0)
        {
            Destroy(gameObject);
        }

        oneTime += Time.deltaTime;
        if (oneTime >= 1)
        {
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
                if (Vector3.Distance(vector3, monsterPreset.transform.position) <= Consts.SKILL_GRID_DISTANCE * rang)
                {
                    // 击晕
                    if (Random.Range(1, 101) <= immobilityProb)
                    {
                        var data = new StunBuff();
                        data.InitialValue();
                        data.buffCategory = BuffCategory.击晕;
                        data.ParentUnit = element;
                        data.HurtUnit = monsterPreset;
                        data.Ability = ability;
                        data.DurationTime = immobilityTime;
                        data.EndTime = Time.time + immobilityTime;
                        monsterPreset.addBuff(data);
                    }
                    
                    // 减速
                    var c = new DecelerateBuff();
                    c.InitialValue();
                    c.buffCategory = BuffCategory.减速;
                    c.value = value;
                    c.ParentUnit = element;
                    c.HurtUnit = monsterPreset;
                    c.Ability = ability;
                    monsterPreset.addBuff(c);
                }
            }
        }
    }
}
