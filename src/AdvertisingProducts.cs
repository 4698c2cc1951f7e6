/*
 * Runs one rewarded-ad shop slot with a wall-clock cooldown. InitDisplay asks the ad controller to
 * load a shop ad and reads the last claim time for commodityCategory from user data. It then shows
 * either the free label or the cooldown mask, with isCooling set to match. While cooling, Update
 * recomputes the remaining seconds each frame from DateTime.Now against executionTime, so the
 * countdown stays correct across app pauses. ClickAdvertisement plays an ad with Award as the
 * callback. Award grants the prize, stores the new claim time, saves, and calls InitDisplay to
 * enter cooling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  广告商品
/// </summary>
public class AdvertisingProducts : MonoBehaviour
{
    /// <summary>
    /// 展示商品种类
    /// </summary>
    public CommodityCategory commodityCategory;

    /// <summary>
    /// 宝箱展示面板
    /// </summary>
    public TreasureBoxPanel treasureBoxPanel;

    /// <summary>
    /// 主界面展示控制器
    /// </summary>
    public HomePageUIController homePageUIController;

    /// <summary>
    /// 获取奖励数量
    /// </summary>
    public int awardsNumber;

    /// <summary>
    /// 冷却时间
    /// </summary>
    public int coolingTime;

    /// <summary>
    /// 冷却遮罩
    /// </summary>
    public Image loginMask;

    /// <summary>
    /// 登录时间
    /// </summary>
    public Text loginTime;

    /// <summary>
    /// 免费层
    /// </summary>
    public Text freeText;

    /// <summary>
    /// 是否冷却
    /// </summary>
    private bool isCooling;

    /// <summary>
    /// 执行时间
    /// </summary>
    private DateTime executionTime;

    /// <summary>
    /// 展示广告
    /// </summary>
    void Advertising()
    {
        // The label reflects whether an ad is cached right now; InitDisplay also hands this method
        // to LoadAdvertisementDisplay as its callback.
        if (AdvertisementController.ADC.cacheSuccess)
        {
            freeText.text = "免费";
        }
        else
        {
            freeText.text = "广告加载中";
        }
    }

    void Update()
    {
        if (isCooling)
        {
            // Remaining seconds from wall-clock time. Example: coolingTime 300 with 75.4 s elapsed
            // gives remaining 224.6, minute 3 and second 44, shown as "03:44".
            var remaining = coolingTime - (float)(DateTime.Now - executionTime).TotalSeconds;
            var minute = (int)remaining / 60;
            var second = (int)(remaining - (minute * 60));
            loginTime.text = $"{minute:D2}:{second:D2}";

            // Ending the cooldown restores the free label and hides the mask; clearing isCooling
            // stops further countdown work.
            if (remaining <= 0)
            {
                freeText.gameObject.SetActive(true);
                Advertising();
                loginMask.gameObject.SetActive(false);
                isCooling = false;
            }
        }
    }

    /// <summary>
    /// 界面展示
    /// </summary>
    public void InitDisplay()
    {
        //加载广告
        AdvertisementController.ADC.LoadAdvertisementDisplay(AdvertisingCategory.商店广告, Advertising);
        var data = GlobalManager.getUserData();
        if (data != null)
        {
            // A null record means this category was never claimed, which is handled by the
            // fall-through below.
            var cooling = data.GetAdvertisingCooling(commodityCategory);
            if (cooling != null)
            {
                Advertising();
                // Stored so that Update counts down from the saved claim time, not from when the
                // panel opened.
                executionTime = cooling.dateTime;
                //正在冷却
                if ((DateTime.Now - cooling.dateTime).TotalSeconds < coolingTime)
                {
                    // Still within coolingTime seconds of the last claim: hide the free label,
                    // show the mask and let Update drive the countdown.
                    loginMask.gameObject.SetActive(true);
                    isCooling = true;
                    freeText.gameObject.SetActive(false);
                }
                else
                {
                    freeText.gameObject.SetActive(true);
                    loginMask.gameObject.SetActive(false);
                    isCooling = false;
                }

                return;
            }

            // No cooldown record exists, so the slot is shown as free. With no user data at all,
            // the display is left untouched.
            freeText.gameObject.SetActive(true);
            loginMask.gameObject.SetActive(false);
            isCooling = false;
        }
    }

    /// <summary>
    /// 点击广告
    /// </summary>
    public void ClickAdvertisement()
    {
        // Award is the callback that the ad controller receives.
        AdvertisementController.ADC.PlayerAdvertisement(Award);
    }

    /// <summary>
    /// 奖品奖励
    /// </summary>
    public void Award()
    {
        // Only these four categories grant something; any other category still records the
        // cooldown and saves.
        switch (commodityCategory)
        {
            case CommodityCategory.金币:
                GlobalManager.GetGoldCoinDisPlay(awardsNumber);
                TipsUtils.DisplayTips($"+{awardsNumber}金币！", 1);
                break;
            case CommodityCategory.钻石:
                GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_广告, awardsNumber);
                TipsUtils.DisplayTips($"+{awardsNumber}钻石！", 1);
                break;
            case CommodityCategory.普通卷轴:
                treasureBoxPanel.OpenPanel(TreasureBoxType.普通卷轴宝箱);
                break;
            case CommodityCategory.普通精灵:
                treasureBoxPanel.OpenPanel(TreasureBoxType.普通精灵宝箱);
                break;
        }

        freeText.gameObject.SetActive(false);
        // The claim time is stored before UserSaveData persists it. InitDisplay then reads it
        // back, which puts the slot into cooling at once.
        GlobalManager.getUserData().SaveAdvertisingCooling(commodityCategory, DateTime.Now);
        homePageUIController.PlayerInformationDisplay();
        GlobalManager.UserSaveData();
        InitDisplay();
    }
}
