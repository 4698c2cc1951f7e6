/*
 * Loads three groups of effect prefabs from Resources when the component starts and publishes
 * itself through a static field. The first EstablishEffect overload either resets the end time of
 * an effect the unit already shows with the same name, or instantiates the matching prefab as a
 * child of the unit and adds it to the unit's list. The second overload places an untracked effect
 * at a world position under the UI controller's buff layer. RemoveEffect takes a named effect off
 * a unit and destroys it. Every effect gets an end time, which defaults to one second after the
 * current game time.
 */
using System.Collections.Generic;
using System.Linq;
using Doozy.Engine;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;

public class EffectsController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null for any caller that runs before this component starts.
    /// </summary>
    public static EffectsController ec;

    public GameUIController guic;
    
    public EffectPreset[] bossSkillEffect;
    public EffectPreset[] elementSkillEffect;
    public EffectPreset[] bulletEffect;


    private void Start()
    {
        ec = this;
        
        // Whatever the inspector holds in these arrays is replaced by the loaded assets.
        bossSkillEffect = Resources.LoadAll<EffectPreset>("Prefabs/MonsterSkillEffect");
        elementSkillEffect = Resources.LoadAll<EffectPreset>("Prefabs/ElementSkillEffect");
        bulletEffect = Resources.LoadAll<EffectPreset>("Prefabs/BulletEffect");
    }

    private EffectPreset[] LookupEffectGroup(EffectGroupType effectGroupType)
    {
        switch (effectGroupType)
        {
            case EffectGroupType.首领技能特效:
                return bossSkillEffect;
            case EffectGroupType.元素技能特效:
                return elementSkillEffect;
            case EffectGroupType.子弹特效:
                return bulletEffect;
            default:
                // A null group makes both EstablishEffect overloads create nothing.
                return null;
        }
    }
    
    public void EstablishEffect(string icon,Unit unit,EffectGroupType effectGroupType,float time = 0)
    {
        // Zero means use the default end time, so Time.time 12.5 gives 13.5. Any other value is
        // taken as an absolute end time.
        if (time == 0)
        {
            time = Time.time + 1;
        }

        if (unit.effectPresets != null&&unit.effectPresets.Count>0)
        {
            foreach (EffectPreset effectPreset in unit.effectPresets)
            {
                // A matching name only moves that effect's end time, so the unit never gets a
                // second copy.
                if (effectPreset.effectName==icon)
                {
                    effectPreset.endTime = time;
                    return;
                }
            }
        }
        var effectGroup = LookupEffectGroup(effectGroupType);
        if (effectGroup!=null&&effectGroup.Length!=0)
        {
            // The prefab's asset name is matched against icon, and the first match wins.
            EffectPreset effectPrefab = effectGroup.FirstOrDefault(a => a.name == icon);
            if (effectPrefab != null)
            {
                EffectPreset go = Instantiate(effectPrefab);

                go.transform.SetParent(unit.transform, false);
                go.transform.localPosition = new Vector3(0f, 0f, 0);
                
                go.effectName = icon;
                go.unit = unit;
                go.endTime = time;
                go.effectsController = this;

                // When the list is null, the effect still appears but RemoveEffect cannot find it.
                if (unit.effectPresets != null)
                {
                    unit.effectPresets.Add(go);
                }
            }
        }
    }
    
    public void EstablishEffect(string icon, Vector3 v3,EffectGroupType effectGroupType, float time = 0)
    {
        if (time == 0)
        {
            time = Time.time + 1;
        }

        var effectGroup = LookupEffectGroup(effectGroupType);
        
        if (effectGroup!=null&&effectGroup.Length!=0)
        {
            EffectPreset effectPrefab = effectGroup.FirstOrDefault(a => a.name == icon);
            if (effectPrefab != null)
            {
                EffectPreset go = Instantiate(effectPrefab);

                go.transform.SetParent(guic.buffDisplayLayer.transform, false);
                go.transform.position = v3;
                
                go.effectName = icon;
                go.endTime = time;
                go.effectsController = this;
            }
        }
    }
    
    public void RemoveEffect(string icon, Unit unit)
    {
        if (unit.effectPresets.Count > 0)
        {
            // Only the first effect with this name is removed.
            EffectPreset effectPreset = unit.effectPresets.FirstOrDefault(a => a.effectName == icon);
            if (effectPreset != null)
            {
                unit.effectPresets.Remove(effectPreset);
                Destroy(effectPreset.gameObject);
            }
        }
    }
    
    
}
