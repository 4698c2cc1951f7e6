/*
 * Short-lived skill visual. On Start it applies every category-23 ability of its owning element to
 * each monster from GetMonsterCollection(element.CampType, false) within
 * Consts.SKILL_GRID_DISTANCE of vector3, pushing each one with Repel. Update then destroys it once
 * more than half a second has passed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class BoulderPreset : MonoBehaviour
{
    public GameUIController uIController;
    public GameControl gameControl;
    public int set;
    public ElementPreset element;
    public Image image;

    public float time;
    
    private void Start()
    {
        image.sprite = uIController.skillIcon.First(a => a.name == "002");
        foreach (var ability in element.Abilitys)
        {
            if (ability.AbilityCategoryID == 23)
            {
                var list = gameControl.GetMonsterCollection(element.CampType, false);
                if (list != null && list.Count > 0)
                {
                    foreach (var monsterPreset in list)
                    {
                        if (Vector3.Distance(vector3, monsterPreset.transform.position) <= Consts.SKILL_GRID_DISTANCE)
                        {
                            // Params[0] is parsed as a float and truncated, so 2.7 gives 2 steps;
                            // set is passed to Repel unchanged.
                            var repelSteps = System.Convert.ToSingle(ability.Params[0]);
                            monsterPreset.Repel((int)repelSteps, set);
                        }
                    }
                }
            }
        }
    }

    private void Update()
    {
        time += Time.deltaTime;
        if (time > 0.5f)
        {
            Destroy(gameObject);
        }
    }
}
