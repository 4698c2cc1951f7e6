/*
 * Shows an ad screen whose close button appears after 15 seconds. OpenPanel resets the timer,
 * hides the button and stores the callback. ClosePanel hides the panel and then invokes that
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广告界面
/// </summary>
public class AdvertisingPanel : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject button;

    private float time;
    private Action action;


    void Update()
    {
        time += Time.deltaTime;
        if (time >= 15)
        {
            button.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 打开广告界面
    /// </summary>
    /// <param name="act">界面回调</param>
    public void OpenPanel(Action act)
    {
        // Reset so each opening waits the full 15 seconds before the close button appears.
        time = 0;
        this.gameObject.SetActive(true);
        button.gameObject.SetActive(false);
        action = act;
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
        // OpenPanel must have run first; while action is still null, Invoke throws a
        // NullReferenceException.
        action.Invoke();
    }
}
