/*
 * Drives the combat home tab. Each time the tab is enabled, it rebuilds task progress through
 * CombatRewardPanel, shows the user's UserPawer value and a badge count of completed tasks, and
 * reinitialises every non-null Mode entry. The button handlers open the reward panel or the
 * settings panel through HomePageUIController. StartGame sends a queue request through
 * NetworkController, depending on the mode id, network reachability and the RangerNetwork
 * connection state.
 */
using RangerNet;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CombatPanel : MonoBehaviour
{
    public HomePageUIController homePageUIController;
    public NetworkController networkController;
    public CombatRewardPanel combatRewardPanel;
    public List<Mode> modes = new List<Mode>();
    private void OnEnable()
    {
        // This runs on every enable, so the power value, badge and modes reflect current user data
        // whenever the tab is shown again.
        RefreshInterface();
    }
    public Text combat;
    public Image tipsA;
    public Image tipsB;
    public Text numberA;
    public Text numberB;
    /// <summary>
    /// タスク数
    /// </summary>
    public void RefreshInterface()
    {
        UserData user = GlobalManager.getUserData();
        if (user == null) return;

        // Task statuses are built from the reward table only while the list is empty; later
        // refreshes only update their progress, and the list must exist before RefreshTask walks
        // it.
        if (combatRewardPanel.taskStatuses.Count == 0)
            combatRewardPanel.InitialCreation();

        combatRewardPanel.RefreshTask();
        if (user != null)
        {
            combat.text = GlobalManager.GetBriefUser().UserPawer.ToString();
            List<TaskStatus> taskStatuses = combatRewardPanel.taskStatuses;
            if (taskStatuses == null) return;
            int number = 0;
            // The badge number is the count of completed tasks minus the entries in
            // user.DailyTasks, and non-members also lose one per completed guardian mission.
            // Example: 6 completed, 2 in DailyTasks and 1 completed guardian mission for a
            // non-member gives 6 - 2 - 1 = 3.
            number = taskStatuses.Count(t => t.Complete == 1);
            number -= user.DailyTasks.Count;
            if (!user.AreYouMember())
            {
                foreach (TaskStatus item in taskStatuses)
                {
                    if (item.BattleRewardData.GuardianMission == 1
                        && item.Complete == 1)
                    {
                        number--;
                    }
                }
            }
            // The badge is hidden when the result is zero or negative.
            if (number > 0)
            {
                tipsA.gameObject.SetActive(true);
                numberA.text = number.ToString();
            }
            else
            {
                tipsA.gameObject.SetActive(false);
            }
        }
        foreach (var item in modes)
        {
            if (item != null)
            {
                item.InitDisplay();
            }
        }
    }
    /// <summary>
    /// タスク
    /// </summary>
    public void ReceiveReward()
    {
        homePageUIController.combatRewardPanel.OpenPanel();
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// 戦闘設定
    /// </summary>
    public void SetUp()
    {
        homePageUIController.settingsPanel.OpenPanel();
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    /// <summary>
    /// ゲームモード選択
    /// </summary>
    public void StartGame(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Mode 3 is queued at once, skipping both the reachability check and the match waiting
        // panel.
        if (id == 3)
        {
            networkController.QueueUp(id);
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {

            TipsUtils.DisplayTips("请检查网络！", 1f);
            return;
        }
        if (RangerNetwork.Connected)
        {
            networkController.QueueUp(id);
            homePageUIController.matchWaitingPanel.OpenPanel(true);
            return;
        }
        // The network is reachable but not connected, so no queue request is sent; the prompt's
        // confirm callback starts a reconnect instead.
        homePageUIController.promptPanel.OpenPanel("提示", "您已掉线，点击确定重连！", "确定", () =>
        {
            NetWorkSend.Instance.Connect();
        }, FontStyle.Normal, TextAnchor.MiddleCenter);
    }
}
