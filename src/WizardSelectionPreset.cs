/*
 * Shows one magic circle's three formula elements, with their icons and level sprites, and links
 * each of the three sprite item UIs back to this panel. InitData looks up an ElementData record
 * for each of the first three formula ids, assigns the sprites found by name in the home page
 * controller's arrays, gives each item its index, the sprite panel and this preset, and refreshes
 * it. StatusRefresh then hides every sprite mask and shows only the one the player chose for this
 * circle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WizardSelectionPreset : MonoBehaviour
{
    //法阵ID
    public int ID;
    //法阵精灵图面板
    public SpritePanel spritePanel;
    //配方数据
    public FormulaData formulaData;
    //首页UI控制器
    public HomePageUIController homePageUIController;
    //操控UI
    public List<Image> elementIcons = new List<Image>();
    //特效图标
    public List<Image> elementLevels = new List<Image>();
    //精灵图片
    public List<Image> spiritIcons = new List<Image>();
    //精灵等级
    public List<Text> spiritLevels = new List<Text>();
    //精灵名
    public List<Text> spriteNames = new List<Text>();
    //精灵数量
    public List<Text> spriteProgress = new List<Text>();
    //量条
    public List<Image> sliderProgressDisplays = new List<Image>();
    //精灵遮罩
    public List<Image> spriteMasks = new List<Image>();
    public List<SpriteItemUI> spriteItemUIs = new List<SpriteItemUI>();
    //初始化
    public void InitData()
    {
        //循环3次
        for (int i = 0; i < 3; i++)
        {
            //如果不为空
            if (GameData.getSingleData<ElementData>(formulaData.CompositionFormulaID[i]) is ElementData elementData)
            {
                //元素图片
                if (!string.IsNullOrEmpty(elementData.Icon) && homePageUIController.spriteElement.Length != 0)
                {
                    elementIcons[i].sprite = homePageUIController.spriteElement.First(a => a.name == elementData.Icon);
                }
                //元素等级
                    elementLevels[i].sprite = homePageUIController.levelElement.First(a => a.name == elementData.Level.ToString());
            }
            //元素状态
            spriteItemUIs[i].wspID = i;
            //法阵图片精灵图面板
            spriteItemUIs[i].spritePanel = spritePanel;
            //法阵精灵选择预设
            spriteItemUIs[i].wizardSelectionPreset = this;
            //更新状态
            spriteItemUIs[i].RefreshStatus();
        }
        //总状态
        StatusRefresh();
    }
    //状态更新 精灵图片遮罩状态
    public void StatusRefresh()
    {
        foreach (var spriteMask in spriteMasks)
        {
            spriteMask.gameObject.SetActive(false);
        }
        var userData = GlobalManager.getUserData();
        if (userData == null)
        {
            return;
        }

        //遮罩显示
        spriteMasks[userData.MagicTowerChoiceIds[ID - 1]].gameObject.SetActive(true);
    }
}
