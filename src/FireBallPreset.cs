/*
 * Counts two timers down each frame: once time reaches zero the object is scaled to endScale a
 * single time (isChange blocks repeats), and once endTime reaches zero the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using PGDefense;
public partial class FireBallPreset : MonoBehaviour
{
    private bool isChange;
    public GameControl gameControl;
    public ElementPreset element;
    public float time;
    public float endTime;
    public Image image;

    public FireBallPreset()
    {
        endScale = new Vector3(1.3f, 1.3f, 1.3f);
    }

    private void Update()
    {
        time -= Time.deltaTime;
        endTime -= Time.deltaTime;
        if (time <= 0 && !isChange)
        {
            this.transform.localScale = endScale;
            isChange = true;
        }
        if (endTime <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
