/*
 * The home scene's UI hub: its panels, the player name and currency texts and the sprite sets of
 * elements, scrolls, stories and treasure boxes. The home-page scripts reach it through their
 * homePageUIController fields. Start takes today's date from the server, rolls the daily and
 * weekly records over, completes the save, hands the chosen formation and spirits to the battle,
 * then opens the story on a first run, else the sign-in on a new day, and the name panel while the
 * player has no name. The pages lie side by side; JumpShop moves the strip to a page of the shop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HomePageUIController : MonoBehaviour
{
    public CombatPanel combatPanel;
    public CombatRewardPanel combatRewardPanel;
    public ElementDetailsPanel elementDetailsPanel;
    public MatchWaitingPanel matchWaitingPanel;
    public NovicePanel novicePanel;
    public PromptPanel promptPanel;
    public RewardListPanel rewardListPanel;
    public ScrollPanel scrollPanel;
    public ScrollPurchasePanel scrollPurchasePanel;
    public SettingsPanel settingsPanel;
    public SignInPanel signInPanel;
    public SpritePanel spritePanel;
    public StoryPanel storyPanel;
    public NameRegistrationPanel nameRegistrationPanel;
    public Text playerName;
    public Text goldText;
    public Text diamondsText;
    public Text ticketText;
    public Text powerText;
    /// <summary>
    /// 并排的各页
    /// </summary>
    public RectTransform pages;
    public Sprite[] elementWholeBody;
    public Sprite[] levelElement;
    public Sprite[] scrollAbilityIcons;
    public Sprite[] scrollNotIcons;
    public Sprite[] spriteElement;
    public Sprite[] story;
    public Sprite[] treasureBox;

    void Start()
    {
        UserData ud = GlobalManager.getUserData();
        //服务器日期
        int today = ApiManager.AcquisitionTime();
        GlobalManager.welfareTime = DateTime.ParseExact(today.ToString(), "yyyyMMdd", null);
        //每日、每周刷新
        if (ud.CheckTime < today)
        {
            ud.DailyRefreshData();
            DateTime last = DateTime.ParseExact(ud.CheckTime.ToString(), "yyyyMMdd", null);
            if (WeekStart(last) < WeekStart(GlobalManager.welfareTime))
            {
                ud.WeeklyRefreshData();
            }
            ud.CheckTime = today;
        }
        GlobalManager.InitScrollData();
        GlobalManager.InitSpriteData();
        ud.RefreshUnlockData();
        GlobalManager.DataModificationReplacement();
        //出战阵型与精灵
        GlobalManager.PlayerGameFormation = ud.CurrentGameFormation;
        GlobalManager.MagicTowerChoiceIds = ud.MagicTowerChoiceIds;
        PlayerInformationDisplay();
        spritePanel.RefreshStatus();
        combatPanel.RefreshInterface();
        AudioUIController.Instance.PlayMusic(BackgroundMusicCategory.开始界面);
        if (ud.Novice == 1)
        {
            storyPanel.gameObject.SetActive(true);
            storyPanel.Click();
        }
        else if (ud.SignInTime < today)
        {
            signInPanel.OpenPanel();
        }
        if (string.IsNullOrEmpty(ud.PlayerName))
        {
            nameRegistrationPanel.gameObject.SetActive(true);
        }
    }

    static DateTime WeekStart(DateTime day)
    {
        return day.Date.AddDays(-(((int)day.DayOfWeek + 6) % 7));
    }

    /// <summary>
    /// 跳转到商城的某一页
    /// </summary>
    public void JumpShop(int index)
    {
        pages.localPosition = new Vector3(-index * Screen.width, 0, 0);
    }

    /// <summary>
    /// 显示玩家名字、金币、钻石、点券与战力
    /// </summary>
    public void PlayerInformationDisplay()
    {
        UserData ud = GlobalManager.getUserData();
        playerName.text = ud.PlayerName;
        goldText.text = ud.PlayerGold.ToString();
        diamondsText.text = ud.PlayerDiamonds.ToString();
        ticketText.text = ud.PlayerTicket.ToString();
        powerText.text = ud.Rank.ToString();
    }
}
