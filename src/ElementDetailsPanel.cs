/*
 * Fills a detail panel for one spirit from game tables and the player's bonus data, and handles
 * upgrading it, previewing the next level and assigning it to a tower seat. OpenPanel must run
 * first. It stores the ID, seat and formula, reads level progress from the sprite panel and fills
 * the icons and labels. It then calls StarDisplay(0), which picks an element row and passes it to
 * StarEffectDisplay. StarEffectDisplay caches that row in elementData, which RefreshStatus,
 * NoUpgradePreview and AdditionEffectDisplay reuse later. Upgrade changes the saved bonus, saves
 * it, and refreshes both this panel and the sprite panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using RangerNet;

public class ElementDetailsPanel : MonoBehaviour
{
    /// <summary>
    /// Spirit ID given to OpenPanel; RefreshStatus and Upgrade both use it to find the bonus
    /// record.
    /// </summary>
    public int ID;
    /// <summary>
    /// Level copied from the bonus record; StarEffectDisplay reads the upgrade row for this value
    /// and UpgradePreview reads the row for Level + 1.
    /// </summary>
    public int Level;
    /// <summary>
    /// Index into elvesData.ElementIDs, set by StarDisplay.
    /// </summary>
    public int Star;

    /// <summary>
    /// Seat value that GoToWar writes into the user's tower choice list.
    /// </summary>
    public int formulaSeatsID;
    /// <summary>
    /// Feature label set in OpenPanel and shown by ElvesTypeTips; it keeps its previous value when
    /// the feature matches none of the three handled cases.
    /// </summary>
    public string featureType;

    public ElvesData elvesData;
    /// <summary>
    /// Element row last passed to StarEffectDisplay; AdditionEffectDisplay reads this field, so it
    /// must be set before that method is called on its own.
    /// </summary>
    public ElementData elementData;
    public FormulaData formulaData;
    public HomePageUIController homePageUIController;

    public Sprite recrA;
    public Sprite recrB;
    public Sprite recrC;

    public Sprite qualityA;
    public Sprite qualityB;

    public Sprite rankN;
    public Sprite rankY;
    public Sprite maxN;
    public Sprite maxY;

    public Sprite auxiliary;
    public Sprite control;
    public Sprite output;

    public Text title;
    public Text level;
    public Image smallIcons;
    public Image bigIcon;
    public Image location;
    public Image elementA;
    public Image elementLevelA;
    public Image elementB;
    public Image elementLevelB;
    public Image elementC;
    public Image elementLevelC;
    /// <summary>
    /// Slot images for linked spirits, indexed in step with elvesData.CollocationIDs, so this list
    /// needs at least as many entries as that array.
    /// </summary>
    public List<Image> collocationIDs = new List<Image>();

    public Image raceIcon;
    public Text raceText;
    public Image qualityIcon;
    public Text qualityText;

    public Image rankA;
    public Image rankB;
    public Image rankBB;
    public Image rankC;

    public Text attackPower;
    public Text attackInterval;
    public Text attackTarget;
    public Text criticalHitProbability;
    public Text criticalDamage;

    public Image lockImage;
    public Text goldCount;
    /// <summary>
    /// Action buttons that are hidden while the spirit is locked.
    /// </summary>
    public List<Button> buttons = new List<Button>();

    public Text skillTitleA;
    public Text skillTitleB;
    public Text skillA;
    public Text skillB;
    public Text tips;
    public Text slogan;

    public Text speedProgressText;
    public Image speedProgressImage;

    /// <summary>
    /// Precondition: formulaData.CompositionFormulaID must hold at least three IDs. If the bonus
    /// record or its upgrade row is missing, the method returns early and earlier contents stay on
    /// screen.
    /// </summary>
    public void OpenPanel(int id, int formulaSeatsID, FormulaData formulaData)
    {
        this.ID = id;
        this.formulaSeatsID = formulaSeatsID;
        this.formulaData = formulaData;
        gameObject.SetActive(true);

        // The bonus record holds the spirit's Level and the count of cards collected so far
        // (Value).
        var spiritBonus = homePageUIController.spritePanel.LookupData(ID);
        if (spiritBonus == null)
        {
            return;
        }
        Level = spiritBonus.Level;
        level.text = String.Format("等级{0}", spiritBonus.Level);
        DisplayGold(spiritBonus.Level);
        SpriteUpgradeData spriteUpgradeData = GameData.getSingleData<SpriteUpgradeData>(spiritBonus.Level);
        if (spriteUpgradeData == null)
        {
            return;
        }
        speedProgressText.text = spiritBonus.Value + "/" + spriteUpgradeData.Card;
        // The cast comes before the division so the ratio is not truncated: Value 6 with Card 10
        // gives 0.6 and the text "6/10". Unity clamps fillAmount to 0..1, so surplus cards still
        // show as a full bar.
        speedProgressImage.fillAmount = (float)spiritBonus.Value / spriteUpgradeData.Card;
        // A level-1 spirit with no cards counts as not owned: the lock shows and every action
        // button is hidden.
        if (spiritBonus.Value == 0 && spiritBonus.Level == 1)
        {
            lockImage.gameObject.SetActive(true);
            foreach (Button button in buttons)
            {
                button.gameObject.SetActive(false);
            }
        }
        else
        {
            lockImage.gameObject.SetActive(false);
            foreach (Button button in buttons)
            {
                button.gameObject.SetActive(true);
            }
        }
        //加载数据
        ElvesData elvesData = GameData.getSingleData<ElvesData>(id);
        this.elvesData = elvesData;
        if (elvesData != null)
        {
            title.text = elvesData.Title;

            // First throws if no sprite in the array has the icon's name, so icon names in the
            // table must match sprite asset names.
            if (!string.IsNullOrEmpty(elvesData.Icon) && homePageUIController.spriteElement.Length > 0)
            {
                smallIcons.sprite = homePageUIController.spriteElement.First(a => a.name == elvesData.Icon);
            }
            if (!string.IsNullOrEmpty(elvesData.Icon) && homePageUIController.elementWholeBody.Length > 0)
            {
                bigIcon.sprite = homePageUIController.elementWholeBody.First(a => a.name == elvesData.Icon);
            }

            // Composition slots A, B and C map to formula entries 0, 1 and 2. The level badge is
            // the sprite whose name equals the element's Level.
            ElementData elementA = GameData.getSingleData<ElementData>(formulaData.CompositionFormulaID[0]);
            if (elementA != null && !string.IsNullOrEmpty(elementA.Icon) && homePageUIController.spriteElement.Length > 0 && homePageUIController.levelElement.Length > 0)
            {
                this.elementA.sprite = homePageUIController.spriteElement.First(a => a.name == elementA.Icon);
                this.elementLevelA.sprite = homePageUIController.levelElement.First(a => a.name == elementA.Level.ToString());
            }

            ElementData elementB = GameData.getSingleData<ElementData>(formulaData.CompositionFormulaID[1]);
            if (elementB != null && !string.IsNullOrEmpty(elementB.Icon) && homePageUIController.spriteElement.Length > 0 && homePageUIController.levelElement.Length > 0)
            {
                this.elementB.sprite = homePageUIController.spriteElement.First(a => a.name == elementB.Icon);
                this.elementLevelB.sprite = homePageUIController.levelElement.First(a => a.name == elementB.Level.ToString());
            }

            ElementData elementC = GameData.getSingleData<ElementData>(formulaData.CompositionFormulaID[2]);
            if (elementC != null && !string.IsNullOrEmpty(elementC.Icon) && homePageUIController.spriteElement.Length > 0 && homePageUIController.levelElement.Length > 0)
            {
                this.elementC.sprite = homePageUIController.spriteElement.First(a => a.name == elementC.Icon);
                this.elementLevelC.sprite = homePageUIController.levelElement.First(a => a.name == elementC.Level.ToString());
            }

            //种族
            switch ((ReceCategory)elvesData.Race)
            {
                // A race value outside the three handled cases leaves the previous sprite and text
                // in place.
                case ReceCategory.小妖精: raceIcon.sprite = recrA; raceText.text = "小妖精"; break;
                case ReceCategory.魔灵: raceIcon.sprite = recrB; raceText.text = "魔灵"; break;
                case ReceCategory.宇宙精魄: raceIcon.sprite = recrC; raceText.text = "宇宙精魄"; break;
            }

            //位置
            switch ((FeaturesCategory)elvesData.Features)
            {
                case FeaturesCategory.伤害输出: location.sprite = output; featureType = "伤害输出"; break;
                case FeaturesCategory.控制: location.sprite = control; featureType = "控制"; break;
                case FeaturesCategory.辅助: location.sprite = auxiliary; featureType = "辅助"; break;
            }

            //品质
            switch ((QualityCategory)elvesData.Quality)
            {
                case QualityCategory.稀有: qualityIcon.sprite = qualityA; qualityText.text = "稀有"; break;
                case QualityCategory.传说: qualityIcon.sprite = qualityB; qualityText.text = "传说"; break;
            }

            //技能列表
            tips.text = "";
            // Each skill becomes one line with a bullet prefix and a newline, appended to the text
            // cleared just above.
            foreach (string s in elvesData.UsingSkill)
            {
                tips.text += "<color=#FFFFFFCC>● </color>" + s + "\n";
            }
            slogan.text = elvesData.Slogan;

            //最高羁绊
            for (int i = 0; i < elvesData.CollocationIDs.Length; i++)
            {
                // The slot is activated even for a zero ID; a zero disables only the Image, so the
                // slot keeps its place but draws nothing.
                collocationIDs[i].gameObject.SetActive(true);
                if (elvesData.CollocationIDs[i] == 0)
                {
                    collocationIDs[i].enabled = false;
                }
                else
                {
                    collocationIDs[i].enabled = true;
                    // Every nonzero collocation ID needs an ElvesData row, because its Icon is
                    // read without a check.
                    ElvesData edd = GameData.getSingleData<ElvesData>(elvesData.CollocationIDs[i]);
                    if (!string.IsNullOrEmpty(edd.Icon) && homePageUIController.spriteElement.Length > 0)
                    {
                        collocationIDs[i].sprite = homePageUIController.spriteElement.First(a => a.name == edd.Icon);
                    }
                }
            }
            // The panel starts on star 0, which also selects the first element and fills the stats
            // and skills.
            StarDisplay(0);//暂时按star显示技能

        }
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// Resets all four rank images to their unselected sprites, then highlights by id: 0 lights
    /// rankA, 1 lights both rankB and rankBB, and 2 lights rankC with the max sprite. Any other id
    /// leaves all four unselected but is still used as the ElementIDs index.
    /// </summary>
    public void StarDisplay(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        rankA.sprite = rankN;
        rankB.sprite = rankN;
        rankBB.sprite = rankN;
        rankC.sprite = maxN;
        switch (id)
        {
            case 0:
                rankA.sprite = rankY;
                break;
            case 1:
                rankB.sprite = rankY;
                rankBB.sprite = rankY;
                break;
            case 2:
                rankC.sprite = maxY;
                break;
        }
        Star = id;
        // elvesData must already be set by OpenPanel, and ElementIDs needs an entry at index Star.
        ElementData elementData = GameData.getSingleData<ElementData>(elvesData.ElementIDs[Star]);
        StarEffectDisplay(elementData);
    }
    
    public void GoToWar()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        var userData = GlobalManager.getUserData();
        if (userData == null)
        {
            return;
        }
        // Formula IDs start at 1 and the list is zero-based, so formula 3 writes index 2.
        userData.MagicTowerChoiceIds[formulaData.ID - 1] = formulaSeatsID;
        GlobalManager.saveUserData(userData);
        //刷新psp方案中的出战状态
        var pspList = homePageUIController.spritePanel.wizardSelectionPresets;
        if (pspList != null && pspList.Count > 0)
        {
            foreach (WizardSelectionPreset psp in pspList)
            {
                psp.StatusRefresh();
            }
        }
        TipsUtils.DisplayTips("出战成功！", 1);
    }

    /// <summary>
    /// Gate: fillAmount is exactly 1 only when the last refresh found Value at or above Card. The
    /// method then re-checks the saved record against the level cap, the card count and the
    /// player's gold before spending anything.
    /// </summary>
    public void Upgrade()
    {
        if (speedProgressImage.fillAmount == 1)
        {
            UserData userData = GlobalManager.getUserData();
            if (userData == null)
            {
                return;
            }
            foreach (SpiritBonus spiritBonus in userData.SpiritBonusSet)
            {
                if (spiritBonus.ID == ID)
                {
                    if (spiritBonus.Level < Consts.SPRITE_UPPER_LEVEL_LIMIT)
                    {
                        SpriteUpgradeData spriteUpgradeData = GameData.getSingleData<SpriteUpgradeData>(spiritBonus.Level);
                        if (spriteUpgradeData != null)
                        {
                            if (spiritBonus.Value >= spriteUpgradeData.Card)
                            {
                                if (userData.PlayerGold >= spriteUpgradeData.Gold)
                                {
                                    // Example: at level 2 with Value 13 and Card 10, Value becomes
                                    // 3 and the level becomes 3; surplus cards carry over.
                                    spiritBonus.Value -= spriteUpgradeData.Card;
                                    GlobalManager.ConsumeGoldCoinDisPlay(spriteUpgradeData.Gold, false);
                                    spiritBonus.Level += 1;
                                    // Refresh order is this panel, then the sprite list, then the
                                    // gold cost for the new level, before saving and updating
                                    // player info.
                                    RefreshStatus();
                                    homePageUIController.spritePanel.RefreshStatus();
                                    DisplayGold(spiritBonus.Level);
                                    AudioUIController.Instance.PlaySoundEffect(SoundEffectType.元素升级);
                                    GlobalManager.saveUserData(userData);
                                    homePageUIController.PlayerInformationDisplay();
                                    // Returning here skips the plain button sound at the end; the
                                    // failure paths show their tip and then fall through to that
                                    // sound.
                                    return;
                                }
                                else
                                {
                                    TipsUtils.DisplayTips("金币不足！", 1);
                                }
                            }
                            else
                            {
                                TipsUtils.DisplayTips("卡片不足！", 1);
                            }
                        }
                    }
                    else
                    {
                        TipsUtils.DisplayTips("已经是最高等级！", 1);
                    }
                }
            }
        }
        else
        {
            TipsUtils.DisplayTips("卡片不足！", 1);
        }
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// Shows the gold cost of upgrading from the given level; the old text stays if that level has
    /// no row.
    /// </summary>
    void DisplayGold(int level)
    {
        SpriteUpgradeData sud = GameData.getSingleData<SpriteUpgradeData>(level);
        if (sud != null)
        {
            goldCount.text = String.Format("消耗{0}金币", sud.Gold);
        }
    }
    /// <summary>
    /// Repeats OpenPanel's progress update without touching icons or lock state, then redraws the
    /// stats for the cached elementData.
    /// </summary>
    public void RefreshStatus()
    {
        var spiritBonus = homePageUIController.spritePanel.LookupData(ID);
        if (spiritBonus == null)
        {
            return;
        }
        Level = spiritBonus.Level;
        level.text = String.Format("等级{0}", spiritBonus.Level);
        var spriteUpgradeData = GameData.getSingleData<SpriteUpgradeData>(spiritBonus.Level);
        if (spriteUpgradeData == null)
        {
            return;
        }
        speedProgressText.text = spiritBonus.Value + "/" + spriteUpgradeData.Card;
        speedProgressImage.fillAmount = (float)spiritBonus.Value / spriteUpgradeData.Card;
        StarEffectDisplay(elementData);
    }
    /// <summary>
    /// Shows the next level's bonuses against the current element stats; NoUpgradePreview restores
    /// the current-level view.
    /// </summary>
    public void UpgradePreview()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        if (Level < Consts.SPRITE_UPPER_LEVEL_LIMIT)
        {
            SpriteUpgradeData sud = GameData.getSingleData<SpriteUpgradeData>(Level + 1);
            AdditionEffectDisplay(sud);
        }
        else
        {
            TipsUtils.DisplayTips("已经是最高等级！", 1);
        }
    }
    public void NoUpgradePreview()
    {
        StarEffectDisplay(elementData);
    }
    /// <summary>
    /// Returns before caching ed if Level has no upgrade row.
    /// </summary>
    public void StarEffectDisplay(ElementData ed)
    {
        SpriteUpgradeData sud = GameData.getSingleData<SpriteUpgradeData>(Level);
        if (sud == null)
        {
            return;
        }
        // Cached before AdditionEffectDisplay runs, because that method reads the field rather
        // than a parameter.
        elementData = ed;
        //加减成法量差异
        AdditionEffectDisplay(sud);
        //技能1文字，描述绘制
        AbilityData abilityDataA = GameData.getSingleData<AbilityData>(ed.AbilityIds[0]);
        AbilityCategoryData acdA = GameData.getSingleData<AbilityCategoryData>(abilityDataA.AbilityCategoryID);
        skillTitleA.text = "技能一：" + acdA.Title;
        skillA.text = AbilityDescription(acdA, abilityDataA);
        //技能2文字，描述绘制
        AbilityData abilityDataB = GameData.getSingleData<AbilityData>(ed.AbilityIds[1]);
        AbilityCategoryData acdB = GameData.getSingleData<AbilityCategoryData>(abilityDataB.AbilityCategoryID);
        skillTitleB.text = "技能二：" + acdB.Title;
        skillB.text = AbilityDescription(acdB, abilityDataB);
        //技能5级解锁描述
        var userData = GlobalManager.getUserData();
        if (userData != null)
        {
            var sBonus = userData.GetSpiritBonusSetData(ed.ElfID);
            // Until the saved level reaches 5, the second skill is greyed out with an unlock note
            // by wrapping the text already built in colour tags.
            if (sBonus != null && sBonus.Level < 5)
            {
                var titleText = skillTitleB.text;
                var skillText = skillB.text;
                skillTitleB.text = "<color=#97A5BD>" + titleText + "</color>" + "<color=#FB2711>(5级后解锁)</color>";
                skillB.text = "<color=#97A5BD>" + skillText + "</color>";
            }
        }

    }
    /// <summary>
    /// Base values come from elementData and bonuses come from sud.
    /// </summary>
    public void AdditionEffectDisplay(SpriteUpgradeData sud)
    {
        // The bonus is base attack times the multiplier, truncated: Attack 100 with AttackPower
        // 0.155 shows "100 + 15".
        attackPower.text = elementData.Attack.ToString("f0") + " <color=#00FF00>+ " + ((int)(elementData.Attack * sud.AttackPower)).ToString("f0") + "</color>";
        // The interval bonus is shown as a reduction with two decimals.
        attackInterval.text = elementData.AttackSpeed.ToString("f2") + " <color=#00FF00>- " + sud.AttackSpeed.ToString("f2") + "</color>";
        attackTarget.text = elementData.AttackStrategy.ToString();
        //暴击几率 暂无
        criticalHitProbability.text = "0" + " <color=#00FF00>+ " + (sud.CriticalHitRate * 100f).ToString("f2") + "%</color>";
        //暴击伤害 暂无
        criticalDamage.text = 100 * Consts.BASIC_CRITICAL_HIT + "% <color=#00FF00>+ " + (sud.CriticalHitDamage * 100f).ToString("f2") + "%</color>";
    }
    /// <summary>
    /// Fills the category's format string with the ability's parameters. Type 1 turns a fraction
    /// into a whole percent (0.25 becomes "25%"); other types pass the number as a float. args is
    /// sized by ParameterType, so ParameterType must be at least as long as Params, and any extra
    /// slots stay null.
    /// </summary>
    private string AbilityDescription(AbilityCategoryData acd, AbilityData ad)
    {
        if (ad.Params.Length > 0)
        {
            object[] args = new object[acd.ParameterType.Length];
            for (int i = 0; i < ad.Params.Length; i++)
            {
                //数值类型
                if (acd.ParameterType[i] == 1)
                {
                    //百分化
                    args[i] = (Convert.ToSingle(ad.Params[i]) * 100).ToString("f0") + "%";
                }
                else
                {
                    args[i] = Convert.ToSingle(ad.Params[i]);
                }
            }
            // Placeholders {0}, {1} and so on in Description pick args by position.
            return String.Format(acd.Description, args);
        }
        else
        {
            return acd.Description;
        }
    }
    /// <summary>
    /// Shows the feature label saved by OpenPanel as a tip.
    /// </summary>
    public void ElvesTypeTips()
    {
        TipsUtils.DisplayTips(featureType, 1);
    }

}
