/*
 * Displays and claims one battle-task row. RefreshTask styles the row from battleRewardData:
 * GuardianMission 1 gets the special look, others show gold and diamond counts. It also fills
 * progress from taskNumber and sets the button from taskCategory, with NotOpen overriding it for
 * locked rows. Click reaches ReceiveReward only when the task is 已完成; otherwise it may close the
 * panel and jump to a shop page. ReceiveReward records the ID in DailyTasks, grants the reward,
 * asks the parent panel to rebuild, saves and refreshes the home screen. Nothing here sets
 * taskNumber, taskCategory or isItOpen, so they must be set before RefreshTask.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日任务
/// </summary>
public class CombatReward : MonoBehaviour
{
    /// <summary>
    /// 任务编号
    /// </summary>
    public int taskNumber;

    /// <summary>
    /// 藏宝阁是否开启
    /// </summary>
    public bool isItOpen;

    /// <summary>
    /// 任务状态
    /// </summary>
    public TaskCategory taskCategory;

    /// <summary>
    /// 基础图
    /// </summary>
    public Image baseImage;

    /// <summary>
    /// 标题
    /// </summary>
    public Text title;

    /// <summary>
    /// 进度条
    /// </summary>
    public Text number;

    /// <summary>
    /// 滑块
    /// </summary>
    public Image slideer;

    /// <summary>
    /// 展示物A
    /// </summary>
    public Image rewardA;

    /// <summary>
    /// 展示物B
    /// </summary>
    public Image rewardB;

    /// <summary>
    /// 金币
    /// </summary>
    public Image goldIcon;
    public Text goldNumber;
    /// <summary>
    /// 钻石
    /// </summary>
    public Image dimIcon;
    public Text dimNumber;
    /// <summary>
    /// 按钮
    /// </summary>
    public Image buttonImage;

    /// <summary>
    /// 按钮文本
    /// </summary>
    public Text buttonText;

    /// <summary>
    /// 遮罩
    /// </summary>
    public Image mask;

    /// <summary>
    /// 战斗任务数据
    /// </summary>
    public BattleRewardData battleRewardData;

    /// <summary>
    /// 战斗奖励面板
    /// </summary>
    public CombatRewardPanel combatRewardPanel;

    /// <summary>
    /// 宝箱展示面板
    /// </summary>
    public TreasureBoxPanel treasureBoxPanel;

    /// <summary>
    /// 点击
    /// </summary>
    public void Click()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // The row with ID 21 follows its own rule regardless of isItOpen: claim when complete,
        // otherwise close the panel and jump to shop page 5.
        if (battleRewardData.ID == 21)
        {
            if (taskCategory == TaskCategory.已完成)
            {
                ReceiveReward();
            }
            else
            {
                //跳转藏宝阁
                combatRewardPanel.gameObject.SetActive(false);
                treasureBoxPanel.homePageUIController.JumpShop(5);
            }

            return;
        }

        // Guardian rows depend on isItOpen. When it is false, the click always jumps to shop page
        // 4. When it is true but the task is unfinished, the click does nothing.
        if (battleRewardData.GuardianMission == 1)
        {
            if (isItOpen)
            {
                if (taskCategory == TaskCategory.已完成)
                {
                    ReceiveReward();
                }
            }
            else
            {
                combatRewardPanel.gameObject.SetActive(false);
                treasureBoxPanel.homePageUIController.JumpShop(4);
            }
        }
        else
        {
            if (taskCategory == TaskCategory.已完成)
            {
                ReceiveReward();
            }
        }
    }

    /// <summary>
    /// 奖励领取
    /// </summary>
    void ReceiveReward()
    {
        var user = GlobalManager.getUserData();
        // The ID is recorded before the reward is granted, and both are saved together below.
        user.DailyTasks.Add(battleRewardData.ID);
        if (battleRewardData.GuardianMission == 1)
        {
            TreasureBoxType[] treasureBox = { TreasureBoxType.豪华精灵宝箱, TreasureBoxType.豪华卷轴宝箱 };
            // Guardian rows grant one of each of the two listed box types through the box panel,
            // not currency.
            treasureBoxPanel.OpenMorePanel(treasureBox, new int[] { 1, 1 });
        }
        else
        {
            // Ordinary rows pay GoldNumber gold and DiamondsNumber diamonds; the diamonds are
            // recorded under 获得_任务.
            GlobalManager.GetGoldCoinDisPlay(battleRewardData.GoldNumber);
            GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_任务, battleRewardData.DiamondsNumber);
            TipsUtils.DisplayTips($"获取{battleRewardData.DiamondsNumber}钻石，获取{battleRewardData.GoldNumber}金币！", 1);
        }

        // The parent panel rebuilds its rows first. User data is saved after that, and then the
        // home page views are refreshed.
        combatRewardPanel.RefreshTask();
        combatRewardPanel.RefreshCreate();
        GlobalManager.saveUserData(user);
        //刷新主界面
        treasureBoxPanel.homePageUIController.PlayerInformationDisplay();
        treasureBoxPanel.homePageUIController.combatPanel.RefreshInterface();
    }

    /// <summary>
    /// 界面刷新
    /// </summary>
    public void RefreshTask()
    {
        // Guardian rows use baseSpecial, the two box icons and white text. Other rows use
        // baseOrdinary, the gold and diamond counts, and a dark blue-grey text colour.
        if (battleRewardData.GuardianMission == 1)
        {
            baseImage.sprite = combatRewardPanel.baseSpecial;
            rewardA.gameObject.SetActive(true);
            rewardB.gameObject.SetActive(true);
            goldIcon.gameObject.SetActive(false);
            dimIcon.gameObject.SetActive(false);
            title.color = Color.white;
            number.color = Color.white;
        }
        else
        {
            baseImage.sprite = combatRewardPanel.baseOrdinary;
            rewardA.gameObject.SetActive(false);
            rewardB.gameObject.SetActive(false);
            goldIcon.gameObject.SetActive(true);
            dimIcon.gameObject.SetActive(true);
            goldNumber.text = battleRewardData.GoldNumber.ToString();
            dimNumber.text = battleRewardData.DiamondsNumber.ToString();
            title.color = new Color(66f / 255f, 88f / 255f, 130f / 255f);
            number.color = new Color(66f / 255f, 88f / 255f, 130f / 255f);
        }

        title.text = battleRewardData.TaskTitle;
        number.text = $"已完成：{taskNumber}/{battleRewardData.TaskNumber}";
        // Ratio of progress done to progress required, e.g. taskNumber 3 of TaskNumber 5 gives
        // 0.6. Image.fillAmount clamps the value, so progress above the target shows as full.
        slideer.fillAmount = (float)taskNumber / battleRewardData.TaskNumber;
        switch (taskCategory)
        {
            case TaskCategory.未完成:
                buttonImage.sprite = combatRewardPanel.Unfinished;
                buttonText.text = "待完成";
                buttonText.color = new Color(206f / 255f, 11f / 255f, 46f / 255f);
                mask.gameObject.SetActive(false);
                // The ID 21 row shows the 去开通 state even when it is merely unfinished, matching
                // Click's shop jump for that row.
                if (battleRewardData.ID == 21)
                {
                    //未开通
                    NotOpen();
                }

                break;
            case TaskCategory.已完成:
                buttonImage.sprite = combatRewardPanel.Completed;
                buttonText.text = "领取奖励";
                buttonText.color = new Color(158f / 255f, 73f / 255f, 40f / 255f);
                mask.gameObject.SetActive(false);
                break;
            case TaskCategory.已领取:
                buttonImage.sprite = combatRewardPanel.Unfinished;
                buttonText.text = "已领取";
                buttonText.color = new Color(206f / 255f, 11f / 255f, 46f / 255f);
                mask.gameObject.SetActive(true);
                break;
        }

        // Applied after the switch, so a locked guardian row shows 去开通 in every state, including
        // 已领取.
        if (!isItOpen && battleRewardData.GuardianMission == 1)
        {
            NotOpen();
        }

        buttonText.color = new Color(56f / 255f, 77f / 255f, 112f / 255f);
        buttonText.color = new Color(157f / 255f, 75f / 255f, 43f / 255f);
    }

    /// <summary>
    /// 未开启
    /// </summary>
    void NotOpen()
    {
        // Uses the Completed sprite and hides the mask so the row looks actionable; Click sends
        // these rows to the shop.
        buttonImage.sprite = combatRewardPanel.Completed;
        buttonText.text = "去开通";
        buttonText.color = new Color(158f / 255f, 73f / 255f, 40f / 255f);
        mask.gameObject.SetActive(false);
    }
}
