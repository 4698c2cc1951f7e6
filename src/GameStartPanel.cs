/*
 * Handles the start buttons for a match. StartGame plays the button sound, then, only if
 * PresetControl.pc and its nc exist, hides the buttons and shows the text label. When
 * RangerNetwork is connected it queues through the network controller. Otherwise it sets the queue
 * mode locally and hides the panel at once.
 */
using UnityEngine;
using UnityEngine.UI;
using RangerNet;

/// <summary>
/// 游戏开始面板
/// </summary>
public class GameStartPanel : MonoBehaviour
{
    public GameUIController gameUIController;
    public GameControl gc;
    public Button btnA;
    public Button btnB;
    public Button btnC;

    public Text text;

    /// <summary>
    /// 按钮显示切换
    /// </summary>
    public void BtnOpen(bool isOpen)
    {
        btnA.gameObject.SetActive(isOpen);
        btnB.gameObject.SetActive(isOpen);
        btnC.gameObject.SetActive(isOpen);
        // The text label is shown exactly when the buttons are hidden.
        text.gameObject.SetActive(!isOpen);
    }




    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void StartGame(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);

        PresetControl pc = PresetControl.pc;
        if (pc != null && pc.nc != null)
        {
            BtnOpen(false);
            if (RangerNetwork.Connected)
            {
                pc.nc.QueueUp(id);
            }
            else
            {
                NetworkController.SetQueueMode(id);
                StartGameDisplay();
            }
        }
    }

    /// <summary>
    /// 游戏开始显示面板
    /// </summary>
    public void StartGameDisplay()
    {
        InitialState();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始状态
    /// </summary>
    private void InitialState()
    {
    }
}
