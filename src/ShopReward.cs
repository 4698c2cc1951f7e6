/*
 * Renders one shop reward from a ShopRewardData that must be assigned before InitData. It sets the
 * count text, the new or level-up badge, and the quality effects. It also picks a sprite by name
 * from one of two arrays on the home page controller, depending on RewardType.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店相关奖励
/// </summary>
public class ShopReward : MonoBehaviour
{
    public Image bg;

    /// <summary>
    /// 奖励图标
    /// </summary>
    public Image icon;

    /// <summary>
    /// 特效Up
    /// </summary>
    public Image effectUp;

    /// <summary>
    /// 特效Down
    /// </summary>
    public Image effectDown;

    /// <summary>
    /// UI 新
    /// </summary>
    public Image uiNew;

    /// <summary>
    /// 升级
    /// </summary>
    public Image uiLevelup;

    /// <summary>
    /// UI 等级
    /// </summary>
    public Image uiCount;

    /// <summary>
    /// 数量文本
    /// </summary>
    public Text txtCount;

    /// <summary>
    /// 数据
    /// </summary>
    public ShopRewardData data;

    /// <summary>
    /// 主界面
    /// </summary>
    public HomePageUIController homePageUIController;

    /// <summary>
    /// 数据初始化
    /// </summary>
    public void InitData()
    {
        txtCount.text = "X" + data.Count;

        effectUp.gameObject.SetActive(false);
        effectDown.gameObject.SetActive(false);
        uiLevelup.gameObject.SetActive(false);

        uiNew.gameObject.SetActive(data.IsNew);
        // The level-up badge shows only for an item that is not new, so the two badges never
        // appear together.
        uiLevelup.gameObject.SetActive(!data.IsNew && data.IsLevelUp);
        // Both effect layers show only for Quality 2.
        effectUp.gameObject.SetActive(data.Quality == 2);
        effectDown.gameObject.SetActive(data.Quality == 2);
        // RewardType 1 hides bg and searches spriteElement; every other type shows bg and searches
        // scrollAbilityIcons.
        if (data.RewardType == 1)
        {
            bg.gameObject.SetActive(false);
            // An empty Icon name or an empty array skips the lookup and keeps the current sprite.
            // A name missing from a non-empty array makes First throw.
            if (icon && !string.IsNullOrEmpty(data.Icon) && homePageUIController.spriteElement.Length > 0)
            {
                icon.sprite = homePageUIController.spriteElement.First(a => a.name == data.Icon);
            }
        }
        else
        {
            bg.gameObject.SetActive(true);
            if (icon && !string.IsNullOrEmpty(data.Icon) && homePageUIController.scrollAbilityIcons.Length > 0)
            {
                icon.sprite =
                    homePageUIController.scrollAbilityIcons.First(a => a.name == data.Icon);
            }
        }
    }
}
