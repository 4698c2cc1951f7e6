/*
 * Controls a monster unit that walks a route of grid nodes, reaches its end, or dies. FixedUpdate
 * is the single driver: it counts down a pending skill cast, steps the walk, runs the gathering
 * pull, updates buffs while alive and raises speed over time. Each node reached advances step,
 * resets the position offset, applies a ground damage bonus and fires step-based abilities.
 * Passing the final node costs the camp life (2 for a boss, 1 otherwise) and removes the monster.
 * Removal runs locally and is mirrored to other peers by RPC, and boss removal also releases
 * sealed elements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Linq;
using UnityEngine.UI;
using System;
using RangerNet;

public class MonsterPreset : Unit {

    /// <summary>
    /// Route node currently walked toward. BriefMove, Repel, Gathering and ChangeCoordinatePosition
    /// each reassign it alongside step.
    /// </summary>
    public Transform tf;

    private float timeGatherin; //聚拢时间
    private bool isGathering;
    private Vector3 pointStaGatherin; //聚拢起点
    private Vector3 pointEndGatherin; //聚拢终点
    /// <summary>
    /// Added to the target node's position while walking. CoordinateOffset and GetPositionDeviation
    /// set it to a 70-unit shift on end nodes and to zero elsewhere.
    /// </summary>
    public Vector3 initDeviation; //初始偏移

    /// <summary>
    /// Index in route of the node being walked toward. It is incremented on each arrival, so step
    /// equal to route.Count means the route is finished.
    /// </summary>
    public int step;
    public int monsterID;

    public Slider hpStick;
    public Image monsterIcon;


    public GameControl gameControl;
    public ComputerController computerController;
    public GameUIController gameUIController;

    public CircleCollider2D CircleCollider2D;

    //怪物二次行走地面的判定。首次移动和起始节点，都不进行地面判定了
    public bool isUniversal;


    //技能施放标记，为真的时候，后续步骤进入等待状态。位置信息消失，并且添加选择框。进度条。2s
    //完成后，移动到目的地

    /// <summary>
    /// 技能施放标记，为真时，后续步骤等待，保存。弹出确认面板
    /// </summary>
    //技能释放中计时倒数
    public bool skillCasting;
    /// <summary>
    /// Seconds left before the stored action runs. SkillCastingNotice sets it to 2, and while
    /// skillCasting is set BriefMove is not called.
    /// </summary>
    public float skillCastingTime;
    //预存动作，准备调用的技能
    public Action action;

    public List<Transform> route;

    public AudioSource audioSource;
    public bool isCall;

    /// <summary>
    /// These accumulate in MonsterSpeed. The A and B timers only advance once survivalTime passes
    /// 60 and 120 seconds respectively.
    /// </summary>
    private float survivalTime;//生存时间
    private float executionTimeA; //60S后每秒速度增加10
    private float executionTimeB;    //120S后每秒速度再增加10


    /// <summary>
    /// 播放特技声音
    /// </summary>
    public void PlaySkillSoundEffect(MonsterSoundCategory monsterSoundCategory)
    {
        // Computer-camp monsters never play this sound. Otherwise it plays only with sound enabled
        // in user data (IsSound == 1), a non-null clip and audio source, and
        // gameControl.PlaySound() true. The enum value is used directly as the index into
        // monsterSoundEffects.
        if (CampType == CampType.电脑)
            return;
        if (GlobalManager.getUserData().IsSound == 1)
        {
            int sound = (int)monsterSoundCategory;
            var clip = AudioUIController.Instance.monsterSoundEffects[sound];
            if (clip != null && audioSource != null && gameControl.PlaySound())
            {
                audioSource.clip = null;
                audioSource.clip = clip;
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// 停止特技声音
    /// </summary>
    public void StopSkillSoundEffect()
    {
        if (audioSource != null && audioSource.isPlaying)
            audioSource.Stop();
    }

    /// <summary>
    /// 初始化显示（新老接口并行）
    /// </summary>
    public void InitialDisplay()
    {
        // The icon lookup uses First, which throws if the array is non-empty but holds no sprite
        // named Icon.
        if (!string.IsNullOrEmpty(Icon))
        {
            if (gameUIController.monsterIcon.Length > 0)
                monsterIcon.sprite = gameUIController.monsterIcon.First(a => a.name == (Icon));
        }
        // Bosses get a 155 body, 100x20 bar 90 above and collider radius 50; all others get 60,
        // 60x10 bar 35 above and radius 25.
        if (UnitCategory == UnitCategory.首领)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(155, 155);
            hpStick.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 20);
            hpStick.GetComponent<RectTransform>().position = this.transform.position + new Vector3(0, 90);
            CircleCollider2D.radius = 50;
        }
        else
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
            hpStick.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 10);
            hpStick.GetComponent<RectTransform>().position = this.transform.position + new Vector3(0, 35);
            CircleCollider2D.radius = 25;
        }
        // The health bar starts hidden and is shown by the first BloodStripeChanges call.
        hpStick.gameObject.SetActive(false);
    }

    /// <summary>
    /// 血条刷新（新老接口并行）
    /// </summary>
    public override void BloodStripeChanges()
    {
        // Computer-camp bars are not updated while networked.
        if ((CampType == CampType.电脑 && GlobalManager.networkingStatus == NetworkingStatus.联网))
            return;
        if (!hpStick.gameObject.activeInHierarchy)
            hpStick.gameObject.SetActive(true);
        // The ratio is only written while alive, e.g. Life 30 of LifeBase 120 gives 0.25. At zero
        // or below, the bar keeps its last value.
        if (Life > 0)
            hpStick.value = (float)Life / (float)LifeBase;

    }

    private void FixedUpdate()
    {
        // The cast countdown runs before walking, so an expiring cast clears skillCasting and lets
        // BriefMove run in the same tick.
        if (skillCasting)
        {
            skillCastingTime -= Time.deltaTime;
            if (skillCastingTime <= 0)
                CastingSkill();
        }
        if (IsWalk && !skillCasting)
            BriefMove();
        if (isGathering)
            GatheringMove();
        if (Life > 0)
            buffUpdate();
        MonsterSpeed();
    }

    /// <summary>
    /// 怪物首次移动（新老接口并行）
    /// </summary>
    public void BriefMove()
    {
        // With no target yet, this call only picks route[0] and movement starts on the next tick.
        // With an empty route the target stays null and the monster never moves.
        if (tf == null)
        {
            if (route.Count > 0)
                tf = route[0].transform;
        }
        else
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, tf.position + initDeviation, Time.fixedDeltaTime * MoveSpeed);
            // An arrival only counts when EmergencyClose is false. At the last node with the flag
            // set, the monster waits at that node instead of advancing.
            if (Vector3.Distance(this.transform.position, (tf.position + initDeviation)) <= 0.1f && !EmergencyClose())
            {
                // The order matters: step must already point at the next node before the offset,
                // ground bonus and step abilities read it.
                step++;
                CoordinateOffset();

                //行进过程中，格子的叠加效果。怪物单独方法。起始点除外。最后一点。
                AdditionalGroundBonus();

                // Once step reaches 4, isUniversal is set and stays set.
                if (step == 4)
                    isUniversal = true;

                //第一个技能生效（新老接口并行）
                executeAbilityMonster(step);

                // step past the last index means the final node was reached: it plays a sound,
                // damages the camp and removes the monster.
                if (step >= route.Count)
                {
                    //音乐调用
                    AudioUIController.Instance.PlaySoundEffect(SoundEffectType.掉血);
                    if (UnitCategory == UnitCategory.首领)
                        gameControl.BloodLoss(CampType, 2);
                    else
                        gameControl.BloodLoss(CampType, 1);
                    IsWalk = false;
                    Disappear();
                }
                else
                    tf = route[step].transform;
            }
        }
    }

    /// <summary>
    /// 判断怪物下个节点上，进行初速度调整
    /// </summary>
    private void AdditionalGroundBonus()
    {
        // The previous node's contribution is subtracted before the new one is added, so AddInjury
        // carries one ground bonus at a time. The bonus is level × 0.001, e.g. level 5 adds 0.005.
        // In 协作 mode or past the route end, the method returns first and the earlier bonus stays
        // in place.
        if (step >= route.Count || GlobalManager.gameMode == GameMode.协作)
            return;
        AddInjury -= GroundAddInjury;
        GroundAddInjury = 0;
        BattleGridPreset battleGrid = FindCurrentGround();
        if (battleGrid != null)
        {
            int bonus = GroundBonus(battleGrid.latticeID, CampType);
            GroundAddInjury = bonus * 0.001f;
            AddInjury += GroundAddInjury;
        }
    }

    /// <summary>
    /// 获取地面精元等级
    /// </summary>
    /// <param name="id"></param>
    /// <param name="ct"></param>
    /// <returns></returns>
    public int GroundBonus(int id, CampType ct)
    {
        // 协作 mode always gives 0. Players read the level from their user data; computers read it
        // from set data, or 0 when none exists. Any other camp gets 0.
        int result = 0;
        if (GlobalManager.gameMode == GameMode.协作)
            return 0;
        switch (ct)
        {
            case CampType.玩家:
                result = GlobalManager.getUserData().GetGroundBonusLevel(id);
                break;
            case CampType.电脑:
                GroundBonus ssd = GlobalManager.GetGroundBonusSetData(id);
                if (ssd != null)
                    result = ssd.Level;
                break;
        }
        return result;
    }

    /// <summary>
    /// 怪物消亡影响（新老接口并行）
    /// </summary>
    public override void deathDestruction()
    {
        //怪物死亡音效
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.怪物死亡);
        // Death plays its sound, may hand a copy to the opposing camp, then runs the same removal
        // as reaching the route end.
        EvilTransfer();
        Disappear();
    }
    /// <summary>
    /// 消失
    /// </summary>
    private void Disappear()
    {
        DestroyMonster();
    }

    /// <summary>
    /// 修改前（保存备份）
    /// </summary>
    public void DestroyMonster()
    {
        // The removal runs locally first. The RPC to other peers is always sent in 协作 mode and
        // otherwise only by the owner of the network view.
        DestroyElementRPC();
        if (GlobalManager.gameMode == GameMode.协作)
            rangerView.RPC("DestroyElementRPC", CustomTarget.Othter);
        else
        {
            if (rangerView.isMine)
                rangerView.RPC("DestroyElementRPC", CustomTarget.Othter);
        }
    }

    /// <summary>
    /// 修改后（保存备份）
    /// </summary>
    [RunRPC]
    void DestroyElementRPC()
    {
        // It unregisters from gameControl before boss cleanup and before the network object is
        // destroyed.
        gameControl.RemoveMonster(this);
        TheLeaderDied();
        RangerNet.RangerHandle.RangerDestroy(rangerView);
    }

    /// <summary>
    /// 首领死亡后，与首领相关的编号由关联的敌对阵营进行修改
    /// </summary>
    private void TheLeaderDied()
    {
        // Only a boss's removal releases sealed elements, reports the leader gone and changes the
        // game state.
        if (UnitCategory == UnitCategory.首领)
        {
            ReleaseSeal();
            gameControl.GetUnitController(CampType).LeaderExists(false);
            gameControl.ChangeStrangeState();
        }
    }

    /// <summary>
    /// 打到陷阱（新老接口并行）
    /// </summary>
    /// <param name="collision"></param>
    public void OnTriggerEnter2D(Collider2D collision)
    {
    }

    /// <summary>
    /// 击退
    /// </summary>
    /// <param name="count"></param>
    /// <param name="set"></param>
    /// <returns></returns>
    public bool Repel(int count,int set)
    {
        // Each repeat moves the monster back one node. For example, with step 5 it is placed at
        // route[4], targets route[5] and step becomes 4. If IsItnode is true for the current step,
        // step is incremented and true is returned at once. False means every repeat was applied.
        for (int i = 0; i < count; i++)
        {
            if (!gameControl.IsItnode(step,set,route))
            {
                this.transform.position = route[step - 1].position;
                tf = route[step];
                step--;
            }
            else
            {
                step = step + 1;
                return true;
            }
        }
        return false;
    }


     /// <summary>
     /// 聚拢
     /// </summary>
     /// <param name="pointEnd"></param>
     /// <param name="step"></param>
    public void Gathering(Vector3 pointEnd, int step)
    {
        // Starts a 0.5-second pull from the current position to pointEnd and resets step and the
        // target node. Walking stops and IsAttacked is cleared until GatheringMove finishes.
        pointEndGatherin = pointEnd;
        pointStaGatherin = this.transform.position;
        timeGatherin = 0.5f;
        this.step = step;
        tf = route[this.step].transform;
        isGathering = true;
        IsWalk = false;
        IsAttacked = false;
    }

    /// <summary>
    /// 聚拢中
    /// </summary>
    void GatheringMove()
    {
        // Each frame covers the full start-to-end distance scaled by deltaTime/0.5, so the trip
        // spans about 0.5 seconds. For example, 100 units at a 0.02 delta moves 4 units.
        this.transform.Translate(Vector3.Normalize(pointEndGatherin -this.transform.position) * (Vector3.Distance(pointStaGatherin, pointEndGatherin) * (Time.deltaTime / 0.5f)));
        timeGatherin -= Time.deltaTime;
        if (timeGatherin <= 0)
        {
            // When a pack exists on PresetControl, the monster is hidden and IsWalk is set again.
            // Otherwise IsWalk stays false after the pull.
            if(PresetControl.pc.pack!=null)
            {
                this.gameObject.SetActive(false);
                IsWalk = true;
            }
            isGathering = false;
            IsAttacked = true;
        }
    }

    /// <summary>
    /// 释放封存卡牌
    /// </summary>
    void ReleaseSeal()
    {
        // Each sealed element is marked 未封印 and returned to the controller. The list is only
        // cleared after the loop and the state check, so it is not changed during iteration.
        BasicsUnitController buc = gameControl.GetUnitController(CampType);
        if (buc != null)
        {
            if (buc != null && buc.sealElementPresets != null && buc.sealElementPresets.Count > 0)
            {
                foreach (ElementPreset sealedElement in buc.sealElementPresets)
                {
                    sealedElement.StatusDisplay(ElementStatus.未封印, 0);
                    buc.AddElement(sealedElement);
                }
                buc.JudgingElementState();
                buc.sealElementPresets.Clear();
            }
        }
    }

    /// <summary>
    ///技能释放预警，bos死前技能，为真的时候，后续步骤进入等待状态。位置信息消失，并且添加选择框。进度条。2s
    ///完成后，执行技能
    /// </summary>
    /// <param name="icon" icon = "001_01" 软件路径：Assets/Recourse/SkillIcon/</param>
    public void SkillCastingNotice(Action action,string icon)
    {
        // A new notice is ignored while one is pending. The action runs when FixedUpdate counts
        // the 2 seconds down. The effect and its sound only appear when an EffectsController
        // instance exists.
        if (!skillCasting)
        {
            skillCasting = true;
            skillCastingTime = 2;
            this.action = action;

            EffectsController ec = EffectsController.ec;
            if (ec != null)
            {
                //技图标，绑定的对象，图标显示时间。2秒
                ec.EstablishEffect(icon, this, EffectGroupType.首领技能特效, Time.time + 2);
                //和首领类型无关
                PlaySkillSoundEffect(MonsterSoundCategory.虚空大领主);
            }
        }
    }

    /// <summary>
    /// 施放技能
    /// </summary>
    void CastingSkill()
    {
        // The flag is cleared before the action runs, so the action itself can start a new notice.
        skillCasting = false;
        skillCastingTime = 0;
        action();
    }


    /// <summary>
    /// 紧急逃脱
    /// </summary>
    /// <returns></returns>
    bool EmergencyClose()
    {
        // Escape only applies at the last node (step + 1 >= route.Count). In 協作 mode either side's
        // flag is enough; otherwise only the monster's own camp flag counts.
        if (step + 1 >= route.Count)
        {
            if (GlobalManager.gameMode == GameMode.协作)
            {
                if (gameControl.playerController.emergencyClose || gameControl.computerController.emergencyClose)
                    return true;
            }
            else
            {
                if (gameControl.GetUnitController(CampType).emergencyClose)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 邪恶转移
    /// </summary>
    void EvilTransfer()
    {
        // Bosses are never transferred. Otherwise, if the camp's evilTransfer flag is set, a
        // monster with the same category and ID is added to the opposing camp.
        if (UnitCategory != UnitCategory.首领)
        {
            if(gameControl.GetUnitController(CampType).evilTransfer)
            {
                switch (CampType)
                {
                    case CampType.玩家:
                        gameControl.GetUnitController(CampType.电脑).AddMonster(UnitCategory, ID, 0,false);
                        break;
                    case CampType.电脑:
                        gameControl.GetUnitController(CampType.玩家).AddMonster(UnitCategory, ID, 0, false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 获取当前地面（新老接口并行）
    /// </summary>
    /// <returns></returns>
    public BattleGridPreset FindCurrentGround()
    {
        // Returns the grid of the node being walked toward. It returns null past the route end or
        // when the node has no BattleGridPreset.
        if (step < route.Count)
        {
            BattleGridPreset battleGridPreset = route[step].GetComponent<BattleGridPreset>();
            if (battleGridPreset != null)
                return battleGridPreset;
        }
        return null;
    }

    /// <summary>
    /// 获取当前地面
    /// </summary>
    /// <returns></returns>
    public BattleGridPreset GetGround()
    {
        // Unlike FindCurrentGround, this returns the node last left (step - 1), or route[0] before
        // any arrival.
        if (step == 0)
            return route[step].GetComponent<BattleGridPreset>();
        else
            return route[step - 1].GetComponent<BattleGridPreset>();
    }

    /// <summary>
    /// 定身
    /// </summary>
    public void StopSkill()
    {
        // Replacing the action with NoAction and setting the countdown to zero cancels any pending
        // cast. The next FixedUpdate runs the empty action and clears skillCasting.
        effectPresets.Clear();//清除施放状态的技能效果显示
        action = NoAction;
        skillCasting = true;
        skillCastingTime = 0;
        StopSkillSoundEffect();
    }
    void NoAction()
    { }
    /// <summary>
    /// The offset applies when the next target is the final node. For example, with 6 nodes and
    /// step 5 it is 70 right in 协作 mode, or 70 down for players and 70 up for computers; otherwise
    /// it is zero.
    /// </summary>
    private void CoordinateOffset()
    {
        if (step >= route.Count - 1)
        {
            if (GlobalManager.gameMode == GameMode.协作)
            {
                initDeviation = new Vector3(70, 0, 0);
            }
            else
            {
                switch (CampType)
                {
                    case CampType.玩家:
                        initDeviation = new Vector3(0, -70, 0);
                        break;
                    case CampType.电脑:
                        initDeviation = new Vector3(0, 70, 0);
                        break;
                }
            }
        }
        else
            initDeviation = Vector3.zero;
    }
    private void GetPositionDeviation(int id)
    {
        // The first node gets the camp offset. The final-node check runs second, so on a one-node
        // route the 协作 offset overrides it.
        initDeviation = Vector3.zero;
        //这里是坐标偏移用的，按照尺寸进行计算
        if (id == 0)
        {
            switch (CampType)
            {
                case CampType.玩家:
                    initDeviation = new Vector3(0, -70, 0);
                    break;
                case CampType.电脑:
                    initDeviation = new Vector3(0, 70, 0);
                    break;
            }
        }
        if (id >= route.Count - 1)
        {
            if (GlobalManager.gameMode == GameMode.协作)
            {
                initDeviation = new Vector3(70, 0, 0);
            }
            else
            {
                switch (CampType)
                {
                    case CampType.玩家:
                        initDeviation = new Vector3(0, -70, 0);
                        break;
                    case CampType.电脑:
                        initDeviation = new Vector3(0, 70, 0);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// 改变节点
    /// </summary>
    /// <param name="id"></param>
    public void ChangeCoordinatePosition(int id)
    {
        // Does not change step. Index 0 places the monster on the offset first node; any other
        // index places it on the previous node and targets node id.
        if (route != null && route.Count > 0)
        {
            GetPositionDeviation(id);
            if (id == 0)
            {
                this.transform.position = route[0].position + initDeviation;
                tf = route[0];
            }
            else
            {
                this.transform.position = route[id - 1].position;
                tf = route[id];
            }
        }
    }

    //怪物速度
    public void MonsterSpeed()
    {
        // Past 60 seconds, MoveSpeed and MoveSpeedBase gain 10 per second. Past 120 seconds a
        // second timer adds another 10, for 20 per second in total. The timers reset to 0, so the
        // overshoot of each second is dropped.
        survivalTime += Time.deltaTime;
        if (survivalTime > 60)
        {
            executionTimeA += Time.deltaTime;
            if (executionTimeA >= 1)
            {
                executionTimeA = 0;
                //速度增加
                MoveSpeed += 10;
                MoveSpeedBase += 10;
            }
        }
        if (survivalTime > 120)
        {
            executionTimeB += Time.deltaTime;
            if (executionTimeB >= 1)
            {
                executionTimeB = 0;
                //速度增加
                MoveSpeed += 10;
                MoveSpeedBase += 10;
            }
        }
    }
}
