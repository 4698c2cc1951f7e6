/*
 * Timed effect. Unless isInitCreate is set, it waits until Time.time reaches endTime, then asks
 * its EffectsController to remove effectName from the unit. When no unit is set, it destroys
 * itself instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectPreset : MonoBehaviour
{
    public EffectsController effectsController;
    public string effectName = "";
    public Unit unit;
    public float endTime;
    public bool isInitCreate;
    
    private void Update()
    {
        if (!isInitCreate)
        {
            if (Time.time >= endTime)
            {
                if (unit != null)
                {
                    if (effectsController != null)
                    {
                        effectsController.RemoveEffect(effectName, unit);
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
