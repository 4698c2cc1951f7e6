/*
 * Tracks the daily battle tasks defined by the BattleRewardData table and builds the reward list
 * UI from them. InitialCreation makes one zeroed TaskStatus per table row. RefreshTask then reads
 * each task's progress from the user's usage and combat records, marks the task complete once it
 * reaches its target, and finally recounts the task-count tasks after all others are settled.
 * RefreshCreate destroys the previous rows, instantiates one CombatReward per status in a fixed
 * section order, and sizes the scroll content to fit. OpenPanel chains the two refreshes, and
 * CombatPanel reads the same taskStatuses list to compute its badge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class CombatRewardPanel : MonoBehaviour
{
    /// <summary>
    /// 战斗周奖励容器
    /// </summary>
    public List<CombatReward> combatRewards = new List<CombatReward>();
    /// <summary>
    /// Shared with CombatPanel, which reads it for the badge and fills it through InitialCreation
    /// while it is empty.
    /// </summary>
    public List<TaskStatus> taskStatuses = new List<TaskStatus>();

    public TreasureBoxPanel treasureBoxPanel;
    /// <summary>
    /// 战斗周奖励容器
    /// </summary>
    public CombatReward combatReward;
    /// <summary>
    /// 创建战斗周奖励的地方
    /// </summary>
    public Transform content;

    #region theAppendages
    /// <summary>
    /// 基础特殊
    /// </summary>
    public Sprite baseSpecial;
    /// <summary>
    /// 基础普通
    /// </summary>
    public Sprite baseOrdinary;
    /// <summary>
    /// 滑动块特殊
    /// </summary>
    public Sprite sliderSpecial;
    /// <summary>
    /// 滑动块普通
    /// </summary>
    public Sprite sliderOrdinary;
    /// <summary>
    /// 未完成
    /// </summary>
    public Sprite Unfinished;
    /// <summary>
    /// 已完成
    /// </summary>
    public Sprite Completed;
    #endregion
    /// <summary>
    /// 初始创建
    /// </summary>
    public void InitialCreation()
    {
        // Clearing first makes this a full reset: every status goes back to zero progress and not
        // complete. A missing or empty table leaves the list empty.
        taskStatuses.Clear();
        //把周奖励所有都读下来
        List<BattleRewardData> battleRewardDatas = GameData.getAllData<BattleRewardData>();
        if (battleRewardDatas != null && battleRewardDatas.Count > 0)//在读下来的表里读取
        {
            foreach (BattleRewardData item in battleRewardDatas)
            {
                //创造一个周任务数据
                TaskStatus taskStatus = new TaskStatus();
                taskStatus.BattleRewardData = item;
                taskStatus.TaskNumber = 0;
                taskStatus.Complete = 0;
                taskStatuses.Add(taskStatus);
            }
        }
    }
    /// <summary>
    /// 任务刷新
    /// </summary>
    public void RefreshTask()
    {
        UserData user = GlobalManager.getUserData();
        if (user == null) return;
        UsageRecordData usageRecordData = null;
        CombatRecordData combat = null;
        // usageRecordData and combat are scratch variables reused across cases; each case
        // reassigns them before reading, and taskCount stays 0 when a record is missing.
        foreach (TaskStatus item in taskStatuses)
        {
            int taskCount = 0;
            switch (item.BattleRewardData.TaskType)
            {
                case TaskType.完成任务:
                    // This counts completions as they stand at this point in the loop, so statuses
                    // later in the list may not be updated yet; TaskSpecificJudgment recounts
                    // afterwards.
                    taskCount = taskStatuses.Count(t => t.Complete == 1);
                    break;
                case TaskType.完成游戏:
                    taskCount = user.combatRecordDataAll.DailyBattlesNumber;
                    break;
                case TaskType.普通卷轴:
                    usageRecordData = user.GetUsageRecordData(UsageRecordType.普通卷轴);
                    if (usageRecordData != null)
                    {
                        taskCount = usageRecordData.DailyRecord;
                    }
                    break;
                case TaskType.高级卷轴:
                    usageRecordData = user.GetUsageRecordData(UsageRecordType.高级卷轴);
                    if (usageRecordData != null)
                    {
                        taskCount = usageRecordData.DailyRecord;
                    }
                    break;
                case TaskType.普通精灵:
                    usageRecordData = user.GetUsageRecordData(UsageRecordType.普通精灵);
                    if (usageRecordData != null)
                    {
                        taskCount = usageRecordData.DailyRecord;
                    }
                    break;
                case TaskType.高级精灵:
                    usageRecordData = user.GetUsageRecordData(UsageRecordType.高级精灵);
                    if (usageRecordData != null)
                    {
                        taskCount = usageRecordData.DailyRecord;
                    }
                    break;
                case TaskType.竞技完成:
                    combat = user.GetCombatRecordData(GameMode.竞技);
                    if (combat != null)
                    {
                        taskCount = combat.DailyBattlesNumber;
                    }
                    break;
                case TaskType.逃杀完成:
                    combat = user.GetCombatRecordData(GameMode.大乱斗);
                    if (combat != null)
                    {
                        taskCount = combat.DailyBattlesNumber;
                    }
                    break;
                case TaskType.协作完成:
                    combat = user.GetCombatRecordData(GameMode.协作);
                    if (combat != null)
                    {
                        taskCount = combat.DailyBattlesNumber;
                    }
                    break;
                case TaskType.获得金币:
                    // Progress for this task type is read from index 1 of GetGoldCoins.
                    taskCount = user.GetGoldCoins[1];
                    break;
                case TaskType.使用卷轴:
                    usageRecordData = user.GetUsageRecordData(UsageRecordType.卷轴使用);
                    if (usageRecordData != null)
                    {
                        taskCount = usageRecordData.DailyRecord;
                    }
                    break;
                case TaskType.月卡任务:
                    // This task is all-or-nothing: progress is 1 while the user has an active
                    // monthly card, otherwise 0.
                    if (user.AreYouMonthlyCard())
                    {
                        taskCount = 1;
                    }
                    break;
                default:
                    break;
            }
            print(item.BattleRewardData.TaskType.ToString() + ":" + taskCount);
            // The status's TaskNumber stores progress, while BattleRewardData.TaskNumber is the
            // target. Example: target 5 and count 3 stores 3 and leaves Complete unchanged; count
            // 5 stores 5 and sets Complete to 1. Complete is never set back to 0 here, so a
            // finished task stays finished until InitialCreation runs.
            if (taskCount >= item.BattleRewardData.TaskNumber)
            {
                item.TaskNumber = taskCount;
                item.Complete = 1;
            }
            else
            {
                item.TaskNumber = taskCount;
            }
        }
        // This must run after the loop so the task-count tasks see the final completion state of
        // every other task in this refresh.
        TaskSpecificJudgment();
    }
    /// <summary>
    /// 任务特定判断
    /// </summary>
    private void TaskSpecificJudgment()
    {
        foreach (TaskStatus item in taskStatuses)
        {
            if (item.BattleRewardData.TaskType == TaskType.完成任务)
            {
                // The count is taken over the whole list now that every other status has its
                // updated value, and it includes this item if it was already complete.
                int taskCount = taskStatuses.Count(t => t.Complete == 1);
                if (taskCount >= item.BattleRewardData.TaskNumber)
                {
                    item.TaskNumber = taskCount;
                    item.Complete = 1;
                }
                else
                {
                    item.TaskNumber = taskCount;
                }
            }
        }
    }
    /// <summary>
    /// 刷新创造
    /// </summary>
    public void RefreshCreate()
    {
        // Without user data nothing is rebuilt, and the existing rows stay on screen.
        UserData user = GlobalManager.getUserData();
        if (user == null) return;
        // Old rows are destroyed before rebuilding, so opening the panel repeatedly does not stack
        // duplicate rows.
        foreach (CombatReward item in combatRewards)
        {
            Destroy(item.gameObject);
        }
        combatRewards.Clear();

        // Section one: guardian missions come first in every state, and their isItOpen flag
        // follows the user's member status.
        foreach (TaskStatus item in taskStatuses)
        {
            if (item.BattleRewardData.GuardianMission == 1)
            {
                CombatReward go = Instantiate(combatReward);
                if (go != null)
                {
                    go.transform.SetParent(content, false);
                    go.combatRewardPanel = this;
                    go.treasureBoxPanel = treasureBoxPanel;
                    go.isItOpen = user.AreYouMember();
                    if (item.Complete == 0)
                    {
                        go.taskCategory = TaskCategory.未完成;
                    }
                    else
                    {
                        //特殊是否已经被领取
                        if (user.DailyTasks.Contains(item.BattleRewardData.ID))
                        {
                            go.taskCategory = TaskCategory.已领取;
                        }
                        else
                        {
                            go.taskCategory = TaskCategory.已完成;
                        }
                    }
                    go.battleRewardData = item.BattleRewardData;
                    go.taskNumber = item.TaskNumber;
                    go.RefreshTask();
                    combatRewards.Add(go);
                }
            }
        }
        // Section two: completed non-guardian tasks whose ID is not yet in DailyTasks.
        foreach (TaskStatus item in taskStatuses)
        {
            if (item.BattleRewardData.GuardianMission != 1 && item.Complete == 1 && !user.DailyTasks.Contains(item.BattleRewardData.ID))
            {
                CombatReward go = Instantiate(combatReward);
                if (go != null)
                {
                    go.transform.SetParent(content, false);
                    go.combatRewardPanel = this;
                    go.treasureBoxPanel = treasureBoxPanel;
                    go.battleRewardData = item.BattleRewardData;
                    go.taskNumber = item.TaskNumber;
                    go.taskCategory = TaskCategory.已完成;
                    go.RefreshTask();
                    combatRewards.Add(go);
                }
            }
        }

        // Section three: unfinished non-guardian tasks.
        foreach (TaskStatus item in taskStatuses)
        {
            if (item.BattleRewardData.GuardianMission != 1 && item.Complete == 0)
            {
                CombatReward go = Instantiate(combatReward);
                if (go != null)
                {
                    go.transform.SetParent(content, false);
                    go.combatRewardPanel = this;
                    go.treasureBoxPanel = treasureBoxPanel;
                    go.battleRewardData = item.BattleRewardData;
                    go.taskNumber = item.TaskNumber;
                    go.taskCategory = TaskCategory.未完成;
                    go.RefreshTask();
                    combatRewards.Add(go);
                }
            }
        }

        // Section four: completed non-guardian tasks whose ID is already in DailyTasks are placed
        // last. With the earlier sections, this covers each status exactly once.
        foreach (TaskStatus item in taskStatuses)
        {
            if (item.BattleRewardData.GuardianMission != 1 && item.Complete == 1 && user.DailyTasks.Contains(item.BattleRewardData.ID))
            {
                CombatReward go = Instantiate(combatReward);
                if (go != null)
                {
                    go.transform.SetParent(content, false);
                    go.combatRewardPanel = this;
                    go.treasureBoxPanel = treasureBoxPanel;
                    go.battleRewardData = item.BattleRewardData;
                    go.taskNumber = item.TaskNumber;
                    go.taskCategory = TaskCategory.已领取;
                    go.RefreshTask();
                    combatRewards.Add(go);
                }
            }
        }
        // Content height is 221 per row plus 40, with the width fixed at 996. Example: 5 rows
        // gives 5 * 221 + 40 = 1145.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(996, (combatRewards.Count * 221) + 40);
    }
    /// <summary>
    /// 获取任务情况
    /// </summary>
    private TaskStatus GetTaskInformation(int ID)
    {
        // A linear search that returns the first status with the given ID, or null when none
        // matches.
        foreach (TaskStatus item in taskStatuses)
        {

            if (item.BattleRewardData.ID == ID)
            {
                return item;
            }
        }
        return null;
    }

    #region 面板

    /// <summary>
    /// 开启面板
    /// </summary>
    public void OpenPanel()
    {
        gameObject.SetActive(true);
        // Progress is refreshed before the rows are built, so each CombatReward receives current
        // counts and categories.
        RefreshTask();
        RefreshCreate();
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void CLosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    #endregion
}

/// <summary>
/// 任务情况
/// </summary>
public class TaskStatus
{
    /// <summary>
    /// 战斗周奖励数据
    /// </summary>
    public BattleRewardData BattleRewardData { get; set; }
    /// <summary>
    /// 任务量
    /// </summary>
    public int TaskNumber { get; set; }
    /// <summary>
    /// 任务完成
    /// </summary>
    public int Complete { get; set; }
}
