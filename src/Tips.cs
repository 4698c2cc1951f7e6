/*
 * Moves a tip text up from the screen centre each frame and destroys it once it passes three
 * quarters of the screen height. Start places it and shows tips, so tips must be set before the
 * first frame. On reaching the top, it calls CachePlayback on gameUIController when one is set, or
 * on TipsUtils otherwise, before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示预设类
/// </summary>
public class Tips : MonoBehaviour
{
    /// <summary>
    /// 每帧上移高
    /// </summary>
    [System.NonSerialized] public float perFarmAddHeight = 8f;

    /// <summary>
    /// 文本
    /// </summary>
    public Text text;

    /// <summary>
    /// 是否开启移动
    /// </summary>
    [System.NonSerialized] public bool isMove = true;

    /// <summary>
    /// 最大高度
    /// </summary>
    private float maxHeight;

    /// <summary>
    /// 游戏界面展示控制器
    /// </summary>
    [System.NonSerialized] public GameUIController gameUIController;

    /// <summary>
    /// 是否逐渐透明
    /// </summary>
    private bool isTransparent;

    /// <summary>
    /// 提示信息
    /// </summary>
    [System.NonSerialized] public string tips;

    // Start is called before the first frame update
    void Start()
    {
        // Uses integer division, e.g. a height of 1080 gives 1080 / 4 * 3 = 810, and a height of
        // 1081 also gives 810.
        maxHeight = Screen.height / 4 * 3;
        transform.position = new Vector2(Screen.width / 2, Screen.height / 2);
        text.text = tips;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            // The speed is per frame, not per second. Rising from 540 past 810 at 8 units per
            // frame takes 34 frames, however long each frame lasts.
            transform.position += new Vector3(0, perFarmAddHeight);
            if (transform.position.y > maxHeight)
            {
                isTransparent = true;
                isMove = false;
                if (gameUIController != null)
                {
                    gameUIController.CachePlayback();
                }
                else
                {
                    TipsUtils.CachePlayback();
                }

                Destroy(gameObject);
            }
        }


        if (isTransparent)
        {
            var alpha = text.color.a;
            alpha -= 0.02f;
            text.color = new Color(50f / 255f, 50f / 255f, 50 / 255f, alpha);
        }
    }
}
