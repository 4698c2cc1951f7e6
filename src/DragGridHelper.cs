/*
 * Turns pointer events on the battle board and the pick bar into unit moves, merges, drag-released
 * skills, info panels and taps. OnBeginDrag dispatches on the pressed object's tag to a start
 * handler. That handler lifts the unit into a floating layer and records its origin in
 * currentParent, choiceElement and dragDropType. OnDrag makes the unit follow the pointer.
 * OnEndDrag dispatches on dragDropType to a drop handler that places, merges or fires skills, or
 * calls ReturnOrigin to restore the unit and clear the drag record. Presses drive a one-second
 * long-press timer in Update, and OnPointerUp undoes the press scaling.
 */
using System.Linq;
using RangerAssets;
using BelvoTix;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragGridHelper : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public PlayerPanel playerPanel;

    public GameControl gameControl;
    public GameUIController gameUIController;

    [System.NonSerialized]
    public ElectedPreset electedPreset;
    [System.NonSerialized]
    public ScrollPreset currentScrollPreset;
    [System.NonSerialized]
    public ElementPreset currentElementPreset;
    [System.NonSerialized]
    public GameObject currentSkillButton;

    [System.NonSerialized]
    public ElementPreset choiceElement;
    [System.NonSerialized]
    public Transform currentParent;
    /// <summary>
    /// Set true when a long press completes. Nothing in this class sets it back to false.
    /// </summary>
    public bool executionDisplay;                   //执行显示

    /*两个拖拽事件*/
    public DragDropType dragDropType = DragDropType.空地;

    #region  长按事件



    private bool longPress;//是否长按
    private float longPressTime;
    /// <summary>
    /// While true, the long-press timer is frozen and OnBeginDrag ignores new drags. Only OnEndDrag
    /// clears it.
    /// </summary>
    private bool isDrag=false;
    /// <summary>
    ///长按事件
    /// </summary>
    private void Update()
    {
        if (longPress && !isDrag)
        {
            // Time accumulates only while the press is held without dragging. After one second the
            // panel opens once, and longPress is cleared so it does not reopen.
            longPressTime += Time.deltaTime;

            if (longPressTime >= 1f)
            {
                longPressTime = 0;
                longPress = false;
                executionDisplay = true;
                // OnPointerUp nulls both presets, so a timer that completes after release opens no
                // panel.
                if (currentScrollPreset != null)
                {
                    gameUIController.scrollInformationPanel.OpenPanel(currentScrollPreset.scrollData.Title, currentScrollPreset.scrollData.Description);
                }

                // Only player-owned units get the info panel. The scroll panel has no ownership
                // check.
                if (currentElementPreset != null && currentElementPreset.CampType == CampType.玩家)
                {
                    gameUIController.elementInformationPanel.gameObject.SetActive(false);

                    gameUIController.elementInformationPanel.transform.position = GetCoordinates();

                    gameUIController.elementInformationPanel.OpenPanel(currentElementPreset);
                }
            }
        }
    }
    /// <summary>
    /// 获取坐标
    /// </summary>
    /// <returns></returns>
    private Vector3 GetCoordinates()
    {
        // Fallback position used when no unit is pressed.
        Vector3 coordinates = new Vector3(311f, -237f, 0f);

        if (currentElementPreset != null)
        {
            // Places the panel 314 units above the unit and clamps x into 199..881. A unit at
            // (100, 200) gives (199, 514, 0), and one at (500, 200) gives (500, 514, z). The z
            // value is replaced by 0 only when a clamp applies.
            coordinates = currentElementPreset.transform.position + new Vector3(0, 314f, 0);
            print("初始：" + coordinates);

            if (coordinates.x < 199f)
            {
                coordinates = new Vector3(199f, coordinates.y, 0);
            }

            if (coordinates.x > 881f)
            {
                coordinates = new Vector3(881f, coordinates.y, 0);
            }

        }

        return coordinates;
    }

    #endregion  长按事件

    /// <summary>
    /// 拖拽开始处理地面单位
    /// </summary>
    /// <param name="pointerEventData"></param>
    private void DragGroundStart(PointerEventData ped)
    {
        // Only an unsealed player unit on the pressed cell can be picked up. Anything else leaves
        // the drag in 空地, so the drag and drop handlers do nothing.
        BattleGridPreset battleGridPreset = ped.pointerEnter.GetComponent<BattleGridPreset>();
        if (battleGridPreset != null && battleGridPreset.elementPreset != null && !battleGridPreset.elementPreset.isSeal && battleGridPreset.elementPreset.CampType == CampType.玩家)
        {

            currentParent = battleGridPreset.transform;
            choiceElement = battleGridPreset.elementPreset;

            dragDropType = DragDropType.地面;

            // The unit is detached from its cell and moved under elememtPresetLayer, and the cell
            // stays in currentParent so ReturnOrigin can restore the unit. Setting isDrag also
            // freezes the long-press timer.
            battleGridPreset.RemElement();
            ped.selectedObject = choiceElement.gameObject;
            ped.selectedObject.transform.SetParent(gameUIController.elememtPresetLayer.transform, false);

            isDrag = true;
            InteractiveDisplay(choiceElement);

        }
        else
        {
            dragDropType = DragDropType.空地;
        }
    }
    /// <summary>
    /// 选中卡牌图标 拖拽开始
    /// </summary>
    /// <param name="pointerEventData"></param>
    private void DragSelectStart(PointerEventData ped)
    {
        // When CallableType returns false, no drag state is set, and dragDropType keeps the 空地
        // value that OnBeginDrag just assigned.
        if (!playerPanel.CallableType()) { return; }
        ElectedPreset electedPreset = ped.pointerEnter.GetComponent<ElectedPreset>();
        if (electedPreset != null && electedPreset.elementPreset != null)
        {
            currentParent = electedPreset.transform;
            choiceElement = electedPreset.elementPreset;

            dragDropType = DragDropType.待选;

            // Same lifting as a ground drag, but the origin kept in currentParent is the pick-bar
            // slot.
            electedPreset.RemElement();
            ped.selectedObject = choiceElement.gameObject;
            ped.selectedObject.transform.SetParent(gameUIController.elememtPresetLayer.transform, false);
            isDrag = true;
            InteractiveDisplay(choiceElement);
        }
        else
        {
            dragDropType = DragDropType.空地;
        }
    }

    /// <summary>
    /// 开始拖动
    /// </summary>
    /// <param name="eventData">指针事件数据.</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // A new drag is ignored until OnEndDrag clears isDrag. The state is reset before dispatch,
        // so a press on an object with another tag leaves the drag inactive.
        if (!isDrag)
        {
            if (eventData.pointerEnter != null)
            {
                dragDropType = DragDropType.空地;
                eventData.selectedObject = null;
                if (eventData.pointerEnter.tag == "grid")
                {
                    DragGroundStart(eventData);
                }
                if (eventData.pointerEnter.tag == "elected")
                {
                    DragSelectStart(eventData);
                }

            }
        }
    }
    /// <summary>
    /// 拖拽
    /// </summary>
    /// <param name="pointerEventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        // Only the unit this helper lifted follows the pointer, and it is placed at the raw screen
        // coordinates from Input.mousePosition.
        if (eventData.selectedObject != null && dragDropType != DragDropType.空地)
        {
            if (eventData.selectedObject == choiceElement.gameObject)
            {
                eventData.selectedObject.transform.position = Input.mousePosition;
            }
        }

    }
    /// <summary>
    /// 处理被拖拽地面的结束
    /// </summary>
    /// <param name="eventData"></param>
    private void DragGroundEnd(PointerEventData ped)
    {

        // Clearing selectedObject first matters because OnPointerDown and the click handlers act
        // only when it is null.
        ped.selectedObject = null;
        if (choiceElement == null) { return; }
        // Dropping off the board, onto a closed cell, or onto a cell of another camp sends the
        // unit back to the cell it started on.
        if (ped.pointerEnter == null || ped.pointerEnter.tag != "grid")
        {
            ReturnOrigin(choiceElement);
            return;
        }

        BattleGridPreset battleGridPreset = ped.pointerEnter.GetComponent<BattleGridPreset>();
        if (battleGridPreset == null || battleGridPreset.isOpen == false || battleGridPreset.campType != choiceElement.CampType)
        {
            ReturnOrigin(choiceElement);
            return;
        }

        // The rest of the method runs only when the drag began on a board cell.
        BattleGridPreset originBattleGridPreset = currentParent.GetComponent<BattleGridPreset>();

        if (originBattleGridPreset != null)
        {
            ElementPreset exactElement = battleGridPreset.elementPreset;
            ElementPreset gripElement = choiceElement;
            // With freeSettle on, any valid drop moves the unit. An empty cell just takes it. An
            // occupied cell swaps the two units locally, and the other peers are asked to swap the
            // same lattice IDs under the 电脑 camp.
            if (gameControl.GetUnitController(CampType.玩家).freeSettle)
            {
                if (exactElement == null)
                {
                    battleGridPreset.AddElement(choiceElement);
                    return;
                }
                PresetControl.pc.gc.ElementChangePosition(originBattleGridPreset.latticeID, battleGridPreset.latticeID, CampType.玩家, gripElement);
                RangerNet.RangerNetwork.SendGlobalRPC("ExchangeElement", RangerNet.CustomTarget.Othter, originBattleGridPreset.latticeID, battleGridPreset.latticeID, CampType.电脑);
                return;
            }
            // Without freeSettle, a drop on an empty cell goes to the else branch and the unit
            // goes back. Only an occupied cell leads to a merge or a skill.
            if (exactElement != null)
            {
                if (exactElement.isSeal)
                {
                    ReturnOrigin(choiceElement);
                    return;
                }

                // Two units with the same ID merge when ElementUpgrade returns a nonzero ID. Both
                // are destroyed, and the upgraded unit is instantiated over the network on the
                // target cell. A zero result sends the dragged unit back.
                if (exactElement.ID == gripElement.ID)
                {

                    int upgradeId = playerPanel.ElementUpgrade(exactElement, gripElement);
                    //element 拖到 currentBattleGridPreset
                    if (upgradeId != 0)
                    {
                        exactElement.DestroyElement();
                        gripElement.DestroyElement();
                        RangerNet.RangerNetwork.InstantiateElement(battleGridPreset.latticeID, upgradeId, CampType.玩家);
                        // InitialDrag is used instead of ReturnOrigin because the dragged unit has
                        // just been destroyed.
                        InitialDrag();
                        playerPanel.CallDisplayRefresh();
                        return;
                    }
                    ReturnOrigin(choiceElement);
                    return;
                }
                // Before each skill call, pc is set to the receiving unit and its cell. That is
                // the target cell and target unit when the dragged unit acts, and the origin cell
                // and dragged unit when the target acts.
                if (PresetControl.pc != null)
                {
                    //拖动的格子
                    PresetControl.pc.gridPreset = battleGridPreset;
                    //拖动的角色 看技能栏
                    PresetControl.pc.elementPreset = exactElement;
                    //看拖到格子技能
                    DragDropSkillData ddsd = DragSkillCount(gripElement, exactElement);
                    // A count of 2 means the pair holds two manual abilities between them, for
                    // example one each, and then both sides try to act.
                    if (ddsd.count == 2)
                    {
                        // wuDing 2 means the target holds a category 33 manual ability, so the
                        // target acts on the dragged unit first. If that fails, the dragged unit
                        // is returned immediately. The dragged unit then acts, and the method
                        // returns without the final ReturnOrigin.
                        if (ddsd.wuDing == 2)
                        {
                            //拖动的格子
                            PresetControl.pc.gridPreset = originBattleGridPreset;
                            //拖动的角色 看技能栏
                            PresetControl.pc.elementPreset = gripElement;
                            //优先判断玩家角色无定，不可无限使用无定技能
                            if (!DragAndDropExecutionSkills(exactElement, gripElement))
                                ReturnOrigin(gripElement);
                            //拖动的格子
                            PresetControl.pc.gridPreset = battleGridPreset;
                            //拖动的角色 看技能栏
                            PresetControl.pc.elementPreset = exactElement;
                            DragAndDropExecutionSkills(gripElement, exactElement);
                            return;

                        }
                        else
                        {
                            //拖动的格子
                            PresetControl.pc.gridPreset = originBattleGridPreset;
                            //拖动的角色 看技能栏
                            PresetControl.pc.elementPreset = gripElement;
                            // Otherwise the target acts first and then the dragged unit. After
                            // both, execution falls through and the dragged unit goes back to its
                            // cell.
                            DragAndDropExecutionSkills(exactElement, gripElement);
                            //拖动的格子
                            PresetControl.pc.gridPreset = battleGridPreset;
                            //拖动的角色 看技能栏
                            PresetControl.pc.elementPreset = exactElement;
                            DragAndDropExecutionSkills(gripElement, exactElement);
                        }
                    }
                    else
                    {
                        // With any other count the dragged unit tries first. Only if it has no
                        // ready manual ability does the target try on it, and a success there
                        // returns without sending the dragged unit back.
                        if (!DragAndDropExecutionSkills(gripElement, exactElement))
                        {
                            //拖动的格子
                            PresetControl.pc.gridPreset = originBattleGridPreset;
                            //拖动的角色 看技能栏
                            PresetControl.pc.elementPreset = gripElement;
                            if (DragAndDropExecutionSkills(exactElement, gripElement))
                                return;
                        }

                    }


                }
                // This line is reached after the dragged unit used a skill, or when neither unit
                // acted, and the dragged unit returns to its original cell.
                ReturnOrigin(choiceElement);
            }
            else
            {
                ReturnOrigin(choiceElement);
            }
        }

    }

    /// <summary>
    /// 被拖拽图标结束
    /// </summary>
    /// <param name="eventData"></param>
    private void DragSelectEnd(PointerEventData ped)
    {
        // Pick-bar drops follow the same validity rules as ground drops: a board cell that is open
        // and belongs to the same camp.
        ped.selectedObject = null;
        if (choiceElement == null) { return; }

        if (ped.pointerEnter == null || ped.pointerEnter.tag != "grid")
        {
            ReturnOrigin(choiceElement);
            return;
        }

        BattleGridPreset battleGridPreset = ped.pointerEnter.GetComponent<BattleGridPreset>();

        if (battleGridPreset == null || !battleGridPreset.isOpen || battleGridPreset.campType != choiceElement.CampType)
        {
            ReturnOrigin(choiceElement);
            return;
        }

        // An empty cell receives a newly created unit with the picked ID through gc.Create. The
        // floating pick-bar object is destroyed instead of being returned.
        if (battleGridPreset.elementPreset == null)
        {
            //生成Element 
            PresetControl.pc.gc.Create(battleGridPreset.latticeID, choiceElement.ID, CampType.玩家);

            //刷新UI
            playerPanel.RefreshStatus();

            //删除选中元素
            GameObject.Destroy(choiceElement.gameObject);

        }
        else
        {
            ElementPreset exactElement = battleGridPreset.elementPreset;
            if (exactElement.isSeal)
            {
                ReturnOrigin(choiceElement);
                return;
            }

            ElementPreset gripElement = choiceElement;

            ElectedPreset originElectedPreset = currentParent.GetComponent<ElectedPreset>();

            // For a merge from the pick bar, only the board unit is destroyed through
            // DestroyElement. The upgraded unit is created on that cell, and the picked object is
            // destroyed directly.
            if (exactElement.ID == gripElement.ID)
            {
                int upgradeId = playerPanel.ElementUpgrade(exactElement, gripElement);
                //用base和 prop生成 下一阶段的数据。
                if (upgradeId != 0)
                {
                    exactElement.DestroyElement();
                    //生成Element 
                    PresetControl.pc.gc.Create(battleGridPreset.latticeID, upgradeId, CampType.玩家);

                    //刷新UI
                    playerPanel.RefreshStatus();

                    //删除选中元素
                    GameObject.Destroy(choiceElement.gameObject);
                }
                else
                {
                    ReturnOrigin(choiceElement);
                }
            }
            else
            {
                // With different IDs, the board unit may fire a drag-select ability on the picked
                // unit. The picked unit always returns to its slot afterwards.
                DragSelect(exactElement, gripElement);
                ReturnOrigin(choiceElement);
            }
        }
        // Reached only after a drop on an open cell of the same camp whose unit is not sealed. The
        // early returns skip closing the pick bar.
        playerPanel.CloseElected();
    }
    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="pointerEventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        // All player units go back to the 互动 state before the drop is handled, which undoes the
        // dimming from InteractiveDisplay.
        InteractiveHiding();
        switch (dragDropType)
        {
            case DragDropType.地面: DragGroundEnd(eventData); break;    //地面拖拽
            case DragDropType.待选: DragSelectEnd(eventData); break;    //待选拖拽
            case DragDropType.空地: break;
            default: break;
        }

        // isDrag is cleared last, so the long-press timer and new drags resume only after the drop
        // has been handled.
        isDrag = false;
    }
    /// <summary>
    /// 返回上一级
    /// </summary>
    /// <param name="elementPreset"></param>
    public void ReturnOrigin(ElementPreset elementPreset)
    {
        // Puts the unit back into the cell or pick-bar slot held in currentParent, chosen by
        // dragDropType. It must therefore run before InitialDrag clears that record. For 空地
        // nothing is restored.
        switch (dragDropType)
        {
            case DragDropType.地面:
                BattleGridPreset battleGridPreset = currentParent.GetComponent<BattleGridPreset>();

                if (battleGridPreset != null)
                {
                    battleGridPreset.AddElement(elementPreset);
                }
                break;
            case DragDropType.待选:
                // The restored slot is also kept in the electedPreset field.
                electedPreset = currentParent.GetComponent<ElectedPreset>();
                if (electedPreset != null)
                {
                    electedPreset.AddElement(elementPreset);
                }
                break;
            case DragDropType.空地: break;
            default: break;
        }
        InitialDrag();

    }
    /// <summary>
    /// 初始化拖拽预设
    /// </summary>
    public void InitialDrag()
    {
        // Clears the drag record without touching any unit, so the caller decides where the unit
        // ends up.
        currentParent = null;
        choiceElement = null;
        dragDropType = DragDropType.空地;
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        SingleClickExecute(eventData);
    }
    /// <summary>
    /// 统计被拖动的preset 的绑定Ability 中手动且有效能力的总数量，且不记录重复ID
    /// </summary>
    /// <param name="e1"></param>
    /// <param name="e2"></param>
    /// <returns></returns>
    private DragDropSkillData DragSkillCount(ElementPreset e1, ElementPreset e2)
    {
        // Counts the manual-release abilities on both units, counting repeats each time. wuDing
        // becomes 1 when e1 has category 33 and 2 when e2 has it, and 2 wins if both do. For
        // example, e1 with one manual ability and e2 with one manual category 33 ability give
        // count 2 and wuDing 2.
        DragDropSkillData ddsd = new DragDropSkillData();
        ddsd.count = 0;
        ddsd.wuDing = 0;
        foreach (Ability ability in e1.Abilitys)
        {
            if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.手动释放触发))
            {
                ddsd.count++;
                if (ability.AbilityCategoryID == 33)
                    ddsd.wuDing = 1;
            }
        }
        foreach (Ability ability in e2.Abilitys)
        {
            if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.手动释放触发))
            {
                ddsd.count++;
                if (ability.AbilityCategoryID == 33)
                    ddsd.wuDing = 2;
            }
        }
        return ddsd;
    }


    /// <summary>
    /// 拖拽释放技能执行一次
    /// </summary>
    /// <param name="e1">pc.elementPreset</param>
    /// <param name="e2">pc.gridPreset.elementPreset</param>
    /// <returns></returns>
    public bool DragAndDropExecutionSkills(ElementPreset e1, ElementPreset e2)
    {
        // Only the first manual ability whose cooldown check passes is used, so one call fires at
        // most one skill. The skill runs on e2, and then ReleaseDragSkills receives e2's first
        // ElementSystem entry. A false result means e1 had no ready manual ability.
        foreach (Ability ability in e1.Abilitys)
        {
            if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.手动释放触发) && ability.TotalObtainCoolingResults())
            {

                ability.Executive(e2);
                e1.ReleaseDragSkills(e2.ElementSystem[0]);
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// 抬起
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // Undoes the press scaling from OnPointerDown and forgets each pressed object, which also
        // keeps a pending long press from opening a panel.
        if (currentScrollPreset != null)
        {
            currentScrollPreset.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            currentScrollPreset = null;
        }
        if (currentElementPreset != null)
        {
            currentElementPreset.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            currentElementPreset = null;
        }
        if (currentSkillButton != null)
        {
            currentSkillButton.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            currentSkillButton = null;
        }
    }
    /// <summary>
    /// 按下
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        //记录长按事件
        if (eventData.pointerEnter != null && eventData.selectedObject == null)
        {

            longPress = true;
            longPressTime = 0;
            switch (eventData.pointerEnter.tag)
            {

                case "Scroll":

                    #region 卷轴处理

                    ScrollPreset scrollPreset = eventData.pointerEnter.GetComponent<ScrollPreset>();
                    if (scrollPreset != null)
                    {
                        //按下卷轴音效
                        if (scrollPreset.scrollCD <= 0)
                        {
                            playerPanel.Assemble(SoundEffectType.卷轴);
                        }

                        else
                        { playerPanel.Assemble(SoundEffectType.无法释放卷轴音效); }
                        scrollPreset.GetComponent<RectTransform>().localScale = new Vector2(1.1f, 1.1f);
                        currentScrollPreset = scrollPreset;
                        return;
                    }
                    #endregion
                    break;
                case "grid":

                    #region 单元格元素处理

                    BattleGridPreset battleGridPreset = eventData.pointerEnter.GetComponent<BattleGridPreset>();
                    if (battleGridPreset != null && battleGridPreset.elementPreset != null)
                    {

                        // The pressed unit is enlarged to 1.1 and remembered, both for the
                        // long-press panel and for OnPointerUp to shrink it back.
                        battleGridPreset.elementPreset.GetComponent<RectTransform>().localScale = new Vector2(1.1f, 1.1f);
                        currentElementPreset = battleGridPreset.elementPreset;

                        return;
                    }

                    #endregion
                    break;

                case "Skill":

                    AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
                    if (eventData.pointerEnter != null)
                    {
                        // Skill buttons shrink to 0.95 instead of growing.
                        eventData.pointerEnter.GetComponent<RectTransform>().localScale = new Vector2(0.95f, 0.95f);
                        currentSkillButton = eventData.pointerEnter;
                    }
                    break;
            }
        }
    }


    /// <summary>
    ///拖拽开始时处理 释放技能
    /// </summary>
    /// <param name="ep"></param>
    private void InteractiveDisplay(ElementPreset ep)
    {
        //获取玩家的所有ElementPreset
        BasicsUnitController buc = gameControl.GetUnitController(CampType.玩家);

        // Every player unit is set to 未互动, and then every unit sharing the dragged unit's ID is
        // set to 互动, so its duplicates light up as well. Each unit also receives the dragged unit
        // through LiftReleaseSkillsPassive, and the dragged unit gets LiftReleaseSkillsActive
        // last.
        if (buc != null && buc.elementPresets != null && buc.elementPresets.Count > 0)
        {

            //被拖动的偶象        
            foreach (ElementPreset element in buc.elementPresets)
            {

                //全员发光
                element.StatusDisplay(ElementStatus.未互动);
                if (ep.ID == element.ID)
                {//元素自己发光
                    element.StatusDisplay(ElementStatus.互动);
                }

                element.LiftReleaseSkillsPassive(ep);
            }
            //进入互动后素材解除封印
            ep.LiftReleaseSkillsActive();
        }
    }


    /// <summary>
    /// 互动 1、初始加载所有能力建立行动条件  2、根据来源显示互动状态 3、释放过程是否能够互动 4、适应两种以上互动状态
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    private bool Interaction(ElementPreset element)
    {
        // Returns true as soon as one ability is manual, listed in Consts.DragSelectID, and ready
        // by its cooldown check.
        foreach (Ability ability in element.Abilitys)
        {
            //判断触发方式是否为拖拽
            if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.手动释放触发) && Consts.DragSelectID.Contains(ability.AbilityCategoryID)
                && ability.TotalObtainCoolingResults())
            {
                return true;


            }
        }
        return false;

    }
    /// <summary>
    /// 拖拽结束时处理 释放技能
    /// </summary>
    private void InteractiveHiding()
    {
        //获取玩家的所有ElementPreset
        BasicsUnitController buc = gameControl.GetUnitController(CampType.玩家);

        if (buc != null && buc.elementPresets != null && buc.elementPresets.Count > 0)
        {
            foreach (ElementPreset ep in buc.elementPresets)
            {



                ep.StatusDisplay(ElementStatus.互动);

            }
        }
    }

    /// <summary>
    /// 单击执行
    /// </summary>
    /// <param name="eventData"></param>
    private void SingleClickExecute(PointerEventData eventData)
    {
        // SelectCancel runs on every click before the tag is checked.
        playerPanel.SelectCancel();
        if (eventData.pointerEnter != null && eventData.selectedObject == null)
        {

            switch (eventData.pointerEnter.tag)
            {

                case "elected":
                    //普通丢弃音效 与释放音效
                    if (gameControl.RandomGroundID(CampType.玩家) == 0)
                        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.丢弃);
                    else AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);

                    electedPreset = eventData.pointerEnter.GetComponent<ElectedPreset>();
                    if (electedPreset != null && electedPreset.elementPreset != null)
                    {
                        playerPanel.RandomElementPosition(electedPreset);
                    }
                    break;
                case "grid":            //点击战区时处理指定角色
                    ClickOnTheGround(eventData);
                    break;

                case "Scroll":
                    ScrollPreset scrollPreset = eventData.pointerEnter.GetComponent<ScrollPreset>();
                    if (scrollPreset != null)
                    {
                        // A scroll reacts to a click only when isUse is set.
                        if (scrollPreset.isUse)
                            scrollPreset.ButtonClick();
                    }
                    break;

                case "Skill":
                    if (eventData.pointerEnter != null)
                    {
                        //召唤元素+按键技能处理
                        playerPanel.SummonElemental();
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 双击事件
    /// </summary>
    /// <param name="eventData"></param>
    private void DoubleClickExecute(PointerEventData eventData)
    {
        // Performs the same action as the fast branch of ClickOnTheGround, and only for unsealed
        // player units.
        playerPanel.SelectCancel();
        if (eventData.pointerEnter != null && eventData.selectedObject == null)
        {

            switch (eventData.pointerEnter.tag)
            {

                case "elected":

                    break;
                case "grid":
                    BattleGridPreset battleGridPreset = eventData.pointerEnter.GetComponent<BattleGridPreset>();
                    if (battleGridPreset != null && battleGridPreset.elementPreset != null)
                    {
                        ElementPreset elementPreset = battleGridPreset.elementPreset.GetComponent<ElementPreset>();
                        if (elementPreset != null && !elementPreset.isSeal && elementPreset.CampType == CampType.玩家)
                        {
                            playerPanel.currentBattleGridPreset = battleGridPreset;
                            playerPanel.DoubleClickExecuteElement(elementPreset);
                        }
                    }
                    break;
                case "Scroll":

                    break;

                case "Skill":

                    break;
            }
        }
    }


    /// <summary>
    /// Time of the last board tap. It starts at 0, so the very first tap counts as a double tap
    /// only within 0.3 s of the game's start.
    /// </summary>
    private float ClickTime;            //点击间隔判断 计时




    /// <summary>
    /// 点击地面行为
    /// </summary>
    /// <param name="eventData"></param>
    private void ClickOnTheGround(PointerEventData eventData)
    {
        // A board tap is a double tap when less than 0.3 s has passed since the previous board
        // tap. Taps at 5.0 and 5.2 (a gap of 0.2) call DoubleClickExecuteElement. A tap at 5.5
        // after one at 5.0 selects the unit and shows its buttons.
        if (Time.time - ClickTime < 0.3f)
        {//当间隔很小时执行双击
            BattleGridPreset battleGridPreset = eventData.pointerEnter.GetComponent<BattleGridPreset>();
            if (battleGridPreset != null && battleGridPreset.elementPreset != null)
            {
                ElementPreset ep = battleGridPreset.elementPreset.GetComponent<ElementPreset>();
                if (ep != null && !ep.isSeal && ep.CampType == CampType.玩家)
                {
                    playerPanel.currentBattleGridPreset = battleGridPreset;
                    playerPanel.DoubleClickExecuteElement(ep);
                }
            }
        }
        else
        {//当间隔不小时执行单击

            BattleGridPreset battleGridPreset = eventData.pointerEnter.GetComponent<BattleGridPreset>();
            if (battleGridPreset != null && battleGridPreset.elementPreset != null)
            {
                ElementPreset ep = battleGridPreset.elementPreset.GetComponent<ElementPreset>();
                if (ep != null && !ep.isSeal && ep.CampType == CampType.玩家)
                {
                    AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
                    playerPanel.currentBattleGridPreset = battleGridPreset;
                    ep.StatusDisplay(ElementStatus.选择);
                    playerPanel.ElementButtonDisplay(ep);
                }
            }
        }
        //Time全局变量 每时每刻都在增加
        ClickTime = Time.time;
    }


    #region 俩拖拽判断


    /// <summary>
    /// 拖拽选中事件 被拖ele主导
    /// </summary>
    /// <param name="e1"></param>
    /// <param name="e2"></param>
    /// <returns></returns>
    private bool DragSelect(ElementPreset e1, ElementPreset e2)
    {
        //选中元素释放技能拖拽地面[元素隐藏技能自动释放]
        if (e2.UnitCategory == UnitCategory.元素)
        {
            foreach (Ability ability in e1.Abilitys)
            {
                if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.手动释放触发) && Consts.DragSelectID.Contains(ability.AbilityCategoryID) && ability.TotalObtainCoolingResults())
                {
                    ability.Executive(e2);
                    e1.ReleaseDragSkills(e2.ElementSystem[0]);
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

}
#region 拖拽释放技能

/// <summary>
/// Result of DragSkillCount: count is the number of manual abilities across both units, and wuDing
/// records which side holds category 33.
/// </summary>
internal class DragDropSkillData
{
    /// <summary>
    /// 统计拖拽双方手动触发技能的种类
    /// </summary>
    public int count { get; set; }
    /// <summary>
    /// 无定释放顺序标识
    /// </summary>
    public int wuDing { get; set; }
}
#endregion
