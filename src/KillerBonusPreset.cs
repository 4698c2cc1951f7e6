/*
 * Destroys its game object once time, which is reduced by the frame delta in each Update, reaches
 * zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using PGDefense;
public class KillerBonusPreset : MonoBehaviour
{
    public GameControl gameControl;
    public ElementPreset element;
    public Image image;
    public float time;
    private void Update()
    {
        time -= Time.deltaTime;
        if (time <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
