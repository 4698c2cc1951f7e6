/*
 * Fills the shop screen from the shop data rows and handles purchase buttons for gold coins,
 * treasure boxes, the medal and the monthly card. Start initialises the ad products, reads the
 * medal and monthly card expiry dates from the user data, then writes each row's title, price,
 * icon, discount badge and currency sprite into the UI slot at the same list position. The
 * exchange methods check the player's balance, or extend an expiry date, before handing over to
 * ShopPop. Both expiry dates are kept in fields and written back to the user data as eight-digit
 * yyyyMMdd integers, and DaysDisplay turns them into a remaining-days label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopPreset : MonoBehaviour
{
    //首页UI控制器
    public HomePageUIController homePageUIController;
    public ShopPop shopPop;
    public Text[] txtTitles;
    public Text[] txtPrices;
    public Image[] iconPrices;
    public Image[] icons;
    public Image[] iconDiscount;//折扣图标
    public Text[] txtDiscount;//折扣倒计时

    public Text txtDay;//剩余天数
    public Text txtDayCard;
    public Text txtMessage;
    public AdvertisingProducts[] advertisingProducts;

    public Sprite[] iconsFixed;

    /// <summary>
    /// Expiry dates of the medal and the monthly card; the exchange methods extend these and copy
    /// them back into the user data.
    /// </summary>
    private DateTime medalDate;
    private DateTime monthlyCard;
    private UserData userData;
    void Start()
    {
        foreach (var item in advertisingProducts)
        {
            item.InitDisplay();
        }

        UserData userData = GlobalManager.getUserData();

        //这边为勋章激活后会显示的天数,为当前时间+之前用户使用的时间
        medalDate = DateTime.ParseExact(userData.MedalDate.ToString(), "yyyyMMdd", null);
        monthlyCard = DateTime.ParseExact(userData.MonthlyCardTime.ToString(), "yyyyMMdd", null);
        List<ShopData> shopDatas = GameData.getAllData<ShopData>();
        if (shopDatas != null && shopDatas.Count > 0)
        {
            iconDiscount[0].gameObject.SetActive(false);
            iconDiscount[1].gameObject.SetActive(false);
            //判断倒计时：0:不显示，>0:显示倒计时

            DaysDisplay(txtDay, medalDate);
            DaysDisplay(txtDayCard, monthlyCard);
            // Rows are matched to UI slots by list position, so every array indexed here needs at
            // least shopDatas.Count entries.
            for (int i = 0; i < shopDatas.Count; i++)
            {
                var data = shopDatas[i];
                // check and set title
                if (txtTitles[i] is Text title && title)
                {
                    title.text = data.Title;
                }
                // check and set prices
                if (txtPrices[i] is Text price && price)
                {
                    price.text = $"{data.Price}";
                }
                // check and set icon
                if (icons[i] is Image icon && icon && !string.IsNullOrEmpty(data.Icon) && homePageUIController.treasureBox.Length != 0)
                {
                    // First throws if no sprite in treasureBox has the row's icon name.
                    icon.sprite = homePageUIController.treasureBox.First(a => a.name == data.Icon);
                }
                //显示折扣信息
                if (i == 7 && data.Discount < 100 && iconDiscount[0])
                {
                    iconDiscount[0].gameObject.SetActive(true);
                    txtDiscount[0].text = "折扣" + data.Discount + "%";
                }
                if (i == 8 && data.Discount < 100 && iconDiscount[1])
                {
                    iconDiscount[1].gameObject.SetActive(true);
                    txtDiscount[1].text = "折扣" + data.Discount + "%";
                }
                if (i == 9 && data.Discount < 100 && iconDiscount[2])
                {
                    iconDiscount[2].gameObject.SetActive(true);
                    txtDiscount[2].text = "折扣" + data.Discount + "%";
                }
                //显示货币类型图片
                iconPrices[i].sprite = iconsFixed[(int)data.Type];
            }
        }
    }

    /// <summary>
    /// Plays the sound and opens the popup, then gives up quietly if there is no user data. Diamond
    /// and ticket prices are checked against the balance, and a shortfall shows a prompt naming
    /// that currency and skips the exchange. Other currency types reach the exchange unchecked.
    /// </summary>
    public void ExchangeGoldCoins(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.pop);
        shopPop.gameObject.SetActive(true);
        userData = GlobalManager.getUserData();
        if (userData == null)
        {
            return;
        }
        var data = GameData.getSingleData<ShopData>(id);
        var num = data.Price;
        switch (data.Type)
        {
            case CurrencyType.钻石:
                if (num > userData.PlayerDiamonds)
                {
                    shopPop.PopPrompt("钻石");
                    return;
                }
                break;
            case CurrencyType.点券:
                if (num > userData.PlayerTicket)
                {
                    shopPop.PopPrompt("点券");
                    return;
                }
                break;
        }
        //简单粗暴的发给用户
        shopPop.ExchangeGoldCoins(id);
    }

    /// <summary>
    /// 宝箱购买
    /// </summary>
    /// <param name="id"></param>
    public void BuyTreasureBox(int id)
    {
        shopPop.gameObject.SetActive(true);
        shopPop.BuyTreasureBox(id);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.pop);
    }
    //兑换勋章
    public void ExchangeMedal(int id)
    {
        // Id 8 adds 30 days, id 9 adds 365, and any other id adds none.
        int addMedalDate = 0;
        if (id == 8)
        {
            addMedalDate = 30;
        }
        else if (id == 9)
        {
            addMedalDate = 365;
        }
        // An expired medal restarts from welfareTime, while a running one is extended: 10 days
        // left plus id 8 gives 40.
        if (DateTime.Compare(medalDate, GlobalManager.welfareTime) < 0)
        {
            medalDate = GlobalManager.welfareTime.AddDays(addMedalDate);
        }
        else
        {
            medalDate = medalDate.AddDays(addMedalDate);
        }
        GlobalManager.getUserData().MedalDate = Int32.Parse(medalDate.ToString("yyyyMMdd"));
        DaysDisplay(txtDay, medalDate);
    }

    /// <summary>
    /// Returns the whole days from welfareTime to the given date, or 0 when the date is already
    /// past. The partial day is dropped, so 36 hours ahead gives 1.
    /// </summary>
    int getCurrentMedalDays(DateTime dateTime)
    {
        if (DateTime.Compare(dateTime, GlobalManager.welfareTime) < 0)
        {
            return 0;
        }
        var nowTime = dateTime;
        TimeSpan ts1 = new TimeSpan(nowTime.Ticks);
        TimeSpan ts2 = new TimeSpan(GlobalManager.welfareTime.Ticks);
        TimeSpan ts = ts1.Subtract(ts2).Duration();
        return ts.Days;
    }
    //月卡
    public void ExchangeMonthlyCard(int id)
    {
        // Only id 10 adds 30 days; the restart-or-extend rule is the same as for the medal.
        int addMedalDate = 0;
        if (id == 10)
        {
            addMedalDate = 30;
        }
        if (DateTime.Compare(monthlyCard, GlobalManager.welfareTime) < 0)
        {
            monthlyCard = GlobalManager.welfareTime.AddDays(addMedalDate);
        }
        else
        {
            monthlyCard = monthlyCard.AddDays(addMedalDate);
        }
        GlobalManager.getUserData().MonthlyCardTime = Int32.Parse(monthlyCard.ToString("yyyyMMdd"));
        DaysDisplay(txtDayCard, monthlyCard);
    }
    //天数显示
    void DaysDisplay(Text text, DateTime dateTime)
    {
        var days = getCurrentMedalDays(dateTime);
        //当前时间
        if (days == 0)
        {
            text.text = "待激活";
        }
        else
        {
            text.text = "剩余天数：" + days;
        }
    }

}
