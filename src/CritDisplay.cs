/*
 * Floats a crit text upward and destroys the object once the lifetime given to OpenPanel runs out.
 * Until OpenPanel sets isOpen, FixedUpdate leaves the object where it is.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 暴击文字飘动
/// </summary>
public class CritDisplay : MonoBehaviour
{
    /// <summary>
    /// 显示文本
    /// </summary>
    public Text text;

    /// <summary>
    /// 文字存活时间
    /// </summary>
    public float time;

    /// <summary>
    /// 是否开启文字展示
    /// </summary>
    private bool isOpen;

    /// <summary>
    /// 开启面板
    /// </summary>
    /// <param name="str">文本</param>
    /// <param name="tim">飘文字时间（默认1）</param>
    public void OpenPanel(string str, float tim = 1)
    {
        text.text = str;
        time = tim;
        isOpen = true;
    }

    void FixedUpdate()
    {
        if (isOpen)
        {
            // Moves one unit per physics step, so the rise speed follows the fixed timestep.
            // Time.deltaTime inside FixedUpdate returns the fixed delta, so time still counts down
            // in seconds.
            this.transform.position += new Vector3(0, 1);
            time -= Time.deltaTime;
            if (time <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
