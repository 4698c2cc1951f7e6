/*
 * Icon for a buff on a unit. InitData picks the sprite named effectAnimation from buffIcon. Update
 * waits until Time.time reaches endTime, then asks PresetControl.pc to remove the display for the
 * unit, or destroys itself when no unit is set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BuffDisplayPreset : MonoBehaviour
{
    public GameUIController gameUIController;
    public string effectAnimation = "";
    public Image image;
    public Unit unit;
    public float endTime;
    
    public void InitData()
    {
        // If no sprite has that name, the image keeps its current sprite.
        var effect = gameUIController.buffIcon.FirstOrDefault(a => a.name == effectAnimation);
        if (effect != null)
        {
            image.sprite = effect;
        }
    }

    private void Update()
    {
        if (Time.time >= endTime)
        {
            if (unit != null)
            {
                var presetControl = PresetControl.pc;
                if (presetControl != null)
                {
                    presetControl.RemoveBuffDisplay(effectAnimation, unit);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
