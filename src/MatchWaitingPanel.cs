/*
 * Shows a spinning wait icon and a random tip while a match is pending. On cancel it leaves either
 * the queue or the room, depending on the flag passed when the panel was opened.
 */
using RangerNet;
using UnityEngine;
using UnityEngine.UI;

public class MatchWaitingPanel : MonoBehaviour
{
    public Transform icon;
    public bool queuing = false;
    public Text tipsText;

    public void OpenPanel(bool queuing)
    {
        this.queuing = queuing;
        gameObject.SetActive(true);
        TipsDisplay();
    }
    void Update()
    {
        // Turns the icon clockwise at 360 degrees per second, one full turn each second whatever
        // the frame rate.
        icon.Rotate(-Vector3.forward * Time.deltaTime * 360f);
    }
    //取消匹配
    public void Unmatch()
    {
        if (queuing)
            RangerNetwork.LeaveQueue();
        else
            RangerNetwork.LeaveRoom();
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    private void TipsDisplay()
    {
        int id = UnityEngine.Random.Range(0, Consts.LoginTips.Length);
        tipsText.text = Consts.LoginTips[id];
    }
}
