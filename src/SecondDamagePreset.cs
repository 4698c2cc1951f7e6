/*
 * Holds the bar, icon and text references for one damage entry display.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondDamagePreset : MonoBehaviour
{
    public Image strip;
    public Image icon;
    public Text text;
}
