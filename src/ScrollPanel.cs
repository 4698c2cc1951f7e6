/*
 * Shows the player's scroll equipment slots and scroll inventory. Start first clears the equipped
 * IDs whose count is zero, then RefreshStatus rebuilds the view. The fixed presets in
 * secretScrollPresets show each equip slot as locked, empty or filled, and a fresh preset per
 * entry in user.scrollDatas fills the inventory, tracked in ssps. An inventory row's active add
 * button marks it as not yet equipped; AutoMatchScroll and FindScrolls use that to fill empty
 * unlocked slots, saving the user data after each assignment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScrollPanel : MonoBehaviour
{
    public HomePageUIController homePageUIController;
    public SecretScrollPreset secretScrollPreset;
    public ScrollPurchasePanel scrollPurchasePanel;
    public GameObject content;
    public Sprite lockScroll;
    public Sprite frameScroll;
    public Sprite frameScrollNot;
    public Sprite textBase;
    public Sprite textBaseNot;


    /// <summary>
    /// Inventory rows created by RefreshStatus, destroyed and rebuilt on each refresh.
    /// </summary>
    public List<SecretScrollPreset>ssps=new List<SecretScrollPreset>();

    /// <summary>
    /// Equip slot presets placed in the scene, one per EquiScrollState entry; they are reused and
    /// never destroyed here.
    /// </summary>
    public List<SecretScrollPreset> secretScrollPresets=new List<SecretScrollPreset>();

    private void Start()
    {
        InterfaceDisplay();
        RefreshStatus();
    }

    /// <summary>
    /// 刷新界面状态
    /// </summary>
    public void RefreshStatus()
    {
        // The old inventory rows go first, so repeated refreshes do not stack duplicates under
        // content.
        foreach (var item in ssps)
        {
            Destroy(item.gameObject);
        }
        ssps.Clear();
        UserData user = GlobalManager.getUserData();
        if (user != null)
        {
            // Each slot is first reset to the locked look with scrollID 0. It then gets a frame if
            // it is unlocked, and is filled if GetScrollData finds its scroll.
            for (int i = 0; i < user.EquiScrollState.Length; i++)
            {
                SecretScrollPreset ssp = secretScrollPresets[i];
                ssp.baseMask.sprite = lockScroll;
                ssp.icon.gameObject.SetActive(false);
                ssp.nameBask.gameObject.SetActive(false);
                ssp.count.gameObject.SetActive(false);
                ssp.nameText.gameObject.SetActive(false);
                ssp.removeBtn.gameObject.SetActive(false);
                ssp.addBtn.gameObject.SetActive(false);
                ssp.scrollID = 0;
                //user.EquiScrollState 0 未解锁 1 解锁
                if (user.EquiScrollState[i] == 1)
                {
                    ssp.baseMask.sprite = frameScroll;
                    if (user.EquiScrollID[i] != 0)
                    {
                        ScrollUIData sd = GetScrollData(i);
                        if (sd != null)
                        {
                            if (!string.IsNullOrEmpty(sd.ScrollIcon) && homePageUIController.scrollAbilityIcons.Length != 0)
                            {
                                // First needs a sprite whose name equals the icon string and
                                // throws InvalidOperationException when none matches.
                                ssp.icon.sprite = homePageUIController.scrollAbilityIcons.First(a => a.name == sd.ScrollIcon);
                            }
                            ssp.nameBask.sprite = textBase;
                            ssp.count.text = sd.ScrollNumber.ToString();
                            ssp.nameText.text = sd.ScrollName.ToString();
                            ssp.scrollPanel = this;
                            ssp.homePageUIController = homePageUIController;
                            ssp.scrollStatusUI = ScrollStatusUI.选择;
                            ssp.scrollID = sd.ScrollID;
                            ssp.InitDisplay();
                            ssp.icon.gameObject.SetActive(true);
                            ssp.nameBask.gameObject.SetActive(true);
                            ssp.count.gameObject.SetActive(true);
                            ssp.nameText.gameObject.SetActive(true);
                        }
                    }
                }
                

            }
            // A scroll with a nonzero count gets the owned look and its count. A zero count gets
            // the not-owned sprites, no count text and the 未拥有 status.
            foreach (var item in user.scrollDatas)
            {
                SecretScrollPreset ssp = Instantiate(secretScrollPreset);
                if (item.ScrollNumber != 0)
                {
                    ssp.baseMask.sprite = frameScroll;
                    if (!string.IsNullOrEmpty(item.ScrollIcon) && homePageUIController.scrollAbilityIcons.Length != 0)
                    {
                        ssp.icon.sprite = homePageUIController.scrollAbilityIcons.First(a => a.name == item.ScrollIcon);
                    }
                    
                    ssp.nameBask.sprite = textBase;
                    ssp.count.text = item.ScrollNumber.ToString();
                    ssp.nameText.text = item.ScrollName.ToString();
                    ssp.scrollPanel = this;
                    ssp.homePageUIController = homePageUIController;
                    ssp.scrollStatusUI = ScrollStatusUI.拥有;
                    ssp.scrollID = item.ScrollID;
                    ssp.InitDisplay();
                    ssp.transform.SetParent(content.transform, false);
                    ssps.Add(ssp);
                }
                else
                {
                    ssp.baseMask.sprite = frameScrollNot;
                    if (!string.IsNullOrEmpty(item.ScrollIcon) && homePageUIController.scrollNotIcons.Length != 0)
                    {
                        ssp.icon.sprite = homePageUIController.scrollNotIcons.First(a => a.name == item.ScrollIcon);
                    }
                    ssp.nameBask.sprite = textBaseNot;
                    ssp.nameText.text = item.ScrollName.ToString();
                    ssp.scrollPanel = this;
                    ssp.homePageUIController = homePageUIController;
                    ssp.scrollStatusUI = ScrollStatusUI.未拥有;
                    ssp.scrollID = item.ScrollID;
                    ssp.InitDisplay();
                    ssp.transform.SetParent(content.transform, false);
                    ssps.Add(ssp);
                }                
            }
            // Equipped scrolls lose their add button, which FindScrolls reads as already placed.
            foreach (var item in ssps)
            {
                if (user.EquiScrollID.Contains(item.scrollID))
                {
                    item.addBtn.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 获取到卷轴的数据
    /// 优先返回数量不为零的放在序位中的卷轴
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private ScrollUIData GetScrollData(int id)
    {
        UserData user = GlobalManager.getUserData();
        if (user != null)
        {
            if (user.EquiScrollState[id] != 0)//序位开启，寻找放在该序位的法旨
            {
                foreach (var item in user.scrollDatas)
                {
                    // id is a slot index, not a scroll ID. A slot whose scroll has count 0 or is
                    // absent from scrollDatas yields null and stays framed but empty.
                    if (item.ScrollID == user.EquiScrollID[id] && item.ScrollNumber!=0)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }


    /// <summary>
    /// 自动匹配卷轴
    /// 每次按一次 自动将游戏当前配置框中已开启的 未配置卷轴的空槽 匹配上卷轴
    /// </summary>
    public void AutoMatchScroll()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        UserData user = GlobalManager.getUserData();
        if (user != null)
        {
            for (int i = 0; i < user.EquiScrollState.Length; i++)
            {
                // Only unlocked slots (state 1) with no scroll (ID 0) are filled, in slot order.
                if (user.EquiScrollState[i] == 1 && user.EquiScrollID[i] == 0)
                {
                    int scrollID = FindScrolls();

                    // A result of 0 means no candidate is left, and the slot stays empty.
                    if (scrollID != 0)
                    {
                        user.EquiScrollID[i] = scrollID;
                        user.SynchronizeScrollData();
                        GlobalManager.saveUserData(user);
                        // Refreshing after each assignment hides the just-equipped scroll's add
                        // button, so FindScrolls gives the next empty slot a different scroll.
                        RefreshStatus();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 查找留有空缺的法旨ID
    /// </summary>
    /// <returns></returns>
    private int FindScrolls()
    {
        if (GlobalManager.getUserData() == null)
        {
            return 0;
        }
        foreach (var item in ssps)//判断出未开启3次的 未摆放的法旨
        {
            // The first such row in inventory order wins; activeInHierarchy is false whenever the
            // button or any of its parents is inactive.
            if (item.addBtn.gameObject.activeInHierarchy)
            {
                return item.scrollID;
            }
        }
        return 0;
    }

    /// <summary>
    /// 界面显示
    /// 降卷轴数量修改为零的卷轴移除配置
    /// </summary>
    private void InterfaceDisplay()
    {
        // user is used without a null check, so user data must exist before Start runs.
        // EquiScrollNumber is indexed over EquiScrollID's length, so it must be at least as long.
        UserData user = GlobalManager.getUserData();
        if (user.EquiScrollNumber != null && user.EquiScrollNumber.Length != 0)
        {
            for (int i = 0; i < user.EquiScrollID.Length; i++)
            {
                if (user.EquiScrollNumber[i]==0)
                {
                    // Only the in-memory data changes here, because this method does not call
                    // saveUserData.
                    user.EquiScrollID[i] = 0;
                }
            }
        }
    }
}
