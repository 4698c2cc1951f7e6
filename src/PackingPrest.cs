/*
 * Unit that shows the "004" skill icon and destroys its GameObject on death, with no other death
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PackingPrest : Unit
{
    public GameUIController uIController;
    public Image image;
    private void Start()
    {
        image.sprite = uIController.skillIcon.First(a => a.name == "004");
    }

    /// <summary>
    /// 怪物消亡影响
    /// </summary>
    public override void deathDestruction()
    {
        Disappear();
    }
    private void Disappear()
    {
        Destroy(this.gameObject);
    }
}
