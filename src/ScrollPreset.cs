/*
 * Controls one in-battle scroll button. InitData sets its look and decides whether it can be used
 * from unlock state, count, usage category and game mode. Update drains the cooldown and fills the
 * mask. ButtonClick runs the matching ability of the unit, tells other peers, and for
 * slot-consuming abilities spends one scroll from saved user data and starts the cooldown.
 * InitData must run before ButtonClick so that scrollData and isUse are set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using RangerNet;

public class ScrollPreset : MonoBehaviour
{
    //是否可用
    public bool isUse = true;
    //0:未解锁，1解锁
    public int scrollState;
    public int scrollID;
    public int scrollNumber;

    public Image baseMap;
    public Image IconMap;
    public Text textNumber;
    public Image IconMask;
    public Text textName;
    public Image useMask;

    public GameUIController gameUIController;

    public Unit unit;

    /// <summary>
    /// CD计时
    /// </summary>
    public float scrollCD;
    public ScrollData scrollData;

    /// <summary>
    /// The mask fill is remaining over full cooldown, e.g. 3 of 10 seconds gives 0.3. The countdown
    /// pauses while isUse is false.
    /// </summary>
    private void Update()
    {
        if (scrollCD > 0 && isUse)
        {
            scrollCD -= Time.deltaTime;
            IconMask.fillAmount = scrollCD / scrollData.ScrollCD;
        }
    }


    /// <summary>
    /// The icon, count and name stay hidden unless the scroll is unlocked and its data loads. A
    /// missing icon name leaves the count and name text unset.
    /// </summary>
    public void InitData()
    {
        scrollCD = 0;
        IconMask.fillAmount = 0;
        IconMap.gameObject.SetActive(false);
        textNumber.gameObject.SetActive(false);
        textName.gameObject.SetActive(false);
        if (scrollState == 0)
            baseMap.sprite = gameUIController.NoUnlockScroll;
        else
        {
            baseMap.sprite = gameUIController.unlockScroll;
            scrollData = GameData.getSingleData<ScrollData>(scrollID);
            if (scrollData != null)
            {
                IconMap.gameObject.SetActive(true);
                textNumber.gameObject.SetActive(true);
                textName.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(scrollData.Icon))
                {
                    if (gameUIController.scrollAbilityIcons.Length > 0)
                    {
                        IconMap.sprite = gameUIController.scrollAbilityIcons.First(a => a.name == scrollData.Icon);
                        textNumber.text = scrollNumber.ToString();
                        textName.text = scrollData.Title;
                    }
                }
            }
        }
        useMask.gameObject.SetActive(false);
        isUse = true;
        // A zero count disables the button before the usage-category rules below can disable it
        // further.
        if (scrollNumber == 0)
        {
            useMask.gameObject.SetActive(true);
            isUse = false;
        }
        // Without scroll data the usage-category rules are skipped.
        if (scrollData == null)
            return;
        switch (scrollData.ScrollUsageCategory)
        {
            case ScrollUsageCategory.禁止使用:
                useMask.gameObject.SetActive(true);
                isUse = false;
                break;
            case ScrollUsageCategory.竞技可用:
                if (GlobalManager.gameMode != GameMode.竞技)
                {
                    useMask.gameObject.SetActive(true);
                    isUse = false;
                }
                // 竞技可用 scrolls always start on cooldown, even in other modes where they are also
                // disabled.
                scrollCD += Consts.INIT_SPORTS_SCROLLCOOLING;
                break;
            case ScrollUsageCategory.元素召唤可用:
                // Disabled only when the replica mode's call type is 精灵创建; an unset call type
                // leaves it usable.
                object callType = GlobalManager.GetReplicaModeData(ModeDataCategory.召唤类型);
                if (callType != null)
                {
                    CallCreateCategory callCategory = (CallCreateCategory)callType;
                    if (callCategory == CallCreateCategory.精灵创建)
                    {
                        useMask.gameObject.SetActive(true);
                        isUse = false;
                    }
                }
                break;
        }


    }
    //按钮点击事件
    public void ButtonClick()
    {
        // It needs the cooldown finished, scrolls left and a unit ability list that is not empty.
        if (scrollCD <= 0 && scrollNumber > 0 && unit != null && unit.ScrollAbilities != null && unit.ScrollAbilities.Count > 0)
        {
            ScrollAbility scrollAbility = unit.ScrollAbilities.Find(a => a.ID == scrollID);
            if (scrollAbility != null)
            {
                scrollAbility.ScrollID = scrollID;
                scrollAbility.Executive();
                // Other peers are told unless the ID is listed in Consts.MirrorScrollIDS.
                if (!Consts.MirrorScrollIDS.Contains(scrollAbility.ID))
                    RangerNetwork.SendGlobalRPC("ReleaseScroll", CustomTarget.Othter, scrollID);
                //判断技能占用(自身技能使用技能栏的才进行消耗):使用true行动，不使用false行动(镜面)。标记区分
                if (scrollAbility.ReleaseType)
                {
                    UserData userData = GlobalManager.getUserData();
                    if (userData != null)
                    {
                        userData.ConsumptionScroll(scrollID);
                        GlobalManager.saveUserData(userData);
                    }
                    scrollNumber--;
                    //统计技能使用
                    gameUIController.gameControl.playerController.scrollReels++;
                    // The cooldown comes from the ability's ScrollCD, while Update divides by
                    // scrollData.ScrollCD.
                    scrollCD = scrollAbility.ScrollCD;
                    textNumber.text = scrollNumber.ToString();
                    // On the last scroll, the mask is set full and the button disabled, and the
                    // cooldown is cleared so Update stops changing the mask.
                    if (scrollNumber <= 0)
                    {
                        scrollCD = 0;
                        IconMask.fillAmount = 1;
                        isUse = false;
                        textNumber.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
