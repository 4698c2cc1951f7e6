/*
 * Shows a scroll's shop details and buys it in batches. OpenPanel stores the scroll ID, fills the
 * title, icon, category and texts from the ScrollData record, and resets the quantity to one
 * batch. ScrollNumberModify changes the batch count along with the shown scroll count and price.
 * BuyScrolls checks the player's diamonds, records the spend, adds the scrolls to the matching
 * user entry, saves, closes the panel and asks the ScrollPanel to refresh.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class ScrollPurchasePanel : MonoBehaviour
{
    /// <summary>
    /// The scroll ID remembered from OpenPanel for BuyScrolls.
    /// </summary>
    public int ID;
    public HomePageUIController homePageUIController;
    public Sprite scrollCategoryA;
    public Sprite scrollCategoryB;
    public Sprite scrollCategoryC;

    public Sprite reduceCanClick;
    public Sprite reduceNotClick;

    public Text scrollTitle;
    public Image scrollIcon;
    public Image scrollCategory;
    public Text scrollCategoryText;
    public Text scrollDescription;
    public Text scrollSkills;
    public Image reduceBtn;
    public Image increaseBtn;
    public Text scrollNumber;
    public Text numberDiscription;
    public Text purchaseDiscription;
    //购买法轴 每次最少5张
    public int purchaseQuantity;
    /// <summary>
    /// A missing ScrollData leaves the panel open with whatever texts it showed before.
    /// </summary>
    public void OpenPanel(int id)
    {
        ID = id;
        gameObject.SetActive(true);
        ScrollData sd = GameData.getSingleData<ScrollData>(id);
        if (sd != null)
        {
            scrollTitle.text = sd.Title;
            if (!string.IsNullOrEmpty(sd.Icon) && homePageUIController.scrollAbilityIcons.Length != 0)
            {
                scrollIcon.sprite = homePageUIController.scrollAbilityIcons.First(a => a.name == sd.Icon);
            }
            

            // An unmatched category keeps the previous sprite and text.
            switch ((ScrollCategory)sd.ScrollCategory)
            {
                case ScrollCategory.干扰型:
                    scrollCategory.sprite = scrollCategoryA;
                    scrollCategoryText.text = GameData.getText("31");
                    break;
                case ScrollCategory.救场型:
                    scrollCategory.sprite = scrollCategoryB;
                    scrollCategoryText.text = GameData.getText("32");
                    break;
                case ScrollCategory.策略型:
                    scrollCategory.sprite = scrollCategoryC;
                    scrollCategoryText.text = GameData.getText("33");
                    break;
                default:
                    break;
            }
            scrollDescription.text = sd.Description;
            scrollSkills.text = sd.ScrollSkills;
            // The reduce button starts greyed out because the quantity cannot go below one batch.
            reduceBtn.sprite = reduceNotClick;
            // One batch is 5 scrolls for 500 diamonds, which matches purchaseQuantity = 1, set on
            // the next line.
            scrollNumber.text = 5.ToString();
            purchaseQuantity = 1;
            ScrollDataDisplay(id);
            purchaseDiscription.text = string.Format(GameData.getText("35"), 500);
            
        }
    }

    private void ScrollDataDisplay(int id)
    {
        UserData user= GlobalManager.getUserData();
        if (user != null)
        {
            // If the user has no entry with this ID, numberDiscription keeps its previous text.
            foreach (var item in user.scrollDatas)
            {
                if (item.ScrollID == id)
                {
                    numberDiscription.text = string.Format(GameData.getText("34"), item.ScrollNumber);
                }
            }
        }
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    public void ScrollNumberModify(bool isAdd)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        if (isAdd)
        {
            purchaseQuantity++;
            // purchaseQuantity counts batches of 5: two presses from the start make it 3, which
            // shows 15 scrolls.
            scrollNumber.text = (purchaseQuantity * 5).ToString();
        }
        else
        {
            // The count never drops below one batch; pressing reduce at one batch only refreshes
            // the texts.
            if (purchaseQuantity > 1)
            {
                purchaseQuantity--;
                scrollNumber.text = (purchaseQuantity * 5).ToString();
            }
        }
        // The price is 500 diamonds per batch, so 3 batches cost 1500.
        purchaseDiscription.text = string.Format(GameData.getText("35"), 500 * purchaseQuantity);
        if (purchaseQuantity == 1)
        {
            reduceBtn.sprite = reduceNotClick;
        }
        else
        {
            reduceBtn.sprite = reduceCanClick;
        }
    }

    public void BuyScrolls()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        UserData user = GlobalManager.getUserData();
        if (user != null)
        {
            // The check and the recorded amount use the same cost of 500 per batch, and the amount
            // is passed as a negative number.
            if (user.PlayerDiamonds >= 500 * purchaseQuantity)
            {
                GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.消耗_购买卷轴, -500 * purchaseQuantity, true);
                TipsUtils.DisplayTips("卷轴购买成功！",1f);
                homePageUIController.PlayerInformationDisplay();
                // The scrolls are added, saved and the panel closed only when an entry with ID
                // exists; 2 batches add 10 scrolls.
                foreach (var item in user.scrollDatas)
                {
                    if (item.ScrollID == ID)
                    {
                        item.ScrollNumber += purchaseQuantity * 5;
                        user.SynchronizeScrollData();
                        GlobalManager.saveUserData(user);
                        gameObject.SetActive(false);
                        // Refreshes the scroll list so that the new count and the owned look
                        // appear.
                        homePageUIController.scrollPanel.RefreshStatus();
                        return;
                    }
                }

            }
            else
            {
                TipsUtils.DisplayTips("钻石不足！", 1f);
            }
        }
    }
}
