/*
 * Drives the shop's confirmation popups: an exchange popup for currency, medal and monthly-card
 * purchases, and a box popup offering one or five chests at a discount. Opening either popup
 * stores the shop entry id in currentId, which the later success handler reads back, so each
 * success call must follow its opening call. Purchases record negative spends and positive gains
 * through GlobalManager, refresh the player display and then hide the popup. A shortage reuses the
 * exchange popup as a plain message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买提示界面
/// </summary>
public class ShopPop : MonoBehaviour
{
    public HomePageUIController homePageUIController;
    public ShopPreset shopPreset;

    public TreasureBoxPanel treasureBoxPanel;
    /// <summary>
    /// 商店-兑换题示界面
    /// </summary>
    public Image exchangePop;
    /// <summary>
    /// 兑换金额
    /// </summary>
    public Text exchangeButton;
    /// <summary>
    /// 兑换消息
    /// </summary>
    public Text exchangeMessage;
    /// <summary>
    /// 开箱提示界面
    /// </summary>
    public Image treasureBoxPop;

    /// <summary>
    /// 开箱类型
    /// </summary>
    public Image treasureBoxIcon;
    /// <summary>
    /// 开箱金币钻石-兑换页
    /// </summary>
    public Text treasureBoxText;

    /// <summary>
    /// 开箱类型
    /// </summary>
    public Image treasureBoxIconMore;
    /// <summary>
    /// 开箱金币钻石-兑换页
    /// </summary>
    public Text treasureBoxTextMore;

    /// <summary>
    /// 标题
    /// </summary>
    public Text treasureBoxTitle;
    /// <summary>
    /// 购买弹出界面的消息
    /// </summary>
    public Text treasureBoxMessage;
    /// <summary>
    /// 折扣按钮
    /// </summary>
    public Image discountIcon;
    /// <summary>
    /// 折扣字符
    /// </summary>
    public Text discountText;

    /// <summary>
    /// Indexed by the integer value of ShopData.Type, so the array order must follow that enum.
    /// </summary>
    public Sprite[] icons;

    /// <summary>
    /// 记录商店数据ID
    /// </summary>
    private int currentId;

    /// <summary>
    /// Reloaded from GlobalManager on each box purchase to check the balance.
    /// </summary>
    private UserData userData;

    /// <summary>
    /// 开启奖励界面
    /// </summary>
    /// <param name="types"></param>
    /// <param name="counts"></param>
    public void OpenRewardsPanel(TreasureBoxType[] types, int[] counts)
    {

    }

    /// <summary>
    /// 兑换金币
    /// </summary>
    /// <param name="id"></param>
    public void ExchangeGoldCoins(int id)
    {
        // Only one popup is visible at a time: each opener hides the other popup and the box
        // result panel.
        this.currentId = id;
        exchangePop.gameObject.SetActive(true);
        treasureBoxPop.gameObject.SetActive(false);
        treasureBoxPanel.gameObject.SetActive(false);
        ShopData data = GameData.getSingleData<ShopData>(id);
        exchangeMessage.text = data.Describe;
        // If an entry lists several param types, the last recognised one decides the button label.
        foreach (var a in data.ParamTypes)
        {
            switch (a)
            {
                case PropType.金币:
                    exchangeButton.text = "确认兑换";
                    break;
                case PropType.钻石:
                    exchangeButton.text = "确认兑换";
                    break;
                case PropType.奖章:
                    exchangeButton.text = "确定";
                    break;
                case PropType.月卡:
                    exchangeButton.text = "确定";
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 兑换金币成功
    /// </summary>
    public void ExchangeGoldCoinsSuccess()
    {
        ShopData data = GameData.getSingleData<ShopData>(currentId);
        if (data != null)
        {
            // Gold, diamond and monthly-card purchases grant twice Params[0], e.g. Params[0] 500
            // gives 1000. Gold is paid in diamonds and the other types through
            // TicketUsageRecordData, always passing -Price as the change.
            foreach (var a in data.ParamTypes)
            {
                switch (a)
                {
                    case PropType.金币:
                        GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.消耗_购买金币, -data.Price, false);
                        GlobalManager.GetGoldCoinDisPlay(data.Params[0] * 2, false);
                        break;
                    case PropType.钻石:
                        GlobalManager.TicketUsageRecordData(CurrencyRecordType.消耗_购买钻石, -data.Price, false);
                        GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_购买, data.Params[0] * 2, false);
                        break;
                    case PropType.奖章:
                        GlobalManager.TicketUsageRecordData(CurrencyRecordType.消耗_购买会员, -data.Price, false);
                        shopPreset.ExchangeMedal(currentId);
                        break;
                    case PropType.月卡:
                        GlobalManager.TicketUsageRecordData(CurrencyRecordType.消耗_购买月卡, -data.Price, false);
                        GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_月卡, data.Params[0] * 2, false);
                        shopPreset.ExchangeMonthlyCard(currentId);
                        break;
                    default:
                        break;
                }
            }
            // Refresh and save run once, after all param types are handled.
            homePageUIController.PlayerInformationDisplay();
            GlobalManager.UserSaveData();
        }

        // Closes even when the entry lookup returns null.
        ClosePop();
    }
    #region 开箱页
    /// <summary>
    /// 购买开箱
    /// </summary>
    /// <param name="id"></param>
    public void BuyTreasureBox(int id)
    {
        currentId = id;
        treasureBoxPop.gameObject.SetActive(true);
        exchangePop.gameObject.SetActive(false);
        treasureBoxPanel.gameObject.SetActive(false);
        // The five-box offer always shows a fixed 9 (折) badge; 9.0f concatenates as "9".
        discountIcon.gameObject.SetActive(true);
        discountText.text = 9.0f + "折";
        ShopData data = GameData.getSingleData<ShopData>(id);
        // Five-box price is Price × 5 × 9 / 10, truncated; e.g. Price 100 gives 450, the same
        // value BuyTreasureBoxSuccess and OpenTreasureBox charge via Price × 5 × 0.9.
        int price = (int)(data.Price * 5 * 9.0f / 10);
        treasureBoxTitle.text = data.Title; //开箱的标题
        treasureBoxMessage.text = data.Describe;//开箱简介
        treasureBoxText.text = "购买1个 " + data.Price;
        treasureBoxIcon.sprite = icons[(int)data.Type];
        treasureBoxTextMore.text = "购买5个 " + price;
        treasureBoxIconMore.sprite = icons[(int)data.Type];
        // Ids 6 and 7, which OpenTreasureBox maps to its third and fourth box types, get a shorter
        // popup (450 high instead of 780).
        if (id == 6 || id == 7)
        {
            treasureBoxPop.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(820, 450);
        }
        else
        {
            treasureBoxPop.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(820, 780);
        }
    }

    /// <summary>
    /// 开箱图层购买成功
    /// </summary>
    public void BuyTreasureBoxSuccess(int count)
    {
        // count is expected to be 1 or 5; any value other than 5 is charged the single price.
        userData = GlobalManager.getUserData();
        ShopData data = GameData.getSingleData<ShopData>(currentId);
        int price = count == 5 ? (int)(data.Price * count * 0.9f) : data.Price;
        int amount = 0;
        string name = "";

        // Type 0 is checked against gold and every other type against diamonds; name feeds the
        // shortage message.
        if ((int)data.Type == 0)
        {
            name = "金币";
            if (userData != null)
            {
                amount = userData.PlayerGold;
            }
        }
        else
        {
            name = "钻石";
            if (userData != null)
            {
                amount = userData.PlayerDiamonds;
            }
        }
        // With no saved user, amount stays 0, so any positive price is refused.
        if (price > amount)
        {
            AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
            PopPrompt(name);
            return;
        }
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.点击开箱);
        OpenTreasureBox(currentId, count);
    }

    private void OpenTreasureBox(int id, int count)
    {
        ShopData data = GameData.getSingleData<ShopData>(id);
        int price = data.Price;
        if (count == 5)
        {
            // Recomputes the same price as BuyTreasureBoxSuccess instead of receiving it.
            price = (int)(data.Price * count * 0.9f);
        }
        // Gold and diamond costs are deducted; the remaining currency type charges nothing here.
        switch (data.Type)
        {
            case CurrencyType.金币:
                GlobalManager.ConsumeGoldCoinDisPlay(price, true);
                break;
            case CurrencyType.钻石:
                GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.消耗_购买箱子, -price, true);
                break;
            case CurrencyType.点券:
                break;
            default:
                break;
        }
        homePageUIController.PlayerInformationDisplay();
        TreasureBoxType treasureBoxType = TreasureBoxType.普通精灵宝箱;
        // Ids outside 4–7 fall back to the default box type.
        switch (id)
        {
            case 4:
                treasureBoxType = TreasureBoxType.普通精灵宝箱;
                break;
            case 5:
                treasureBoxType = TreasureBoxType.豪华精灵宝箱;
                break;
            case 6:
                treasureBoxType = TreasureBoxType.普通卷轴宝箱;
                break;
            case 7:
                treasureBoxType = TreasureBoxType.豪华卷轴宝箱;
                break;
            default:
                break;
        }
        // Close hides treasureBoxPanel too, so it must run before the result panel is opened or
        // that panel would be hidden again.
        Close();
        if (count == 1)
        {
            treasureBoxPanel.OpenPanel(treasureBoxType);
        }
        else
        {
            treasureBoxPanel.OpenMorePanel(new TreasureBoxType[] { treasureBoxType }, new int[] { count });
        }
    }
    #endregion

    /// <summary>
    /// 提示弹出界面
    /// </summary>
    /// <param name="msg"></param>
    public void PopPrompt(string msg)
    {
        // Resets currentId to -1 so the popup no longer carries the previous shop entry, then
        // reuses the exchange popup to show the name followed by 数量不足 with a plain confirm label.
        currentId = -1;
        exchangePop.gameObject.SetActive(true);
        treasureBoxPop.gameObject.SetActive(false);
        treasureBoxPanel.gameObject.SetActive(false);
        exchangeMessage.text = msg + "数量不足";
        exchangeButton.text = "确定";
    }
    public void ClosePop()
    {
        Close();
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    /// <summary>
    /// Hides this popup root together with both popups and the result panel; ClosePop adds the
    /// click sound for button use.
    /// </summary>
    private void Close()
    {
        gameObject.SetActive(false);
        exchangePop.gameObject.SetActive(false);
        treasureBoxPop.gameObject.SetActive(false);
        treasureBoxPanel.gameObject.SetActive(false);
    }
}
