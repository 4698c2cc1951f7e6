/*
 * Picks the CanvasScaler match mode once at Awake. Screens wider than 9:16 match height (1) and
 * the rest match width (0); for example, 1440×1920 gives 0.75 > 0.5625, so it matches height.
 */
using UnityEngine;
using UnityEngine.UI;

public class MtachChange : MonoBehaviour
{
    void Awake()
    {
        float cvsRate = 9f / 16f;
        float screenRate = (float)Screen.width / (float)Screen.height;
        if (cvsRate < screenRate)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
        else {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
    }
}
