/*
 * Shows the daily check-in calendar and grants the reward for the current day. The saved CheckDays
 * count is the index of the next day to claim: OpenPanel wraps it and masks already claimed days,
 * two delayed calls then mark today and reveal the claim button, and Click pays that day's reward,
 * advances the count and stores the sign-in date.
 */
using System.Collections.Generic;
using UnityEngine;
using Handlers;
using UnityEngine.UI;

/// <summary>
/// 签到面板
/// </summary>
public class SignInPanel : MonoBehaviour
{
    /// <summary>
    /// 签到天数列表
    /// </summary>
    public List<Singn> singns = new List<Singn>();
    /// <summary>
    /// 签到按钮
    /// </summary>
    public GameObject button;
    /// <summary>
    /// 主界面控制
    /// </summary>
    public HomePageUIController homePageUIController;
    /// <summary>
    /// 签到的号数
    /// </summary>
    private int signID;
    /// <summary>
    /// 关闭签到面板
    /// </summary>
    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// 打开签到面板
    /// </summary>
    public void OpenPanel()
    {
        gameObject.SetActive(true);
        UserData info = GlobalManager.getUserData();
        if (info != null)
        {
            // Wraps after the last slot; e.g. with 7 slots a count of 7 restarts at 0.
            if (info.CheckDays >= singns.Count)
            {
                info.CheckDays = 0;
            }
            signID = info.CheckDays;
            // Delayed by method name via Invoke: the mask on today's slot after 1 s, the claim
            // button after 1.5 s.
            Invoke("MaskDisplay", 1);
            Invoke("ButtonDisplay", 1.5f);
            for (int i = 0; i < singns.Count; i++)
            {
                Singn check = singns[i];
                // Reward tables are indexed by slot, so they need at least as many entries as
                // singns.
                check.goldText.text = "" + Consts.SignRewardGold[i];
                check.DisText.text = "" + Consts.SignRewardDiam[i];
                if (info.CheckDays > i)
                {
                    check.maskImage.gameObject.SetActive(true);
                }
                else
                {
                    check.maskImage.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 签到按钮点击
    /// </summary>
    public void Click()
    {
        UserData info = GlobalManager.getUserData();
        if (info != null)
        {
            // Pays the reward at the current CheckDays index before incrementing it; the wrap back
            // to 0 only happens on the next OpenPanel.
            GlobalManager.GetGoldCoinDisPlay(Consts.SignRewardGold[info.CheckDays], false);
            GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_签到, Consts.SignRewardDiam[info.CheckDays], false);
            homePageUIController.PlayerInformationDisplay();
            info.SignIn = 1;
            info.CheckDays++;
            // Stores welfareTime as a yyyyMMdd integer; StoryPanel compares SignInTime with
            // ApiManager.AcquisitionTime() to decide whether to open this panel.
            int date = int.Parse(GlobalManager.welfareTime.ToString("yyyyMMdd"));
            info.SignInTime = date;
            GlobalManager.saveUserData(info);
        }
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// 遮罩界面显示
    /// </summary>
    void MaskDisplay()
    {
        singns[signID].maskImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 按钮显示
    /// </summary>
    void ButtonDisplay()
    {
        button.gameObject.SetActive(true);
    }


}
