/*
 * Handles one home-page scroll entry, either an equip slot or a scroll card. InitDisplay shows the
 * add or remove buttons for its status. OpenPanel opens the purchase panel, or for a locked slot a
 * prompt that leads to UnlockingReelSlot. RemoveScroll and AddScroll edit the user's EquiScrollID
 * array; then they sync, save the user data and refresh the scroll panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretScrollPreset : MonoBehaviour
{
    public int grooveID;
    //0代表空槽
    public int scrollID;
    //标记：是否为卷轴
    public bool isScrollSlot;

    public Image baseMask;
    public Image icon;
    public Image nameBask;
    public Text count;
    public Text nameText;
    public Image removeBtn;
    public Image addBtn;
    public Button button;

    public ScrollPanel scrollPanel;
    public HomePageUIController homePageUIController;
    public ScrollStatusUI scrollStatusUI;

    /// <summary>
    /// 未拥有 hides both buttons and the count, 拥有 shows only add, and 选择 shows only remove.
    /// </summary>
    public void InitDisplay()
    {
        switch (scrollStatusUI)
        {
            case ScrollStatusUI.未拥有:
                removeBtn.gameObject.SetActive(false);
                addBtn.gameObject.SetActive(false);
                count.gameObject.SetActive(false);
                break;
            case ScrollStatusUI.拥有:
                removeBtn.gameObject.SetActive(false);
                addBtn.gameObject.SetActive(true);
                break;
            case ScrollStatusUI.选择:
                removeBtn.gameObject.SetActive(true);
                addBtn.gameObject.SetActive(false);
                break;

        }
    }

    /// <summary>
    /// 按钮点击到卷轴
    /// </summary>
    public void OpenPanel()
    {
        // An unlocked slot opens the purchase panel only when a scroll is equipped (ID not 0). A
        // locked slot asks to unlock. A card always opens the purchase panel.
        if (isScrollSlot)
        {
            if (GlobalManager.getUserData().EquiScrollState[grooveID] == 1)
            {
                //解锁后，点击空白，无反应
                if (scrollID != 0)
                    homePageUIController.scrollPurchasePanel.OpenPanel(scrollID);
            }
            else
            {
                homePageUIController.promptPanel.OpenPanel("解锁", $"是否花费5000金币解锁卷轴", "确定", UnlockingReelSlot);
            }
        }
        else
            homePageUIController.scrollPurchasePanel.OpenPanel(scrollID);
    }

    /// <summary>
    /// 解锁卷轴槽
    /// </summary>
    public void UnlockingReelSlot()
    {
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            // The 5000-gold cost is checked against saved gold before spending. The slot state is
            // written and saved only on success.
            if (userData.PlayerGold >= 5000)
            {
                GlobalManager.ConsumeGoldCoinDisPlay(5000);
                userData.EquiScrollState[grooveID] = 1;
                GlobalManager.saveUserData(userData);
                homePageUIController.PlayerInformationDisplay();
                homePageUIController.scrollPanel.RefreshStatus();
            }
            else
                TipsUtils.DisplayTips("金币不足！", 1);
        }
    }

    /// <summary>
    /// 移出卷轴按钮
    /// </summary>
    public void RemoveScroll()
    {
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            // Only the first slot holding this scroll ID is cleared.
            for (int i = 0; i < userData.EquiScrollState.Length; i++)
            {
                if (userData.EquiScrollID[i] == scrollID)
                {
                    userData.EquiScrollID[i] = 0;
                    userData.SynchronizeScrollData();
                    GlobalManager.saveUserData(userData);
                    //移出卷轴 刷新相关界面
                    homePageUIController.scrollPanel.RefreshStatus();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 添加卷轴按钮
    /// </summary>
    public void AddScroll()
    {
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            // The scroll goes into the first unlocked empty slot.
            for (int i = 0; i < userData.EquiScrollState.Length; i++)
            {
                if (userData.EquiScrollState[i] == 1 && userData.EquiScrollID[i] == 0)
                {
                    userData.EquiScrollID[i] = scrollID;
                    userData.SynchronizeScrollData();
                    GlobalManager.saveUserData(userData);
                    //添加卷轴 刷新相关界面
                    homePageUIController.scrollPanel.RefreshStatus();
                    break;
                }
                //没有空槽 加到第一个槽 进行替换
                else if (i == userData.EquiScrollState.Length - 1)
                {
                    // This branch runs only when the last index is reached with no unlocked empty
                    // slot found. For example, with three full slots, slot 0 is overwritten
                    // without checking its state.
                    userData.EquiScrollID[0] = scrollID;
                    userData.SynchronizeScrollData();
                    GlobalManager.saveUserData(userData);
                    //添加卷轴 刷新相关界面
                    homePageUIController.scrollPanel.RefreshStatus();
                }
            }
        }
    }
}
