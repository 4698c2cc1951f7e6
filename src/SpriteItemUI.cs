/*
 * Shows one sprite collection card and tracks its new badge. RefreshStatus reads the card's record
 * through spritePanel.LookupData(ID), then sets the level, icon and name. It also shows progress
 * toward the next level from SpriteUpgradeData and the upgrade, new and locked markers. CardStatus
 * moves from 0 to 1 once the card holds any Value, and from 1 to 2 when the card is clicked.
 * ClickButton opens the detail panel for ID and wspID, passing the preset's formulaData.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SpriteItemUI : MonoBehaviour
{
    /// <summary>
    ///元素ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 巫师图鉴ID
    /// </summary>
    public int wspID;

    /// <summary>
    /// 等级文本
    /// </summary>
    public Text Level;

    /// <summary>
    /// 图片
    /// </summary>
    public Image Icon;

    /// <summary>
    /// 精灵名字
    /// </summary>
    public Text Name;

    /// <summary>
    /// 条数
    /// </summary>
    public Image Progress;

    /// <summary>
    /// 进度文本
    /// </summary>
    public Text ProgressText;

    /// <summary>
    /// 遮罩
    /// </summary>
    public Image Mask;

    /// <summary>
    /// 未开启
    /// </summary>
    public Image NotUnlocked;

    public Image newImage;

    public Image upgrade;

    public SpritePanel spritePanel;

    /// <summary>
    /// 巫师选择预设
    /// </summary>
    public WizardSelectionPreset wizardSelectionPreset;

    /// <summary>
    /// 刷新状态
    /// </summary>
    public void RefreshStatus()
    {
        var sb = spritePanel.LookupData(ID);
        if (sb != null)
        {
            // Runs first so a card that just gained Value is marked 1 before newImage is set from
            // CardStatus below.
            CardStatusModification();
            Level.text = $"LV.{sb.Level}";
            if (!string.IsNullOrEmpty(sb.Icon) && spritePanel.homePageUIController.spriteElement.Length > 0)
            {
                Icon.sprite = spritePanel.homePageUIController.spriteElement.First(a => a.name == sb.Icon);
            }

            Name.text = sb.Name;

            // The upgrade row is looked up by the current level. With none found, the method
            // returns early and leaves the progress bar, markers and ProgressText as they were.
            var upgradeData = GameData.getSingleData<SpriteUpgradeData>(sb.Level);
            if (upgradeData == null)
            {
                return;
            }

            // Example: Value 6 with Card 10 gives 0.6.
            Progress.fillAmount = (float)sb.Value / upgradeData.Card;

            // Shows when the bar is full and Level is below 11. Because fillAmount clamps to 1, a
            // Value above Card also counts as full.
            if (Progress.fillAmount == 1 && sb.Level < Consts.SPRITE_UPPER_LEVEL_LIMIT)
            {
                upgrade.gameObject.SetActive(true);
            }
            else
            {
                upgrade.gameObject.SetActive(false);
            }

            if (sb.CardStatus == 1)
            {
                newImage.gameObject.SetActive(true);
            }
            else
            {
                newImage.gameObject.SetActive(false);
            }

            // Example text: "6/10".
            ProgressText.text = $"{sb.Value}/{(float)upgradeData.Card}";
            // The locked overlay shows only for a level 1 card with no Value.
            if (sb.Value == 0 && sb.Level == 1)
            {
                NotUnlocked.gameObject.SetActive(true);
            }
            else
            {
                NotUnlocked.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 点击按钮查看详情
    /// </summary>
    public void ClickButton()
    {
        spritePanel.homePageUIController.elementDetailsPanel.OpenPanel(ID, wspID, wizardSelectionPreset.formulaData);
        //音效
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.pop);
        CardStatusModification(true);
    }

    /// <summary>
    /// 卡片状态修改
    /// </summary>
    private void CardStatusModification(bool isClick = false)
    {
        var sb = spritePanel.LookupData(ID);
        if (sb != null)
        {
            // A Value of 0 leaves any status unchanged, so a card becomes new only once it holds
            // cards.
            if (sb.Value > 0 && sb.CardStatus == 0)
            {
                sb.CardStatus = 1;
                newImage.gameObject.SetActive(true);
            }

            // Runs after the block above in the same call, so clicking a status-0 card that has
            // Value moves it straight from 0 to 2.
            if (sb.Value > 0 && sb.CardStatus == 1 && isClick)
            {
                sb.CardStatus = 2;
                newImage.gameObject.SetActive(false);
                // Only the change to 2 triggers a save here; the change to 1 is left in memory.
                GlobalManager.saveUserData(GlobalManager.getUserData());
            }
        }
    }
}
