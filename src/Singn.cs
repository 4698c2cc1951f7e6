/*
 * Holds the gold text, DisText and mask image of one sign-in row; the class has no behaviour of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到预设
/// </summary>
public class Singn : MonoBehaviour
{
    public Text goldText;
    public Text DisText;
    public Image maskImage;
}
