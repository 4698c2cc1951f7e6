/*
 * Pauses the game with a 10-second countdown measured in real time, and ends the game as a failure
 * when the countdown runs out unless ClosePanel is called first.
 */
using UnityEngine;

/// <summary>
/// 强制暂停面板
/// </summary>
public class MandatoryStopPanel : MonoBehaviour
{
    //游戏控制器
    public GameControl gameControl;

    public float endTime;//结束时间
    public float startTime;//开始时间

    public UnityEngine.UI.Text text;

    private bool isCountingDown = false;

    //打开暂停面板
    public void OpenPanel()
    {
        Time.timeScale = 0;
        gameObject.SetActive(true);
        isCountingDown = true;
        // realtimeSinceStartup keeps counting while timeScale is 0, which game time would not do.
        startTime = Time.realtimeSinceStartup;
        text.text = 10 + "s";
    }

    //关闭暂停面板
    public void ClosePanel()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
        isCountingDown = false;
    }

    private void Update()
    {
        if (isCountingDown)
        {
            endTime = Time.realtimeSinceStartup - startTime;
            // The remaining time is rounded to whole seconds, so 3.6 s elapsed shows "6s".
            text.text = (10 - endTime).ToString("f0") + "s";
            if (endTime >= 10)
            {
                // 协作 uses the parameterless GameFailure. Other modes pass true.
                if (GlobalManager.gameMode == GameMode.协作)
                {
                    gameControl.GameFailure();
                }
                else
                {
                    gameControl.GameFailure(true);
                }
                isCountingDown = false;
            }
        }
    }
}
