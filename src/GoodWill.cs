/*
 * For the player camp only, adds Params[0] to the static PlayerPanel.ChargingSpeed on Executive
 * and subtracts the same amount on RemoveExecutive, so the two calls cancel out.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class GoodWill : Ability
{
    //被动技能
    public override void Executive()
    {
        if (ReleaseUnit.CampType == CampType.玩家)
        {
            PlayerPanel.ChargingSpeed += Convert.ToSingle(Params[0]);
        }
    }

    public override void RemoveExecutive()
    {
        if (ReleaseUnit.CampType == CampType.玩家)
        {
            PlayerPanel.ChargingSpeed -= Convert.ToSingle(Params[0]);
        }
    }
}
