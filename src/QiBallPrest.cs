/*
 * Moves a projectile backward along a route, lowering Step at each node until IsItnode reports
 * true, then destroys it. Its damage comes from the category-53 ability. Monsters entering its
 * trigger take that damage once, and each physics step of continued overlap pushes them back one
 * node.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class QiBallPrest : MonoBehaviour
{
    public GameControl gameControl;
    public int speed = 120;

    public int Step;
    public int ste;
    public List<Transform> route;
    public ElementPreset element;

    public Image image;
    //第三次攻击
    private int hurt;

    private void Start()
    {
        foreach(var ab in element.Abilitys)
        {
            if (ab.AbilityCategoryID == 53)
                hurt = (int)Convert.ToSingle(ab.Params[0]);
        }
    }

    private void FixedUpdate()
    {
        this.transform.position = Vector3.MoveTowards(this.transform.position, tf, Time.fixedDeltaTime * speed);
        if (Vector3.Distance(this.transform.position, tf) <= 0.1f)
        {
            // Moving backward needs Step - 1 to be a valid index.
            if (!gameControl.IsItnode(Step, ste, route))
            {
                tf = route[Step - 1].position;
                Step--;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Monster")
        {
            MonsterPreset monster = collision.GetComponent<MonsterPreset>();
            if (monster != null && monster.Life > 0)
            {
                monster.physicsAttack(hurt, this.element);
            }
        }
    }

    /// <summary>
    /// OnTriggerStay2D fires on every physics step of overlap, so a monster staying in contact is
    /// repelled repeatedly.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Monster")
        {
            MonsterPreset monster = collision.GetComponent<MonsterPreset>();
            if (monster != null && monster.Life > 0)
                monster.Repel(1, ste);
        }
    }
}
