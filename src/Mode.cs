/*
 * Drives one game-mode card on the home page. InitDisplay loads GameModeData when none is
 * assigned, then fills the descriptions, reward icons, ad-bonus label, lock mask and the choice of
 * start buttons. StartTheGame sends networked modes to matchmaking; other modes start a new solo
 * run or resume saved progress, possibly after an ad. The ad bonus lives in
 * GlobalManager.ModeAdvertisingBonus, indexed by the mode's enum value. A value of 1 makes the
 * card offer the ad; Award writes the mode's ADBuff there and redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 模式类
/// </summary>
public class Mode : MonoBehaviour
{
    /// <summary>
    /// 模式显示
    /// </summary>
    public GameMode gameMode;

    /// <summary>
    /// 模式数据
    /// </summary>
    public GameModeData gameModeData;

    /// <summary>
    /// 奖励显示
    /// </summary>
    public List<Image> rewards = new List<Image>();

    /// <summary>
    /// 描述文本
    /// </summary>
    public List<Text> describes = new List<Text>();

    /// <summary>
    /// 金币任务预设
    /// </summary>
    public GameObject rewardContent;

    /// <summary>
    /// 广告图标
    /// </summary>
    public GameObject adsImage;

    /// <summary>
    /// 按钮广告图标
    /// </summary>
    public Image advertButton;

    /// <summary>
    /// 广告展示
    /// </summary>
    public Text advertDisplay;

    /// <summary>
    /// 广告观看后预期加成
    /// </summary>
    public Text adAfter;

    /// <summary>
    /// 保存速度进度显示
    /// </summary>
    public Text speedProgress;

    /// <summary>
    /// 不同状态下出现的按钮，[0]开始游戏，[1]新开游戏，[2]继续游戏
    /// </summary>
    public List<Button> buttons = new List<Button>();

    /// <summary>
    /// Shown when the mode's record has UnlockingStatus 0, and hidden alongside the lock mask
    /// otherwise.
    /// </summary>
    public GameObject buttonGobetS;

    /// <summary>
    /// 遮罩
    /// </summary>
    public Image maskImage;

    /// <summary>
    /// 遮罩文本
    /// </summary>
    public Text maskText;

    public CombatPanel combatPanel;

    public HomePageUIController homePageUIController;

    /// <summary>
    /// 广告按钮展示
    /// </summary>
    public void AdsButtonDisplay()
    {
        // Percentage derived from the multiplier, e.g. ADBuff 1.2 gives 20, printed as "20%"
        // through format f0.
        var bonusPercent = (gameModeData.ADBuff - 1) * 100;
        //普通增益状态下
        if (GlobalManager.ModeAdvertisingBonus[(int)gameMode] == 1)
        {
            // The ad icon shows only while a cached ad is ready; the offer text is set either way.
            adsImage.gameObject.SetActive(AdvertisementController.ADC.cacheSuccess);
            adAfter.gameObject.SetActive(false);
            advertDisplay.text = $"看广告 伤害+{bonusPercent.ToString("f0")}%";
            return;
        }

        // Any value other than 1, such as ADBuff after Award, shows the bonus as already applied
        // instead of offering the ad.
        adsImage.gameObject.SetActive(false);
        adAfter.gameObject.SetActive(true);
        adAfter.text = $"伤害+{bonusPercent.ToString("f0")}%";
    }

    /// <summary>
    /// 界面展示
    /// </summary>
    public void InitDisplay()
    {
        if (gameModeData == null)
        {
            // The record ID is the mode's enum value plus one.
            gameModeData = GameData.getSingleData<GameModeData>((int)gameMode + 1);
        }

        if (gameModeData != null)
        {
            maskText.text = gameModeData.UnlockingData.description;
            for (int i = 0; i < gameModeData.Description.Length; i++)
            {
                // describes must have at least as many entries as Description, or this indexing
                // throws.
                describes[i].text = gameModeData.Description[i];
            }

            //奖励效果
            foreach (var reward in rewards)
            {
                reward.gameObject.SetActive(false);
            }

            foreach (var rewardType in gameModeData.RewardTypes)
            {
                // Each reward type's enum value indexes rewards directly, so the list order must
                // follow that enum.
                rewards[(int)rewardType].gameObject.SetActive(true);
            }

            AdsButtonDisplay();

            //继续
            speedProgress.gameObject.SetActive(false);
            // The mask, buttonGobetS and start buttons change only when both a user and a combat
            // record for this mode exist; otherwise they keep their previous state.
            var user = GlobalManager.getUserData();
            if (user != null)
            {
                var combatRecord = user.GetCombatRecordData(gameMode);
                if (combatRecord != null)
                {
                    // UnlockingStatus 0 is treated as unlocked: the mask is hidden and
                    // buttonGobetS is shown.
                    if (combatRecord.UnlockingStatus == 0)
                    {
                        maskImage.gameObject.SetActive(false);

                        buttonGobetS.gameObject.SetActive(true);
                        //进度加速
                        var recordData = user.GetRecordData(gameMode);
                        var hasProgress = false;
                        // Only a saved wave above 0 counts as progress here. Example: Wave 7 shows
                        // "今日已保存进度：7波".
                        if (recordData != null && recordData.Wave > 0)
                        {
                            speedProgress.gameObject.SetActive(true);
                            speedProgress.text = $"今日已保存进度：{recordData.Wave}波";
                            hasProgress = true;
                        }


                        // Setting every button to hasProgress and then buttons[0] to its inverse
                        // shows either buttons[0] alone or buttons[1] and buttons[2] together.
                        foreach (var button in buttons)
                        {
                            button.gameObject.SetActive(hasProgress);
                        }

                        buttons[0].gameObject.SetActive(!hasProgress);
                        return;
                    }

                    maskImage.gameObject.SetActive(true);
                    buttonGobetS.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 按钮展示
    /// </summary>
    public void ButtonDisplay()
    {
        var user = GlobalManager.getUserData();
        if (user != null)
        {
            // Here any non-null record counts as saved progress, even with Wave 0, whereas
            // InitDisplay also requires Wave above 0.
            var recordData = user.GetRecordData(gameMode);
            if (recordData != null)
            {
                buttons[0].gameObject.SetActive(false);
                buttons[1].gameObject.SetActive(true);
                buttons[2].gameObject.SetActive(true);
                return;
            }

            buttons[0].gameObject.SetActive(true);
            buttons[1].gameObject.SetActive(false);
            buttons[2].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 看广告获得增益
    /// </summary>
    public void Advertisement()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        AdvertisementController.ADC.PlayerAdvertisement(Award);
    }

    /// <summary>
    /// 奖励
    /// </summary>
    public void Award()
    {
        // Stores the mode's multiplier so that AdsButtonDisplay, reached through InitDisplay,
        // switches to the applied-bonus label.
        GlobalManager.ModeAdvertisingBonus[(int)gameMode] = gameModeData.ADBuff;
        InitDisplay();
    }

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    /// <param name="id">0 开始游戏 | 1 新游戏 | 2 继续游戏</param>
    public void StartTheGame(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Networked modes ignore id and go straight to matchmaking.
        switch (gameMode)
        {
            //联网模式
            case GameMode.竞技:
            case GameMode.协作:
            case GameMode.大乱斗:
                NetworkingStartGame();
                return;
        }

        switch ((StartCategory)id)
        {
            case StartCategory.开始游戏:
                StartGame();
                break;
            case StartCategory.继续游戏:

                //检测60s
                if (Time.time - 60f > GlobalManager.AdvertisingTime)
                {
                    if (AdvertisementController.ADC.cacheSuccess)
                    {
                        AdvertisementController.ADC.PlayerAdvertisement(ContinueGame);
                        return;
                    }
                }

                ContinueGame();
                break;

            case StartCategory.新开游戏:
                // The prompt warns that saved progress will be cleared; StartGame runs only from
                // its confirm callback.
                homePageUIController.promptPanel.OpenPanel("提示", "新开游戏将清空已保存的游戏进度", "确定", () => { StartGame(); });
                break;
        }
    }

    private void NetworkingStartGame()
    {
        // With no reachability the method stops with a tip before the connection check.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            TipsUtils.DisplayTips("请检查网络！", 1f);
            return;
        }

        if (RangerNet.RangerNetwork.Connected)
        {
            // Room mode, game mode and replica data are set and saved before StartMatchGame is
            // called with each mode's fixed argument.
            GlobalManager.roomMode = RoomMode.匹配;
            GlobalManager.gameMode = gameMode;
            GlobalManager.SaveReplicaModeData(false);
            switch (gameMode)
            {
                case GameMode.竞技:
                    RangerNet.RangerNetwork.StartMatchGame(0);
                    break;
                case GameMode.协作:
                    RangerNet.RangerNetwork.StartMatchGame(1);
                    break;

                case GameMode.大乱斗:
                    RangerNet.RangerNetwork.StartMatchGame(3);
                    break;
            }

            homePageUIController.matchWaitingPanel.OpenPanel(true);
        }
        else
        {
            // When disconnected, the prompt offers a reconnect through NetWorkSend; matchmaking is
            // not retried from here.
            homePageUIController.promptPanel.OpenPanel("提示", "您已掉线，点击确定重连！", "确定",
                () => { NetWorkSend.Instance.Connect(); });
        }
    }

    //开新本
    private void StartGame()
    {
        // StartGame clears the mode's saved progress first; apart from that it differs from
        // ContinueGame only in the flag passed to SaveReplicaModeData. Both then enter the game
        // through the combat panel's network controller.
        GlobalManager.roomMode = RoomMode.单人;
        GlobalManager.gameMode = gameMode;
        GlobalManager.getUserData().recordDatas.RemoveAll(a => a.replicaMode == gameMode);
        GlobalManager.SaveReplicaModeData(false);
        combatPanel.networkController.EnterGame();
    }

    //继续游戏
    private void ContinueGame()
    {
        GlobalManager.roomMode = RoomMode.单人;
        GlobalManager.gameMode = gameMode;
        GlobalManager.SaveReplicaModeData(true);
        combatPanel.networkController.EnterGame();
    }

    //展示奖励
    public void ShowRewards()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        homePageUIController.rewardListPanel.OpenPanel(gameMode, gameModeData);
    }
}
