/*
 * Shows the end-of-match screen, works out and grants the rewards, records statistics and uploads
 * ranking values. Each time Display is called, it hides or shows the ad button, stops the element
 * audio, notifies the other players in 大乱斗 and leaves any network room. Only when the panel was
 * inactive does it go on to set the victory flag (always true outside 竞技), fill the labels, build
 * rewardDatas and apply it, save the records and list the towers by damage per second.
 * RewardAcquisition fills rewardDatas and AwardingDisplay shows and grants it, once more after an
 * ad. SwitchDisplay swaps the damage list between the player and the opponent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using RangerNet;


/// <summary>
/// 游戏结束面板
/// </summary>
public class GameEndPanel : MonoBehaviour
{
    public GameControl gc;//控制器
    public GameUIController gameUIController;

    public GameObject singlePlayerAward;//单人获得面板

    public Sprite FailureBanner;//失败横幅

    public Text playerName;//玩家名称
    public Text vs;
    public Image enemyNameImag;
    public Text enemyName;//对手名称

    public Image banner;//结束横幅
    public List<UnityEngine.UI.Text> singleAwardTexts = new List<UnityEngine.UI.Text>();


    public Text gameMode;//大乱斗模式下显示存活人数

    public Text openingTime;//开局时间
    public Text waveDefense; //防守波数
    public Text timeDefense;//防守时间
    public List<Image> singleAwardImages = new List<Image>();//单人奖励
    public List<Sprite> VictoryPictureDisplay = new List<Sprite>();//横幅

    public Image baseImage;//整体底图
    public Image returnBtn;//返回按钮
    public Image secondWoundStrip;//伤害排名上得进度条
    public Text bannerText;//横幅文字
    public Text returnBtnText;//返回按钮文字
    public Image adsBtn;//广告按钮

    public Image seeBtn;//查看对手按钮

    public Sprite bannerSprite;

    public Sprite bannerV;//胜利横幅
    public Sprite bannerF;//失败横幅
    public Sprite baseImageV;//胜利底图
    public Sprite baseImageF;//失败底图
    public Sprite returnBtnV;//胜利返回按钮
    public Sprite returnBtnF;//失败返回按钮
    public Sprite secondWoundStripV;//胜利伤害排名上得进度条
    public Sprite secondWoundStripF;//失败伤害排名上得进度条

    public Sprite stripV;
    public Sprite stripF;
    public Sprite stripO;

    public Text seeText;

    public Sprite bannerL;
    public Sprite bannerH;

    public Transform content;
    public SecondDamagePreset secondDamagePreset;
    public List<SecondDamagePreset> sdps = new List<SecondDamagePreset>();
    /// <summary>
    /// Cache of messages built by SecondDamageRanking. Only SwitchDisplay clears it, before each
    /// rebuild.
    /// </summary>
    private List<EndElementMessage> endElementMessages = new List<EndElementMessage>();//伤害元素信息的缓存
    /// <summary>
    /// After InitRewardDatas this holds one entry per RewardType in enum order, so an entry's
    /// rewardType also indexes singleAwardImages and singleAwardTexts.
    /// </summary>
    List<RewardData> rewardDatas = new List<RewardData>();//获得奖励数据

    //是否胜利
    private bool IsVictory = false;//是否胜利
    /// <summary>
    /// False after Display shows the player's own list. SwitchDisplay reads it to pick the side to
    /// show next, then flips it.
    /// </summary>
    private bool isOwn = false;

    /// <summary>
    /// Combat-power reward indexed by the remaining count minus one. Rank 1 gets 100, ranks 6 to 10
    /// get 0 and rank 15 gets -100, so it covers counts 1 to 15.
    /// </summary>
    private int[] attacks = new int[] { 100, 80, 60, 40, 20, 0, 0, 0, 0, 0, -20, -40, -60, -80, -100 };//大乱斗攻击数组

    //结算游戏结束面板
    public void Display(int time, bool victory)
    {
        // The ad button appears only when the ad controller reports a cached ad.
        adsBtn.gameObject.SetActive(AdvertisementController.ADC.cacheSuccess);
        TurnElementSound();
        if (GlobalManager.gameMode == GameMode.大乱斗 && RangerNetwork.player != null)
        {
            // Other players get a FailSend call with this player's ID while the room is still
            // joined.
            RangerNetwork.SendGlobalRPC("FailSend", CustomTarget.Othter, RangerNetwork.player.ID);
        }
        if (RangerNetwork.room != null)
        {
            // Leaving the room also replaces the global spirit and ground bonus lists with new
            // empty lists.
            RangerNet.RangerNetwork.LeaveRoom();
            GlobalManager.SpiritBonusSet = new List<SpiritBonus>();//重置
            GlobalManager.GroundBonusSet = new List<GroundBonus>();
        }
        // The activation check lets the rest run only while the panel is hidden, so a second call
        // on a panel that is already shown grants nothing more.
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
            GlobalManager.networkingStatus = NetworkingStatus.未联网;
            IsVictory = victory;
            vs.gameObject.SetActive(false);
            enemyNameImag.gameObject.SetActive(false);
            if (GlobalManager.gameMode == GameMode.竞技)
            {
                vs.gameObject.SetActive(true);
            }
            else
            {
                // Outside 竞技 the result always counts as a victory, so only 竞技 can show the
                // failure look and pay FailureReward.
                IsVictory = true;
            }
            // The order matters. Interface reads IsVictory, and RewardAcquisition must fill
            // rewardDatas before AwardingDisplay grants it.
            Interface(time);
            RewardAcquisition();//奖励的获取
            AwardingDisplay();
            RefreshData();//数据刷新
            SecondDamageRanking(gc.playerController, sdps, true);
            // Both uploads are coroutines started by name. Each does its work at once and then
            // yields a single time.
            StartCoroutine("UploadCE");
            StartCoroutine("UploadWave");
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    private void RefreshData()
    {
        UserData userData = GlobalManager.getUserData();
        // Statistics are not recorded in the 组队 room mode, which matches RewardAcquisition
        // skipping rewards there.
        if (userData != null && GlobalManager.roomMode != RoomMode.组队)
        {
            //卷轴使用次数记录
            userData.SaveUsageRecordData(UsageRecordType.卷轴使用, gc.playerController.scrollReels);
            //BOSS首领记录
            userData.SaveUsageRecordData(UsageRecordType.击杀首领, gc.playerController.killBossNumber);
            //模式记录及历史最高波次
            userData.SaveCombatRecordData(GlobalManager.gameMode, GameControl.wave);

            GlobalManager.saveUserData(userData);
        }
    }

    /// <summary>
    /// 数据上传
    /// </summary>
    /// <returns></returns>
    IEnumerator UploadCE()
    {
        // Combat power is recomputed and uploaded only after wave 55 has been passed. Every call
        // to ComputationalPower also adds to userData.ReplicaCombatPower.
        if (GameControl.wave > 55)
        {
            GlobalManager.SaveUserPawer(ComputationalPower());
            ApiManager.Update(ASBtEnumeration.FightingStrength.ToString(), GlobalManager.GetBriefUser().UserPawer, Consts.RANK_VERSION, true);
        }
        yield return null;
    }

    /// <summary>
    /// 数据上传
    /// </summary>
    /// <returns></returns>
    IEnumerator UploadWave()
    {
        //上传波数
        UserData userData = GlobalManager.getUserData();
        if (userData != null && !string.IsNullOrEmpty(userData.PlayerName))
        {
            object data = GlobalManager.GetReplicaModeData(ModeDataCategory.排行标签);
            // The leaderboard key comes from the replica mode data. A null or empty key skips the
            // upload.
            if (data != null && (string)data != "")
            {
                ApiManager.Update((string)data, GameControl.wave, Consts.RANK_VERSION, true);
            }
        }
        yield return null;
    }

    /// <summary>
    /// 对比显示
    /// </summary>
    public void SwitchDisplay()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Destroys the current rows and clears both the row list and the message cache before the
        // other side is built.
        foreach (var item in sdps)
        {
            Destroy(item.gameObject);
        }
        sdps.Clear();
        endElementMessages.Clear();
        // When isOwn is true the opponent is on screen, so the player's own list is rebuilt.
        if (isOwn)
        {
            SecondDamageRanking(gc.playerController, sdps, isOwn);
            isOwn = false;
            seeText.text = "查看对手";
        }
        else
        {
            SecondDamageRanking(gc.computerController, sdps, isOwn);
            isOwn = true;
            seeText.text = "查看自己";
        }
    }

    /// <summary>
    /// 元素伤害排名
    /// </summary>
    private void SecondDamageRanking(BasicsUnitController buc, List<SecondDamagePreset> sdps, bool ownSide)
    {
        foreach (var item in buc.elementPresets)
        {
            // Only 魔塔 units are ranked. Damage per second is total damage divided by the seconds
            // since creation, truncated, so 5000 damage over 20 s gives 250.
            if (item.UnitCategory == UnitCategory.魔塔)
            {
                EndElementMessage eem = new EndElementMessage();
                eem.title = item.Title;
                eem.icon = item.Icon;
                eem.totalDamage = item.TotalDamage;
                eem.creationTime = item.CreationTime;
                eem.timeExistence = Time.time - item.CreationTime;
                eem.secondWound = (int)(eem.totalDamage / eem.timeExistence);
                endElementMessages.Add(eem);
            }
        }

        if (endElementMessages.Count > 0)
        {
            // Sorted in descending order, so the tower with the most damage per second is the
            // first row.
            BubbleSort(endElementMessages);
            foreach (var item in endElementMessages)
            {
                SecondDamagePreset sdf = Instantiate(secondDamagePreset);
                if (sdf != null)
                {
                    sdf.transform.SetParent(content, false);
                    // A row gets its icon, text and strip only when the message has an icon name
                    // and the element sprites are loaded. Otherwise a blank row is still added.
                    // First throws if no sprite has that name.
                    if (!string.IsNullOrEmpty(item.icon) && gameUIController.spriteElement.Length != 0)//保证有图片且资源已经加载
                    {
                        sdf.icon.sprite = gameUIController.spriteElement.First(a => a.name == item.icon);
                        sdf.text.text = item.secondWound.ToString();
                        // Own rows use the victory or failure strip. The opponent's rows always
                        // use stripO.
                        if (ownSide)
                        {
                            if (IsVictory)
                            {
                                sdf.strip.sprite = stripV;
                            }
                            else
                            {
                                sdf.strip.sprite = stripF;
                            }
                        }
                        else
                        {
                            sdf.strip.sprite = stripO;
                        }
                    }
                    sdps.Add(sdf);
                }
            }
        }
    }

    /// <summary>
    /// 回到主菜单
    /// </summary>
    public void BackMenu()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Leaves the room and sets the time scale back to 1, so the home scene does not start
        // paused, before loading it.
        RangerNet.RangerNetwork.LeaveRoom();
        Time.timeScale = 1;
        GlobalManager.loadSceneLoading("HomePageScene");//游戏结束自动回到主页
    }

    /// <summary>
    /// 冒泡排序
    /// </summary>
    void BubbleSort(List<EndElementMessage> list)
    {
        // Sorts in descending order of secondWound. exchflag stops the loop after a pass with no
        // swaps, so an already sorted list takes one pass. A swap happens only on a strictly
        // smaller value, so equal entries keep their order.
        for (int end = list.Count - 1, exchflag = 1; end > 0 && exchflag == 1; end--)
        {
            exchflag = 0;
            for (int j = 0; j < end; j++)
            {
                if (list[j].secondWound < list[j + 1].secondWound)
                {
                    exchflag = 1;
                    var temp = list[j];
                    list[j] = list[j + 1];
                    list[j + 1] = temp; //两数交换 
                }
            }
        }
    }

    /// <summary>
    /// 界面显示
    /// </summary>
    private void Interface(int time)
    {
        // The victory look is always applied first. FailureDisplay then replaces the banner, base
        // image, strip and text colours.
        BaseInterfaceDisplay(time);
        if (!IsVictory)
        {
            FailureDisplay();
        }
    }

    /// <summary>
    /// 基础界面显示
    /// </summary>
    private void BaseInterfaceDisplay(int time)
    {
        waveDefense.text = string.Format("防守波数：{0}波", GameControl.wave);
        openingTime.text = string.Format("开局时间：{0}", GlobalManager.OpeningTime);
        // The seconds are split into minutes and the remainder, so 125 gives 2 and 5 for the
        // format text under key 12.
        timeDefense.text = string.Format(GameData.getText("12"), time / 60, (time % 60).ToString("f0"));
        playerName.text = GlobalManager.GetBriefUser().UserName;
        if (GlobalManager.gameMode == GameMode.协作 || GlobalManager.gameMode == GameMode.竞技)
        {
            seeBtn.gameObject.SetActive(true);
            // The opponent's name is shown only when the computer panel holds a player record.
            if (gameUIController.computerPanel.rangerPlayer != null)
            {
                enemyNameImag.gameObject.SetActive(true);
                enemyName.text = gameUIController.computerPanel.rangerPlayer.NickName;
            }
        }
        else
        {
            seeBtn.gameObject.SetActive(false);
        }

        if (GlobalManager.gameMode == GameMode.大乱斗)
        {
            gameMode.gameObject.SetActive(true);
            // In 大乱斗 the remaining number is shown and also drives the rewards.
            int aliveCount = gc.gameUIController.eatChickenPanel.remainingNumber;//排名
            gameMode.text = aliveCount.ToString();
        }

        // The banner sprite is indexed by the game mode's enum value.
        banner.sprite = VictoryPictureDisplay[(int)GlobalManager.gameMode];

        baseImage.sprite = baseImageV;

        secondWoundStrip.sprite = secondWoundStripV;

        foreach (var text in singleAwardTexts)
        {
            text.color = new Color(137f / 255f, 68f / 255f, 1f / 255f);
        }
        bannerText.color = new Color(137f / 255f, 68f / 255f, 1f / 255f);
        returnBtnText.color = new Color(137f / 255f, 68f / 255f, 1f / 255f);
    }

    /// <summary>
    /// 失败界面显示
    /// </summary>
    private void FailureDisplay()
    {
        banner.sprite = FailureBanner;

        baseImage.sprite = baseImageF;

        secondWoundStrip.sprite = secondWoundStripF;

        foreach (var text in singleAwardTexts)
        {
            text.color = new Color(75f / 255f, 78f / 255f, 129f / 255f);
        }
        bannerText.color = new Color(75f / 255f, 78f / 255f, 129f / 255f);
        returnBtnText.color = new Color(75f / 255f, 78f / 255f, 129f / 255f);
    }

    /// <summary>
    /// 奖励获取
    /// </summary>
    private void RewardAcquisition()
    {
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            if (GlobalManager.roomMode == RoomMode.组队)//组队模式不发奖励
            {
                // Returns before InitRewardDatas, so no new reward entries are built in 组队.
                return;
            }
            InitRewardDatas();
            //计算奖励
            if (GlobalManager.gameMode == GameMode.大乱斗)
            {
                int aliveCount = gc.gameUIController.eatChickenPanel.remainingNumber;//排名
                // Gold is 2000 divided by the remaining count (integer division) plus wave × 10.
                // Rank 3 at wave 40 gives 666 + 400 = 1066. The remaining count must be between 1
                // and 15 for this and the attacks lookup.
                RewardData rd1 = new RewardData
                {
                    rewardType = RewardType.金币,
                    count = 2000 / aliveCount + GameControl.wave * 10
                };
                rewardDatas.Add(rd1);
                RewardData rd2 = new RewardData
                {
                    rewardType = RewardType.战力,
                    count = attacks[aliveCount - 1]
                };
                rewardDatas.Add(rd2);
            }
            else
            {
                // Tiers up to today's highest wave (DailyHighestWave) pay nothing again. In the
                // 多次领取 replica mode the baseline drops to 0, so every tier that has been passed
                // pays.
                int highestWave = 0;
                CombatRecordData crd = userData.GetCombatRecordData(GlobalManager.gameMode);
                if (crd != null)
                {
                    highestWave = crd.DailyHighestWave;
                }
                //活动模式数据
                ReplicaModeData rmd = GlobalManager.ReplicaModeDataPar;
                if (rmd != null)
                {
                    RewardCollectionCategory rcc = rmd.GameModeDataPar.RewardCollectionCategory;
                    if (rcc == RewardCollectionCategory.多次领取)
                    {
                        highestWave = 0;
                    }
                }
                object gameModeObj = GlobalManager.GetReplicaModeData(ModeDataCategory.模式数据);
                if (gameModeObj != null)
                {
                    List<ModelReward> modelRewards = null;
                    if (IsVictory)
                    {
                        modelRewards = ((GameModeData)gameModeObj).ModelRewardS;
                    }
                    else
                    {
                        modelRewards = ((GameModeData)gameModeObj).FailureReward;
                    }
                    if (modelRewards != null && modelRewards.Count > 0)
                    {
                        foreach (var item in modelRewards)
                        {
                            // A tier pays when its wave is above the baseline and the reached wave
                            // is strictly above the tier's wave. With baseline 10 and wave 25, a
                            // tier at 20 pays and a tier at 25 does not. rewardTypes and
                            // rewardNumbers are parallel arrays.
                            if (item.wave > highestWave && GameControl.wave > item.wave)
                            {
                                for (int i = 0; i < item.rewardTypes.Length; i++)
                                {
                                    RewardData rd = rewardDatas.FirstOrDefault(a => a.rewardType == item.rewardTypes[i]);
                                    if (rd != null)
                                    {
                                        rd.count += item.rewardNumbers[i];
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// 初始化奖励数据
    /// </summary>
    private void InitRewardDatas()
    {
        // Creates one zero entry for every RewardType value below End, so each type has exactly
        // one entry to add to.
        rewardDatas.Clear();
        for (int i = 0; i < (int)RewardType.End; i++)
        {
            RewardData rd = new RewardData
            {
                rewardType = (RewardType)i,
                count = 0
            };
            rewardDatas.Add(rd);
        }
    }

    /// <summary>
    /// 奖励显示刷新
    /// </summary>
    private void AwardingDisplay(bool isAds = false)
    {
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            singlePlayerAward.gameObject.SetActive(true);
            foreach (var image in singleAwardImages)
            {
                image.gameObject.SetActive(false);
            }
            foreach (var image in singleAwardImages)
            {
                image.gameObject.SetActive(false);
            }
            foreach (var item in rewardDatas)
            {
                // Entries with a zero count stay hidden.
                if (item.count != 0)
                {
                    singleAwardImages[(int)item.rewardType].gameObject.SetActive(true);
                    // After an ad the label shows double, while the grants below add count a
                    // second time on top of the first call, giving twice the count in total.
                    if (isAds)
                    {
                        //广告奖励是双倍获得的奖励
                        singleAwardTexts[(int)item.rewardType].text = "+" + (item.count * 2).ToString();
                    }
                    else
                    {
                        singleAwardTexts[(int)item.rewardType].text = "+" + item.count.ToString();
                    }
                    switch (item.rewardType)
                    {
                        case RewardType.End:
                            break;
                        case RewardType.金币://金币
                            GlobalManager.GetGoldCoinDisPlay(item.count, true);
                            break;
                        case RewardType.钻石://钻石记录
                            GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_结算, item.count);
                            break;
                        case RewardType.普通卷轴://卷轴
                            if (isAds)
                            {
                                userData.SettlementBoxS[0] += item.count;//广告奖励倍增
                            }
                            else
                            {
                                // The first grant overwrites the settlement box slot, and the ad
                                // grant adds to it, giving twice the count. Slots 0 to 3 follow
                                // the four scroll and card types.
                                userData.SettlementBoxS[0] = item.count;
                            }
                            break;
                        case RewardType.高级卷轴:
                            if (isAds)
                            {
                                userData.SettlementBoxS[1] += item.count;
                            }
                            else
                            {
                                userData.SettlementBoxS[1] = item.count;
                            }
                            break;
                        case RewardType.普通精灵://精灵卡片
                            if (isAds)
                            {
                                userData.SettlementBoxS[2] += item.count;
                            }
                            else
                            {
                                userData.SettlementBoxS[2] = item.count;
                            }
                            break;
                        case RewardType.高级精灵://高级精灵卡片
                            if (isAds)
                            {
                                userData.SettlementBoxS[3] += item.count;
                            }
                            else
                            {
                                userData.SettlementBoxS[3] = item.count;
                            }
                            break;
                        case RewardType.点券://点券
                            GlobalManager.TicketUsageRecordData(CurrencyRecordType.获得_结算, item.count);
                            break;
                    }
                }
            }
            GlobalManager.saveUserData(userData);
        }
    }

    /// <summary>
    /// 关闭元素音效
    /// </summary>
    public void TurnElementSound()
    {
        // Stops and disables the audio source of every element the player owns, skipping null
        // entries.
        List<ElementPreset> elementl = gc.playerController.elementPresets;
        if (elementl != null && elementl.Count > 0)
        {
            foreach (ElementPreset item in elementl)
            {
                if (item != null && item.audioSource != null)
                {
                    item.audioSource.Stop();
                    item.audioSource.enabled = false;
                }
            }
        }
    }

    public void ClickAds()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Award is passed as the callback that runs when the ad finishes.
        AdvertisementController.ADC.PlayerAdvertisement(Award);
    }

    public void Award()
    {
        // Grants the same rewardDatas again and hides the ad button, so the ad bonus can be
        // claimed once per display.
        AwardingDisplay(true);
        adsBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Combat power is gear + card total + grid bonus + replica power. A spirit counts as owned
    /// when its Value is above 0 or its Level is above 1. It gives 1000 gear at quality 1 and 3000
    /// otherwise, plus its Value and the Card of every upgrade row whose ID is below its Level. For
    /// example, a quality-1 spirit with Value 10 and Level 3, rows 1 and 2 with Card 5 and 8, and
    /// 12 grid levels give 1000 + 23 + 60. Without user data or upgrade rows the result is 0.
    /// </summary>
    private int ComputationalPower()
    {
        //战斗力计算
        UserData userData = GlobalManager.getUserData();
        List<SpriteUpgradeData> spList = GameData.getAllData<SpriteUpgradeData>();
        if (userData != null && spList != null && spList.Count > 0)
        {
            int gear = 0;
            foreach (var item in userData.SpiritBonusSet)
            {
                if (item.Value > 0 || item.Level > 1)
                {
                    if (item.Quality == 1)
                    {
                        gear += 1000;
                    }
                    else
                    {
                        gear += 3000;
                    }
                }
            }
            int count = 0;
            foreach (var item in userData.SpiritBonusSet)
            {
                int sum = 0;
                if (item.Value > 0 || item.Level > 1)
                {
                    sum = item.Value;
                    foreach (var sp in spList)
                    {
                        if (item.Level > sp.ID)
                        {
                            sum += sp.Card;
                        }
                    }
                    count += sum;
                }
            }
            int gridAdd = 0;
            foreach (var item in userData.SquareAdds)
            {
                // Each upgrade level in any of the three formations adds 5.
                gridAdd += item * 5;
            }
            foreach (var item in userData.HornAdds)
            {
                gridAdd += item * 5;
            }
            foreach (var item in userData.MountainAdds)
            {
                gridAdd += item * 5;
            }
            float gameDifficulty = (float)GlobalManager.GetReplicaModeData(ModeDataCategory.游戏难度);//活动游戏倍增战力
            // Every call raises the stored ReplicaCombatPower by difficulty × 500, truncated, and
            // the raised total goes into the result.
            userData.ReplicaCombatPower += (int)(gameDifficulty * 500);//活动模式战力
            return (gear + count + gridAdd + userData.ReplicaCombatPower);
        }
        return 0;
    }
}


/// <summary>
/// 元素伤害记录
/// </summary>
class EndElementMessage
{
    public string title;
    public string icon;
    public long totalDamage;
    public float creationTime;
    /// <summary>
    /// Seconds from the tower's creation to the ranking. It is the divisor for secondWound.
    /// </summary>
    public float timeExistence;
    //秒伤值
    public int secondWound;
}

/// <summary>
/// 奖励数据记录
/// </summary>
class RewardData
{
    //奖励类型
    public RewardType rewardType { get; set; }
    /// <summary>
    /// A count of zero means the reward is absent, and AwardingDisplay hides it.
    /// </summary>
    public int count { get; set; }//奖励数量 默认是没有该奖励
}
