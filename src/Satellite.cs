/*
 * Creates a satellite above the releaser's element and plays the skill sound, provided the element
 * sits on a battle grid.
 */
using UnityEngine;
public class Satellite : Ability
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
            // The satellite is placed 180 units above the element on the y axis.
            presetControl.EstablishSatellite(pre.transform.position + new Vector3(0,180,0), pre);
            ReleaseUnit.GetComponent<ElementPreset>().PlaySkillSoundEffect(AbilityCategory.SkillSoundCategory[0], AbilityCategory.SkillSoundCategoryEffect[0]);
        }
    }
    
}
