/*
 * Drives one player's battle HUD: a summon meter that refills over time, a summon picker, the
 * recipe list, per-element action buttons, and downgrade and skill cooldown bars. Update advances
 * the timers only while gameControl.cms is nonzero, and it also hides the emote after two seconds.
 * Summoning needs collingTime above Consts.SUMMON_Time. SummonElemental fills the picker,
 * RandomElementPosition places the chosen element, and RefreshStatus spends the charge and may
 * raise the shared GameControl.callLevel. Selecting a grid shows buttons by index; each action
 * works on currentBattleGridPreset and then calls ElementButtonHide.
 */
using System.Collections.Generic;
using System.Linq;
using Communication;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPanel :MonoBehaviour
{
    /// <summary>
    /// Static refill multiplier on the summon meter, shared by every PlayerPanel. InitData sets it
    /// to 1, so an empty meter refills its 15 seconds of capacity in 15 seconds.
    /// </summary>
    public static float ChargingSpeed;
    //收集品的总冷却时间
    public float totalCoolingTime;
    //收集品的冷却时间
    public float collingTime;
    //牌堆打乱CD
    public float degradeCD;
    //召唤次数

    public int CallTimes;


    //是否允许进阶
    public bool callForAscension=true;
    /// <summary>
    /// Addressed by index in ElementButtonDisplay: 0 is skill release, 1 synthesis and 2 downgrade.
    /// 3 and 4 are always shown, 5 appears when the element casts by hand and 6 when it casts
    /// automatically, so the list needs at least seven buttons.
    /// </summary>
    public List<Button> buttons=new List<Button>();
    public List<ScrollPreset> playerScrollPresets=new List<ScrollPreset>();

    //选择后的栏位
    public List<ElectedPreset> electedPresets=new List<ElectedPreset>();

    //收集品列表  
    public List<ElementPreset> elementPresets=new List<ElementPreset>();


    //危险值的血量
    public List<Image> PlayerHps=new List<Image>();

    //合成公式栏位本体
    public List<FormulaPrest> formulaPrests=new List<FormulaPrest>();
    /// <summary>
    /// True while the recipe list is open; RefreshRecipeData does nothing while it is false.
    /// </summary>
    bool isFormula=false;
    /// <summary>
    /// Set when the meter crosses the summon threshold, so SummonIncrease refreshes the button once
    /// per crossing; CallableType clears it whenever summoning is not possible.
    /// </summary>
    bool isCall=false;

    //技能冷却时间
    private float abilityCollingTime;
    //技能冷却时间最大值
    private float abilityCollingTimeMax;

    public BattleGridPreset currentBattleGridPreset;
    public DragGridHelper dragGridHelper;
    public GameControl gameControl;
    public GameUIController gameUIController;
    public PlayerController playerController;
    //共同记录点
    public Image playerIcon;
    public Text playerLevel;
    public Text PlayerName;

    public GameObject skill;
    public GameObject content;
    public ElectedPreset electedPreset;


    
    public FormulaPrest formulaPrest;
    public GameObject formulaContent;
    public GameObject formulaContentCollaboration;

    public Image summonCountImage;

    public Image skillIcon;
    public Text skillText;
    public Image skillColling;
    
    public Sprite Callable;
    public Sprite NoCallable;
    public Image callableBtn;
    
    public GameObject userImage;
    public GameObject emogi;
    
    public Image formulaButtonRotate;
    public Image formulaButtonRotateCollaboration;

    public Sprite openFormula;
    public Sprite closFormula;

    public Image degradeCDIcon;
    public Image chat;
    public Animator expression;
    public Image collaborativeFormula;
    public AudioSource audioSourceScroll;
    /// <summary>
    /// ClickButton starts this timer pair; Update hides the emote and shows the chat icon again
    /// once two seconds have passed.
    /// </summary>
    private bool disapper;
    private float disappearanceTime;
    public Image imageTouXiang;
    /// <summary>
    /// Adds charge, clamped to totalCoolingTime. For example, 13 + 5 with a total of 15 stores 15
    /// and fills the meter image completely.
    /// </summary>
    public void IncreaseCallTime(float time)
    {
        collingTime += time;
        if (collingTime > totalCoolingTime)
        {
            collingTime = totalCoolingTime;
        }
        summonCountImage.fillAmount = (collingTime / totalCoolingTime);
    }
    /// <summary>
    /// Plays the effect on this panel's own audio source, replacing whatever clip it held, only
    /// when the user's sound setting equals 1. The enum value serves as the index into the
    /// controller's effect array.
    /// </summary>
    public void Assemble(SoundEffectType set)
    {
        if (GlobalManager.getUserData().IsSound == 1)
        {
            AudioClip clip = AudioUIController.Instance.soundEffects[(int)set];
            if (clip != null && audioSourceScroll != null)
            {
                audioSourceScroll.clip = clip;
                audioSourceScroll.Play();
            }
        }
    }
    /// <summary>
    /// Swaps the chat icon for the expression animator with the given Expression value, and
    /// restarts the two-second timer from zero.
    /// </summary>
    public void ClickButton(int id)
    {
        chat.gameObject.SetActive(false);
        expression.gameObject.SetActive(true);
        expression.SetInteger("Expression", id);
        disapper = true;
        disappearanceTime = 0;
    }
    public void ScrollStateDisplay(int [] state,int [] ids,int [] numbers)
    {
        playerController.scrollUnit.ScrollAbilitysSetData(ids);
        // state, ids and numbers are read in parallel up to state.Length, so the other two arrays
        // and playerScrollPresets need at least that many entries. The scroll unit gets all ids
        // before any preset initialises.
        for (int i = 0; i < state.Length; i++)
        {
            playerScrollPresets[i].scrollState = state[i];
            playerScrollPresets[i].scrollID = ids[i];
            playerScrollPresets[i].scrollNumber = numbers[i];
            playerScrollPresets[i].gameUIController = gameUIController;
            playerScrollPresets[i].unit = playerController.scrollUnit;
            playerScrollPresets[i].InitData();
        }
    }
    public void AddElement(ElementPreset element)
    {
        // Keeps elementPresets free of duplicates; RemElement does nothing for an element that is
        // not listed.
        if (!elementPresets.Contains(element))
        {
            elementPresets.Add(element);
        }
    }
    public void RemElement(ElementPreset element)
    {
        if (elementPresets.Contains(element))
        {
            elementPresets.Remove(element);
        }
    }


    /// <summary>
    /// The skill area, user image and emote panel are shown or hidden together, because the picker
    /// and the action buttons take their place on screen.
    /// </summary>
    private void SkillShow(bool isShow)
    {
        skill.SetActive(isShow);
        userImage.SetActive(isShow);
        emogi.SetActive(isShow);
    }

    /// <returns>√：召唤状态 ×：即将满能</returns>
    public bool CallableType()
    {
        // Needs both charge above Consts.SUMMON_Time and callForAscension. Every call also updates
        // the button sprite, so callers use it to refresh the display as well as to test.
        if (collingTime > Consts.SUMMON_Time&&callForAscension)
        {
            callableBtn.sprite = Callable;
            return true;
        }
        callableBtn.sprite = NoCallable;
        isCall = false;
        return false;
    }

    public void CallDisplayRefresh()
    {
        RefreshRecipeData();
        CallableType();
    }
    /// <summary>
    /// 公式合成
    /// </summary>
    public void DisplayFormula()
    {
        if (!isFormula)
        {
            isFormula = true;
            formulaButtonRotate.sprite = openFormula;
            // In collaboration mode the second recipe button mirrors the sprite of the first.
            if(GlobalManager.gameMode==GameMode.协作)
            {
                formulaButtonRotateCollaboration.sprite = openFormula;
            }
            RefreshRecipeData();
        }
        else
        {
            CloseFormla();
        }
        
    }
    public void CloseFormla()
    {
   
        
        // Destroys every listed recipe entry, then collapses the content height to 0 while keeping
        // the width of 340.
        foreach (var item in formulaPrests)
        {
            Destroy(item.gameObject);
        }
        formulaPrests.Clear();
        isFormula = false;
        formulaContent.GetComponent<RectTransform>().sizeDelta = new Vector2(340, 0);
        formulaButtonRotate.sprite = closFormula;
        if (GlobalManager.gameMode == GameMode.协作)
        {
            formulaButtonRotateCollaboration.sprite = closFormula;
            formulaContentCollaboration.GetComponent<RectTransform>().sizeDelta = new Vector2(340, 0);
        }
    }

    #region 公式加载
    //更改为加载已经拥有的公式
    public void RefreshRecipeData()
    {
        // Rebuilds the list from scratch on each call; nothing happens while the list is closed.
        if (isFormula)
        {
            foreach (var item in formulaPrests)
            {
                Destroy(item.gameObject);
            }
            formulaPrests.Clear();
            List<FormulaData> formulas = GameData.getAllData<FormulaData>();
            List<int> elementIDS = new List<int>();
            foreach (var item in playerController.elementPresets)
            {
                if(item!=null)
                {
                    elementIDS.Add(item.ID);
                }
                
            }
            
            foreach (var item in formulas)
            {
                bool isCreate = false;
                // A recipe is listed when at least one of its composition ids matches an element
                // the player controller holds. One match is enough, so a recipe needing three
                // elements shows as soon as one is owned.
                foreach (var rec in item.CompositionFormulaID)
                {
                    if (elementIDS.Contains(rec))
                    {
                        isCreate = true;
                        break;
                    }
                }
                if (isCreate)
                {
                    FormulaPrest f = Instantiate(formulaPrest);
                    if(GlobalManager.gameMode==GameMode.协作)
                    {
                        // In collaboration mode entries go into the second container and are
                        // turned 180 degrees.
                        f.transform.rotation=Quaternion.Euler(0, 0, 180);
                        f.transform.SetParent(formulaContentCollaboration.transform, false);
                    }
                    else
                    {
                        f.transform.SetParent(formulaContent.transform, false);
                    }
                        
                    f.gc = gameControl;
                    f.Display(item.ID, elementIDS);
                    formulaPrests.Add(f);
                }

            }
            if (GlobalManager.gameMode == GameMode.协作)
            {
                // Each entry takes 50 units of height, so three recipes make the content 150 high.
                formulaContentCollaboration.GetComponent<RectTransform>().sizeDelta = new Vector2(340, formulaPrests.Count * 50);
            }
            else
            {
                formulaContent.GetComponent<RectTransform>().sizeDelta = new Vector2(340, formulaPrests.Count * 50);
            }
        }
            }
    #endregion
    /// <summary>
    /// Resets for a new match: full meter of 15, call count 0, both cooldowns 0, picker emptied,
    /// recipe list reopened, and the collaboration recipe panel shown only in that mode.
    /// </summary>
    public void InitData()
    {
        UserData userData=GlobalManager.getUserData();
        playerLevel.text = string.Format(GameData.getText("01"),0)  ;
        PlayerName.text =GlobalManager.GetBriefUser().UserName;
       
        totalCoolingTime =15;
        CallTimes = 0;

        ChargingSpeed = 1;
        collingTime = totalCoolingTime;

        // CloseFormla runs first so old entries are destroyed and isFormula is false. isFormula is
        // then set true so RefreshRecipeData rebuilds the list in its open state.
        CloseFormla();
        CallableType();

        degradeCD = 0;

        abilityCollingTime = 0;
        abilityCollingTimeMax = 0;

        summonCountImage.fillAmount = collingTime / totalCoolingTime;
        ClearSelected();
        isFormula = true;
        formulaButtonRotate.sprite = openFormula;
        RefreshRecipeData();
        if(GlobalManager.gameMode ==GameMode.协作)
          {
          collaborativeFormula.gameObject.SetActive(true);
          }
          else
          {
          collaborativeFormula.gameObject.SetActive(false);
          }
    }
/// <summary>
/// Tints the avatar green while the network send connection reports connected, and red otherwise.
/// </summary>
private void ConnectionStateDisplay()
    {
        if (NetWorkSend.Instance.FanHuiFPB().Connected)
        {
            imageTouXiang.color = Color.green;
        }
        else
        {
            imageTouXiang.color = Color.red;
        }
    }

    private void Start()
    {
        InitData();
    }

    private void Update()
    {
        // All three timers freeze while gameControl.cms is 0.
        if (gameControl.cms != 0)
        {
            AbilityColling();
            SummonIncrease();
            DegradeCD();
        }
        if (disapper)
        {
            disappearanceTime += Time.deltaTime;
            if (disappearanceTime >= 2)
            {
                disappearanceTime = 0;
                disapper = false;
                expression.SetInteger("Expression", 0);
                chat.gameObject.SetActive(true);
                expression.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counts down to exactly 0 and clamps there, because ElementDowngrade only works when
    /// degradeCD equals 0. The icon fill falls from 1 to 0 over Consts.DEGRADE_CD seconds.
    /// </summary>
    private void DegradeCD()
    {
        if (degradeCD > 0)
        {
            degradeCD -= Time.deltaTime;
            if (degradeCD <= 0)
            {
                degradeCD = 0;
            }
            degradeCDIcon.fillAmount = degradeCD / Consts.DEGRADE_CD;
        }
    }

    public void SummonElemental()
    {
        if (callForAscension && collingTime > Consts.SUMMON_Time && CallableType())
        {
            SkillShow(false);
            content.gameObject.SetActive(true);
            // The picker is filled only when empty, so repeated presses show the same choices
            // until RefreshStatus clears them. It asks for 3 plus the controller's extra summons
            // at the current callLevel; one extra summon gives four candidates.
            if (elementPresets.Count == 0)
            {
                List<int> ids = gameControl.GetCreateCollectionIDS(GameControl.callLevel, 3 + playerController.GetExtraSummon());
                if (ids != null)
                {
                    foreach (var id in ids)
                    {
                        ElementPreset element = CreateElement(id);
                        if (element != null)
                        {
                            elementPresets.Add(element);
                            CreateElementSelected(element);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clones the game control's element template under the UI root at the local origin, marks it
    /// as the player's camp and wires its UI references before the first display. It returns null
    /// if the clone lacks the component.
    /// </summary>
    public ElementPreset CreateElement(int id)
    {
        ElementPreset instance = Instantiate(gameControl.elementPreset);
        instance.transform.SetParent(gameUIController.transform, false);
        ElementPreset element = instance.GetComponent<ElementPreset>();
        if (element != null)
        {
            element.transform.localPosition = Vector2.zero;
            element.ElemSetData(id, CampType.玩家);
            element.guic = gameUIController;
            element.gameControl = gameControl;
            element.gameUIController = gameUIController;
            element.InitialDisplay();
            return element;
        }
        return null;
    }

    private void SummonIncrease()
    {
        // The meter grows by deltaTime times ChargingSpeed only while it is below 15, and the fill
        // is measured against totalCoolingTime.
        if (callForAscension && collingTime < 15)
        {
            collingTime += Time.deltaTime * ChargingSpeed;
            summonCountImage.fillAmount = collingTime / totalCoolingTime;
            if (!isCall && collingTime > Consts.SUMMON_Time)
            {
                isCall = true;
                CallableType();
            }
        }
    }

    /// <summary>
    /// Wraps the element in a new picker slot and reparents the element under that slot, so the
    /// slot carries the element in the content layout.
    /// </summary>
    private void CreateElementSelected(ElementPreset elementPreset)
    {
        ElectedPreset elected = Instantiate(electedPreset).GetComponent<ElectedPreset>();
        if (elected != null)
        {
            elected.transform.SetParent(content.transform, false);
            elected.gameUIController = gameUIController;
            elected.AddElement(elementPreset);
            elementPreset.transform.SetParent(elected.transform, false);
            electedPresets.Add(elected);
        }
    }

    public void CloseElected()
    {
        SkillShow(true);
        CallableType();
    }

    /// <summary>
    /// Destroys every picker slot and every candidate element, then empties both lists.
    /// </summary>
    private void ClearSelected()
    {
        foreach (var item in electedPresets)
        {
            Destroy(item.gameObject);
        }
        electedPresets.Clear();
        foreach (var item in elementPresets)
        {
            Destroy(item.gameObject);
        }
        elementPresets.Clear();
    }

    public void RandomElementPosition(ElectedPreset electedPreset)
    {
        // Does nothing without a ready charge. With a ground id of 0 or no slot, no element is
        // created, but RefreshStatus still runs and spends the charge.
        if (!CallableType())
        {
            return;
        }
        int groundID = gameControl.RandomGroundID(CampType.玩家);
        if (groundID != 0 && electedPreset != null)
        {
            PresetControl.pc.gc.Create(groundID, electedPreset.elementPreset.ID, CampType.玩家);
        }
        RefreshStatus();
    }

    /// <summary>
    /// Spends one summon's worth of charge, empties the picker and restores the skill area. Every
    /// Consts.UPGRADE_BASE_QUANTITY summons raise the static GameControl.callLevel by one, up to
    /// Consts.CAL_LEVEL_MAX; with a base of 5, the 5th, 10th and 15th summons raise it.
    /// </summary>
    public void RefreshStatus()
    {
        collingTime -= Consts.SUMMON_Time;
        ClearSelected();
        playerController.JudgingElementState();
        CloseElected();
        CallTimes++;
        if (CallTimes % Consts.UPGRADE_BASE_QUANTITY == 0 && GameControl.callLevel < Consts.CAL_LEVEL_MAX)
        {
            GameControl.callLevel++;
        }
    }

    /// <summary>
    /// Returns the id of the next-level data entry, or 0 when none exists. Units of the element
    /// category go up to level 7 and match on Element 0 and the first ElementSystem entry; other
    /// categories go up to level 3 and match on ElfID.
    /// </summary>
    public int ElementUpgrade(ElementPreset e1, ElementPreset e2)
    {
        if (e1.UnitCategory == UnitCategory.元素)
        {
            if (e1.Level <= 6)
            {
                ElementData data = GameData.getAllData<ElementData>().FirstOrDefault(a => a.Level == e1.Level + 1 && a.Element == 0 && a.ElementSystem[0] == e1.ElementSystem[0]);
                if (data != null)
                {
                    return data.ID;
                }
            }
        }
        else if (e1.Level < 3)
        {
            ElementData data = GameData.getAllData<ElementData>().FirstOrDefault(a => a.Level == e1.Level + 1 && a.ElfID == e1.ElfID);
            if (data != null)
            {
                return data.ID;
            }
        }
        return 0;
    }

    public void ElementReleaseSkills()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        ElementPreset element = currentBattleGridPreset.elementPreset;
        if (element != null && element.Abilitys.Count > 0)
        {
            element.ReleaseInitiativeSkills();
        }
        ElementButtonHide();
    }

    /// <summary>
    /// Collects the selected grid and, for each other element id in the selected element's recipe,
    /// the first grid holding it. It destroys all of those elements and builds the tower on the
    /// selected grid.
    /// </summary>
    public void ElementSynthesis()
    {
        gameControl.playerController.Assemble();
        ElementPreset element = currentBattleGridPreset.elementPreset;
        if (element != null)
        {
            FormulaData formula = GameData.getSingleData<FormulaData>(element.synthesisID);
            List<int> ids = new List<int>();
            List<BattleGridPreset> grids = new List<BattleGridPreset>();
            ids.Add(element.ID);
            grids.Add(currentBattleGridPreset);
            foreach (var grid in playerController.battleGridPresets)
            {
                ElementPreset other = grid.elementPreset;
                // Checking ids means a second copy of an element already taken is not consumed.
                if (other != null && !ids.Contains(other.ID) && formula.CompositionFormulaID.Contains(other.ID))
                {
                    ids.Add(other.ID);
                    grids.Add(grid);
                }
            }
            // The player's stored tower choice for this recipe is read at index synthesisID - 1,
            // so recipe ids are treated as starting at 1.
            int towerID = formula.SyntheticMagicTowerID[GlobalManager.MagicTowerChoiceIds[element.synthesisID - 1]];
            foreach (var grid in grids)
            {
                grid.elementPreset.DestroyElement();
            }
            PresetControl.pc.gc.Create(currentBattleGridPreset.latticeID, towerID, CampType.玩家);
        }
        ElementButtonHide();
    }

    public void ElementDowngrade()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Replaces the element with the entry one level lower in the same element system, on the
        // same grid. The cooldown starts even when no lower level exists, unless freeDegrade keeps
        // it at 0.
        if (degradeCD == 0)
        {
            ElementPreset elm = currentBattleGridPreset.elementPreset;
            if (elm != null)
            {
                ElementData data = GameData.getAllData<ElementData>().FirstOrDefault(a => a.Level == elm.Level - 1 && a.Element == 0 && a.ElementSystem[0] == elm.ElementSystem[0]);
                if (data != null)
                {
                    elm.DestroyElement();
                    PresetControl.pc.gc.Create(currentBattleGridPreset.latticeID, data.ID, CampType.玩家);
                }
            }
            ElementButtonHide();
            degradeCD = Consts.DEGRADE_CD;
            degradeCDIcon.fillAmount = 1;
            if (playerController.freeDegrade)
            {
                degradeCD = 0;
                degradeCDIcon.fillAmount = 0;
            }
        }
    }

    public void ElementRemove()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        ElementPreset element = currentBattleGridPreset.elementPreset;
        if (element != null)
        {
            element.DestroyElement();
        }
        ElementButtonHide();
    }

    public void ElementInformation()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        ElementPreset element = currentBattleGridPreset.elementPreset;
        if (element != null)
        {
            // The info panel is moved to a fixed position before it opens for the element.
            gameUIController.elementInformationPanel.transform.localPosition = new Vector3(311, -237, 0);
            gameUIController.elementInformationPanel.OpenPanel(element);
        }
        ElementButtonHide();
    }

    public void ElementButtonDisplay(ElementPreset elementPreset)
    {
        SkillShow(false);
        content.SetActive(false);
        foreach (var btn in buttons)
        {
            btn.gameObject.SetActive(false);
        }
        buttons[3].gameObject.SetActive(true);
        buttons[4].gameObject.SetActive(true);
        if (elementPreset.isSynthesis)
        {
            buttons[1].gameObject.SetActive(true);
        }
        if (elementPreset.Level > 1 && elementPreset.UnitCategory == UnitCategory.元素)
        {
            buttons[2].gameObject.SetActive(true);
        }
        if (elementPreset.AutoDisplay())
        {
            if (elementPreset.isAutomaticCasting)
            {
                buttons[6].gameObject.SetActive(true);
            }
            else
            {
                buttons[5].gameObject.SetActive(true);
            }
        }
        // Only the first ability with an active-release trigger fills the skill button, title,
        // icon and cooldown; the method then returns.
        if (elementPreset.Abilitys.Count > 0)
        {
            foreach (var item in elementPreset.Abilitys)
            {
                foreach (var scene in item.AbilityCategory.TriggerScene)
                {
                    if (scene == TriggerScene.主动释放触发)
                    {
                        skillText.text = item.AbilityCategory.Title;
                        buttons[0].gameObject.SetActive(true);
                        // A nonzero shared cooldown in the controller's PublicCD slot takes
                        // precedence. Otherwise the remaining time is the cooldown minus the
                        // seconds since the last release, for example 10 - (25 - 20) = 5.
                        if (playerController.AbilityCoolingTimes[item.AbilityCategory.PublicCD] != 0)
                        {
                            abilityCollingTime = playerController.AbilityCoolingTimes[item.AbilityCategory.PublicCD];
                            abilityCollingTimeMax = playerController.AbilityCoolingTimeBases[item.AbilityCategory.PublicCD];
                        }
                        else
                        {
                            abilityCollingTime = item.CoolingTime - (Time.time - item.ReleaseTime);
                            abilityCollingTimeMax = item.CoolingTime;
                        }
                        if (!string.IsNullOrEmpty(item.AbilityCategory.Icon) && gameUIController.abilityIcon.Length != 0)
                        {
                            skillIcon.sprite = gameUIController.abilityIcon.First(a => a.name == item.AbilityCategory.Icon);
                        }
                        return;
                    }
                }
            }
        }
    }

    public void DoubleClickExecuteElement(ElementPreset elementPreset)
    {
        // Synthesis takes priority over skill release; an element with neither does nothing.
        if (elementPreset.isSynthesis)
        {
            ElementSynthesis();
            return;
        }
        if (elementPreset.Abilitys.Count > 0)
        {
            foreach (var item in elementPreset.Abilitys)
            {
                foreach (var scene in item.AbilityCategory.TriggerScene)
                {
                    if (scene == TriggerScene.主动释放触发)
                    {
                        ElementReleaseSkills();
                        return;
                    }
                }
            }
        }
    }

    public void ElementButtonHide()
    {
        // The skill area comes back only when the picker is not showing, so closing the buttons
        // does not cover an open summon choice.
        if (!content.activeInHierarchy)
        {
            SkillShow(true);
        }
        foreach (var btn in buttons)
        {
            btn.gameObject.SetActive(false);
        }
        playerController.JudgingElementState();
        CallableType();
    }

    public void Surrender()
    {
    }

    public void SelectCancel()
    {
        SkillShow(true);
        content.SetActive(false);
        foreach (var btn in buttons)
        {
            btn.gameObject.SetActive(false);
        }
        CallableType();
        playerController.ElementEraseStatus(1);
        // When executionDisplay is set, the info panels stay open and only the flag is cleared, so
        // the following cancel closes them.
        if (!dragGridHelper.executionDisplay)
        {
            gameUIController.elementInformationPanel.gameObject.SetActive(false);
            gameUIController.scrollInformationPanel.gameObject.SetActive(false);
        }
        else
        {
            dragGridHelper.executionDisplay = false;
        }
    }

    /// <summary>
    /// Counts the skill cooldown down and clamps it at 0. A negative start value, from a release
    /// long ago, is reset to 0 on the first frame.
    /// </summary>
    public void AbilityColling()
    {
        if (abilityCollingTime > 0)
        {
            abilityCollingTime -= Time.deltaTime;
            skillColling.fillAmount = abilityCollingTime / abilityCollingTimeMax;
        }
        if (abilityCollingTime < 0)
        {
            abilityCollingTime = 0;
            skillColling.fillAmount = 0;
        }
    }

    public void AutomaticCasting()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        ElementPreset element = currentBattleGridPreset.elementPreset;
        // Both casting toggles change the mode only for elements that have abilities; the buttons
        // are hidden either way.
        if (element != null && element.Abilitys.Count > 0)
        {
            element.isAutomaticCasting = true;
        }
        ElementButtonHide();
    }

    public void CastByHand()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        ElementPreset element = currentBattleGridPreset.elementPreset;
        if (element != null && element.Abilitys.Count > 0)
        {
            element.isAutomaticCasting = false;
        }
        ElementButtonHide();
    }
}
