/*
 * Covers each road grid around the releaser's grid with mud land owned by the releaser's element,
 * provided the element sits on a battle grid.
 */
using System.Collections.Generic;
using UnityEngine;
public class Stone : Ability
{   
    public override void  Executive()
    {
        ElementPreset pre = ReleaseUnit.GetComponent<ElementPreset>();
        if(pre != null && pre.battleGridPreset != null)
        {
            PresetControl presetControl = PresetControl.pc;
            if(presetControl == null)
            {
                return;
            }
            List<BattleGridPreset> roadGrids = presetControl.gc.GetAroundRoad(pre.battleGridPreset, ReleaseUnit.CampType);
            if(roadGrids != null && roadGrids.Count > 0)
            {
                foreach(BattleGridPreset bg in roadGrids)
                {
                    // One mud land is created per road grid, keyed by the grid's lattice ID and
                    // placed at its position.
                    presetControl.EstablishMudLand(bg.latticeID, bg.transform.position, pre);
                }
            }

        }
    }
}
