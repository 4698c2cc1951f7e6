/*
 * Runs one placed battle unit. Each fixed step, while the battle flag is set and the unit is
 * attacking and unsealed, it adds to an attack timer, shoots bullets at a chosen target, runs
 * passive abilities, updates buffs and tries auto-casting. Networked actions use one pattern: when
 * rangerView.isMine is true, the owner runs the RPC method locally and then sends the same RPC to
 * the other clients, so skill releases, seal state, removals and destruction match everywhere.
 * Sound state (a timed stop and a queued follow-up clip) is set by the playback methods and polled
 * in FixedUpdate. The cooldown overlays for the first two abilities are redrawn on every fixed
 * step.
 */
namespace PGDefense
{
    using RangerNet;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    /// <summary>
    /// 精灵预设（云组件）
    /// </summary>
    public class ElementPreset : Unit
    {
        #region 攻击相关
        /// <summary>
        /// 攻速cd
        /// </summary>
        private float attackTime;
        #endregion

        #region 脚本
        /// <summary>
        /// 图片控制
        /// </summary>
        [NonSerialized]
        public GameUIController guic;
        /// <summary>
        /// 逻辑运行
        /// </summary>
        [NonSerialized]
        public GameControl gameControl;

        /// <summary>
        /// 触发创建子弹
        /// </summary>
        [NonSerialized]
        public GameUIController gameUIController;
        /// <summary>
        /// 随机控制器
        /// </summary>
        [NonSerialized]
        public ComputerController computerController;
        #endregion

        #region 生成物
        /// <summary>
        /// 精灵宿主预设体
        /// </summary>
        public BattleGridPreset battleGridPreset;
        /// <summary>
        /// 子弹预设物
        /// </summary>
        public BulletPreset bulletPreset;
        /// <summary>
        /// 写魔法音效
        /// </summary>
        public AudioSource audioSource;

        #endregion

        #region 拖拽
        /// <summary>
        /// 衍生物
        /// </summary>
        public List<Field> fields = new List<Field>();
        #endregion

        #region 预设物
        /// <summary>
        /// 精灵图标
        /// </summary>
        public Image elementIcon;
        /// <summary>
        /// 精灵等级
        /// </summary>
        public Image elementLevel;
        /// <summary>
        /// 精灵星级
        /// </summary>
        public Image elementStarA;
        /// <summary>
        /// Second star; at tower level 2 it is shown together with elementStarA.
        /// </summary>
        public Image elementStarB;
        /// <summary>
        /// 精灵升级
        /// </summary>
        public Image elementMax;
        /// <summary>
        /// 精灵合成
        /// </summary>
        public Image elementSynthesis;
        /// <summary>
        /// 精灵是否选择
        /// </summary>
        public Image elementChoice;
        /// <summary>
        /// 精灵封印
        /// </summary>
        public Image elementSeal;
        /// <summary>
        /// 精灵特殊状态
        /// </summary>
        public Image elementSpecial;
        /// <summary>
        /// 是否可互动
        /// </summary>
        public Image elementInteraction;
        /// <summary>
        /// 精灵冷却（技能）
        /// </summary>
        public Image elementCDA;
        /// <summary>
        /// Fill image for the cooldown of the second ability, index 1 in Abilitys.
        /// </summary>
        public Image elementCDB;
        /// <summary>
        /// 精灵进化动画
        /// </summary>
        public Animator elementAnimator;
        #endregion

        #region 脚本变量
        /// <summary>
        /// 是否自动施法
        /// </summary>
        public bool isAutomaticCasting = true;
        /// <summary>
        /// 是否正在攻击
        /// </summary>
        public bool isAttack;
        /// <summary>
        /// 是否合成
        /// </summary>
        public bool isSynthesis;
        /// <summary>
        /// 合成ID
        /// </summary>
        public int synthesisID;
        /// <summary>
        /// 是否封印
        /// </summary>
        public bool isSeal;
        /// <summary>
        /// 祝福
        /// </summary>
        public ElementPreset blessing;
        /// <summary>
        /// 技能A的CD时间
        /// </summary>
        public float cdTimeA;
        private float cdTimeBaseA;
        private bool cdImplementA;
        /// <summary>
        /// 技能B的CD时间
        /// </summary>
        private float cdTimeB;
        private float cdTimeBaseB;
        private bool cdImplementB;
        /// <summary>
        /// 判断自己的声音
        /// </summary>
        private bool isSound;
        /// <summary>
        /// 声音时间
        /// </summary>
        private float soundTime;
        /// <summary>
        /// 是否有接续
        /// </summary>
        private bool isContinuation;
        /// <summary>
        /// 技能声音类型
        /// </summary>
        private SkillSoundCategory skillSoundCategory;
        #endregion

        #region 技能特效
        /// <summary>
        /// 展示技能特效
        /// </summary>
        public void DisplaySpecialEffects()
        {
            // Turning the animator on starts the evolution animation, and the summon sound plays
            // at the same moment.
            elementAnimator.enabled = true;
            InitialSoundPlayback();
            // The guard keeps First off an empty icon array. First still throws if no sprite is
            // named AbilityAvailableIcon.
            if (!string.IsNullOrEmpty(AbilityAvailableIcon) && guic.abilityAvailableIcon.Length > 0)
            {
                elementSpecial.sprite = guic.abilityAvailableIcon.First(a => a.name == AbilityAvailableIcon);
            }
        }
        #endregion

        #region 播放音效
        /// <summary>
        /// 召唤时播放
        /// </summary>
        public void InitialSoundPlayback()
        {
            // Volume stays at 1.0 unless the element branch below changes it: wind drops to 0.7
            // and thunder to 0.3.
            float volume = 1.0f;
            // Units with a nonzero ElfID skip the element sound entirely and call
            // playerController.Assemble instead.
            if (ElfID != 0)
            {
                gameControl.playerController.Assemble();
                return;
            }
            AudioClip audioClip = null;
            // Only the first entry of ElementSystem picks the sound family. An element not listed
            // here leaves audioClip null, so nothing plays.
            switch ((ElementSystem)ElementSystem[0])
            {
                case global::ElementSystem.风:
                    audioClip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.风];
                    volume = 0.7f;
                    break;
                case global::ElementSystem.火:
                    audioClip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.火];
                    break;
                case global::ElementSystem.雷电:
                    audioClip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.雷电];
                    volume = 0.3f;
                    break;
                case global::ElementSystem.金:
                    audioClip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.金];
                    break;
                case global::ElementSystem.水:
                    audioClip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.水];
                    break;
                case global::ElementSystem.土:
                    audioClip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.土];
                    break;
            }
            var userData = GlobalManager.getUserData();
            // Playback also depends on gameControl.PlaySound() returning true, so a missing clip,
            // a missing source or that switch each stop the sound without an error.
            if (audioClip != null && audioSource != null && gameControl.PlaySound())
            {
                audioSource.clip = null;
                audioSource.clip = audioClip;
                audioSource.volume = volume;
                audioSource.Play();
            }
        }
        /// <summary>
        /// 播放技能音效
        /// </summary>
        /// <param name="ssec">技能编号</param>
        public void PlaySkillSoundEffect(SkillSoundCategory ssec, SkillSoundCategoryEffect ssce, float time = 0, float value = 1f)
        {
            // Computer-camp units never play skill sounds, so only player-side units use their
            // audio source for skills.
            if (CampType == CampType.电脑)
            {
                return;
            }
            var userData = GlobalManager.getUserData();
            // The user's sound setting must equal 1 before any loop flags, timers or clips are
            // touched.
            if (userData.IsSound == 1)
            {
                switch (ssce)
                {
                    case SkillSoundCategoryEffect.执行:
                        audioSource.loop = false;
                        break;
                    case SkillSoundCategoryEffect.循环:
                        // A looping clip gets a deadline of Time.time + time, and FixedUpdate
                        // stops it after that. For example, time 3 at Time.time 10 stops the loop
                        // on the first fixed step after 13.
                        audioSource.loop = true;
                        //循环时给时限，不要一直循环
                        isSound = true;
                        soundTime = Time.time + time;
                        break;
                    // This case sets the same deadline as a loop but turns looping off, so
                    // whatever is playing is cut after time seconds.
                    case SkillSoundCategoryEffect.强制结束:
                        audioSource.loop = false;
                        //强制结束，是循环音效的解除
                        isSound = true;
                        soundTime = Time.time + time;
                        break;
                    // A continuation plays nothing yet. It records the category and returns, and
                    // FixedUpdate plays it as a one-shot once audioSource has stopped.
                    case SkillSoundCategoryEffect.接续:
                        audioSource.loop = false;
                        //接续时，是执行任务，首先检测，播放器播放结束，播放执行，控制变量设置为播放失败。
                        isContinuation = true;
                        skillSoundCategory = ssec;
                        return;
                }
                // The enum value of ssec is used directly as the index into skillSoundEffects, so
                // the order of that array must follow the enum.
                int id = (int)ssec;
                AudioClip audioClip = AudioUIController.Instance.skillSoundEffects[id];
                if (audioClip != null && audioSource != null && gameControl.PlaySound())
                {
                    audioSource.clip = null;
                    audioSource.clip = audioClip;
                    // value sets the volume and defaults to 1.
                    audioSource.volume = value;
                    audioSource.Play();
                }
            }
        }
        /// <summary>
        /// Does anything only while a clip is playing. It clears the timed-stop flag and moves
        /// soundTime into the past before stopping the source.
        /// </summary>
        public void StopSkillSoundEffect()
        {
            if (audioSource != null && audioSource.isPlaying)
            {
                isSound = false;
                soundTime = Time.time - 1f;
                audioSource.Stop();
            }
        }
        /// <summary>
        /// 移除精灵子弹（换牌用）
        /// </summary>
        public void RemoveDestroy()
        {
            // Every derived Field object is destroyed and the list emptied on the client that runs
            // this, before any network message.
            foreach (Field item in fields)
            {
                Destroy(item.gameObject);
            }
            fields.Clear();
            // Only the owning view spreads the ability removal. Other clients that reach this
            // method, for example through PlacementReleaseSkillsRPC, only clear their local
            // fields.
            if (rangerView.isMine)
            {
                RemoveDestroyRPC();
                rangerView.RPC("RemoveDestroyRPC", CustomTarget.Othter);
            }
        }

        [RunRPC]
        public void RemoveDestroyRPC()
        {
            // executeRemove runs only when the unit has abilities; Abilitys is expected to be set
            // here.
            if (Abilitys.Count > 0)
            {
                executeRemove();
            }
        }
        #endregion

        #region 技能释放
        /// <summary>
        /// 释放主动技能
        /// </summary>
        public void ReleaseInitiativeSkills()
        {
            // Calls from a non-owning client do nothing. The owner releases locally and then tells
            // the others, so each client runs executeAbility with the active trigger once.
            if (rangerView.isMine)
            {
                ReleaseInitiativeSkillsRPC();
                rangerView.RPC("ReleaseInitiativeSkillsRPC", CustomTarget.Othter);
            }
        }

        [RunRPC]
        public void ReleaseInitiativeSkillsRPC()
        {
            if (Abilitys.Count > 0)
            {
                executeAbility(TriggerScene.主动释放触发);
            }
        }
        /// <summary>
        /// 释放拖拽技能
        /// </summary>
        public void ReleaseDragSkills(int es)
        {
            // Unlike the other release methods, this one only sends the RPC to other clients and
            // does not run the drag skills locally.
            if (rangerView.isMine)
            {
                // es travels in the RPC parameter array and is read back as param[0], then cast to
                // ElementSystem.
                rangerView.RPC("ReleaseDragSkillsRPC", CustomTarget.Othter, es);
            }
        }

        [RunRPC]
        public void ReleaseDragSkillsRPC(object[] param)
        {
            if (Abilitys != null)
            {
                foreach (Ability a in Abilitys)
                {
                    // Only abilities whose trigger scenes include manual release receive the
                    // dragged element.
                    if (a.AbilityCategory.TriggerScene.Contains(TriggerScene.手动释放触发))
                    {
                        a.ManualExecutive((ElementSystem)param[0]);
                    }
                }
            }
        }
        /// <summary>
        /// 放置技能释放
        /// </summary>
        public void PlacementReleaseSkills()
        {
            if (rangerView.isMine)
            {
                PlacementReleaseSkillsRPC();
                rangerView.RPC("PlacementReleaseSkillsRPC", CustomTarget.Othter);
            }
        }

        [RunRPC]
        public void PlacementReleaseSkillsRPC()
        {
            // Fields from an earlier placement are cleared before the placement abilities run, so
            // a moved unit does not keep old derived objects.
            RemoveDestroy();
            if (Abilitys.Count > 0)
            {
                executeAbility(TriggerScene.放置塔释放);
            }
        }
        /// <summary>
        /// 解除放置技能
        /// </summary>
        /// <param name="ep">被动操作</param>
        public void LiftReleaseSkillsPassive(ElementPreset ep)
        {
            // No RPC here: the lift abilities run only on the client that calls this. The passive
            // form passes ep, the other unit involved, to each ability with the lift trigger.
            if (Abilitys.Count > 0)
            {
                foreach (Ability a in Abilitys)
                {
                    if (a.AbilityCategory.TriggerScene.Contains(TriggerScene.抬起执行))
                    {
                        a.LiftExecutivePassive(ep);
                    }
                }
            }
        }
        /// <summary>
        /// 解除主动操作
        /// </summary>
        public void LiftReleaseSkillsActive()
        {
            // Active counterpart of LiftReleaseSkillsPassive. It runs the same lift-triggered
            // abilities but passes no other unit.
            if (Abilitys.Count > 0)
            {
                foreach (Ability a in Abilitys)
                {
                    if (a.AbilityCategory.TriggerScene.Contains(TriggerScene.抬起执行))
                    {
                        a.LiftExecutiveActive();
                    }
                }
            }
        }
        #endregion

        #region 攻击怪物
        private void AttackMonster()
        {
            // The packing unit held by PresetControl takes priority while it is alive. In
            // cooperative mode any camp's packing unit is attacked; otherwise only one in this
            // unit's own camp. Each path returns after one bullet.
            if (PresetControl.pc != null)
            {
                PackingPrest packing = PresetControl.pc.packing;
                if (packing != null && packing.Life > 0)
                {
                    if (GlobalManager.gameMode == GameMode.协作)
                    {
                        CreateBullets(packing);
                        return;
                    }
                    else if (packing.CampType == CampType)
                    {
                        CreateBullets(packing);
                        return;
                    }
                }
            }
            // Without a packing target, the game control picks a monster by this unit's
            // AttackStrategy and camp. The monster must be alive and marked as attackable.
            MonsterPreset monster = gameControl.GetTheMonster(AttackStrategy, CampType);
            if (monster != null && monster.Life > 0 && monster.IsAttacked)
            {
                CreateBullets(monster);
            }
        }
        /// <summary>
        /// 创建子弹，怪物受伤
        /// </summary>
        /// <param name="unit"></param>
        private void CreateBullets(Unit unit)
        {
            // Pre-attack abilities run before AttackForce is read in CriticalHit, so any change
            // they make to it applies to this bullet.
            executeAbility(TriggerScene.攻击前执行);
            BulletPreset bul = Instantiate(bulletPreset);
            // A named effect uses the bullet sprite of the same name at 100x100. Effect "005" also
            // spawns a bullet effect through EffectsController that ends at Time.time + 4 and
            // makes the bullet's own image fully transparent.
            if (AttackEffect != "")
            {
                if (AttackEffect == "005")
                {
                    EffectsController ec = EffectsController.ec;
                    if (ec != null)
                    {
                        bul.InitData();
                        ec.EstablishEffect(AttackEffect, bul, EffectGroupType.子弹特效, Time.time + 4f);
                        bul.image.color = new UnityEngine.Color(0, 0, 0, 0f);
                    }
                }
                bul.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
                // First throws if no bullet icon carries the AttackEffect name.
                bul.image.sprite = guic.bulletIcon.First(a => a.name == AttackEffect);
            }
            else
            {
                // With no effect, the default bullet is the small 17x17 sprite named "001".
                bul.GetComponent<RectTransform>().sizeDelta = new Vector2(17f, 17f);
                bul.image.sprite = guic.bulletIcon.First(a => a.name == "001");
            }
            // The bullet is parented under the bullet layer without keeping its world position,
            // then moved onto this unit's world position.
            bul.transform.SetParent(gameUIController.bulletLayer.transform, false);
            bul.transform.position = this.transform.position;
            // The bullet stores its source (injure) and its target, and flies at this unit's
            // BulletSpeed.
            bul.injure = this;
            bul.target = unit;
            bul.speed = BulletSpeed;
            CriticalHit(bul);
        }
        #endregion

        #region 暴击判定
        /// <summary>
        /// 暴击判断
        /// </summary>
        private void CriticalHit(BulletPreset bul)
        {
            if (CriticalHitProbability != 0)
            {
                // CriticalHitProbability is treated as a fraction and scaled to per-mille.
                // Random.Range with int arguments excludes the upper bound, so num is 1..1000. For
                // example, 0.25 gives 250, and a crit happens when num <= 250, which is 250 out of
                // 1000.
                float probab = CriticalHitProbability * 1000;//转化为千分比的概率数
                int num = UnityEngine.Random.Range(1, 1001);
                if (num <= probab)//暴击判定成功
                {
                    // Crit damage is truncated to an int: AttackForce 100 with CriticalHitHurt 1.5
                    // gives 150, and with 1.55 gives 155.
                    bul.hurt = (int)(AttackForce * CriticalHitHurt);
                    bul.isCrit = true;
                    return;
                }
            }
            // Zero probability or a failed roll gives the plain AttackForce.
            bul.hurt = AttackForce;
        }
        #endregion

        #region 元素周期
        private void FixedUpdate()
        {
            // Attacking, passive abilities, buffs and auto-casting all stop while the battle flag
            // is off, while isAttack is false, or while the unit is sealed.
            if (GlobalManager.BattleResult && isAttack && !isSeal)//攻击怪物
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so attackTime adds up
                // fixed-step time.
                attackTime += Time.deltaTime;
                // The timer goes back to 0 instead of carrying over the excess. With AttackSpeed
                // 1.0 and a 0.02 step, the unit attacks every 50 steps, and a step size that does
                // not divide AttackSpeed evenly slows attacks slightly.
                if (attackTime >= AttackSpeed) { attackTime = 0; AttackMonster(); }//攻速判定
                executeAbility(TriggerScene.被动触发);//被动技能执行
                buffUpdate();//buff周期
                AutomaticCasting();//自动施法
            }
            // Ends a looping or forced-end sound once its deadline from PlaySkillSoundEffect has
            // passed.
            if (isSound && Time.time > soundTime)
            {
                isSound = false;
                audioSource.Stop();
            }
            // Plays the queued continuation as a one-shot once the source is silent, then clears
            // the queue so it plays only once.
            if (isContinuation && !audioSource.isPlaying)
            {
                PlaySkillSoundEffect(skillSoundCategory, SkillSoundCategoryEffect.执行);
                isContinuation = false;
                skillSoundCategory = SkillSoundCategory.空;
            }
            // Cooldown overlays refresh on every step, even while the unit is not attacking or is
            // sealed.
            SkillCooldownDisplay();//技能CD展示
        }
        #endregion

        #region 精灵状态
        /// <summary>
        /// Applies a visual or network state to the unit. If elementSynthesis is not assigned,
        /// every state is ignored, including seal and interaction.
        /// </summary>
        public void StatusDisplay(ElementStatus elementStatus, int synthesisID = 0)
        {
            if (elementSynthesis == null) { return; }
            switch (elementStatus)
            {
                // Entering the synthesis state stores synthesisID; 未合成 resets it to 0.
                case ElementStatus.合成:
                    isSynthesis = true;
                    this.synthesisID = synthesisID;
                    elementSynthesis.gameObject.SetActive(true);
                    break;
                case ElementStatus.未合成:
                    isSynthesis = false;
                    this.synthesisID = 0;
                    elementSynthesis.gameObject.SetActive(false);
                    break;
                case ElementStatus.选择:
                    elementChoice.gameObject.SetActive(true);
                    break;
                case ElementStatus.未选择:
                    elementChoice.gameObject.SetActive(false);
                    break;
                // Seal and unseal go through the owner-then-others RPC pattern, so on non-owning
                // clients this call changes nothing until the owner's RPC arrives.
                case ElementStatus.封印:
                    if (rangerView.isMine)
                    {
                        ElementSeal();
                        rangerView.RPC("ElementSeal", CustomTarget.Othter);
                    }
                    break;
                case ElementStatus.未封印:
                    if (rangerView.isMine)
                    {
                        ElementUnSeal();
                        rangerView.RPC("ElementUnSeal", CustomTarget.Othter);
                    }
                    break;
                // The elementInteraction image marks a unit that cannot be used: 互动 hides it and
                // 未互动 shows it.
                case ElementStatus.互动:
                    elementInteraction.gameObject.SetActive(false);
                    break;
                case ElementStatus.未互动:
                    elementInteraction.gameObject.SetActive(true);
                    break;
            }
        }

        [RunRPC]
        public void ElementSeal()
        {
            // Setting isSeal makes FixedUpdate skip attacks, passive abilities, buffs and
            // auto-casting until ElementUnSeal clears it.
            isSeal = true;
            elementSeal.gameObject.SetActive(true);
        }
        [RunRPC]
        public void ElementUnSeal()
        {
            isSeal = false;
            elementSeal.gameObject.SetActive(false);
        }
        #endregion

        #region 元素展示
        /// <summary>
        /// 初始化显示
        /// </summary>
        public void InitialDisplay()
        {
            // The icon is looked up by name among the UI controller's element sprites; First
            // throws if none matches.
            if (!string.IsNullOrEmpty(Icon) && guic.spriteElement.Length > 0)
            {
                elementIcon.sprite = guic.spriteElement.First(a => a.name == Icon);
            }
            // All level and star markers are hidden first, so only the ones for the current
            // category and level are shown again.
            elementLevel.gameObject.SetActive(false);
            elementStarA.gameObject.SetActive(false);
            elementStarB.gameObject.SetActive(false);
            elementMax.gameObject.SetActive(false);
            // Element units show a level sprite named after Level, so Level 2 uses the sprite "2".
            // Tower units show one star at level 1, two stars at level 2 and the max marker at
            // level 3; any other level shows none.
            switch (UnitCategory)
            {
                case UnitCategory.元素:
                    elementLevel.gameObject.SetActive(true);
                    if (!string.IsNullOrEmpty(Icon) && guic.levelElement.Length > 0)
                    {
                        elementLevel.sprite = guic.levelElement.First(a => a.name == Level.ToString());
                    }
                    break;
                case UnitCategory.魔塔:
                    switch (Level)
                    {
                        case 1:
                            elementStarA.gameObject.SetActive(true);
                            break;
                        case 2:
                            elementStarA.gameObject.SetActive(true);
                            elementStarB.gameObject.SetActive(true);
                            break;
                        case 3:
                            elementMax.gameObject.SetActive(true);
                            break;
                    }
                    break;
            }
            // Initial-trigger abilities run only after the display is set up.
            executeAbility(TriggerScene.初始触发);
        }
        #endregion

        #region 精灵销毁
        /// <summary>
        /// 精灵销毁
        /// </summary>
        public void DestroyElement()
        {
            // The owner adds this unit's inheritance to the global totals before destroying it,
            // then destroys it locally and sends the destroy RPC to other clients.
            if (rangerView.isMine)
            {
                GetInheritanceDatas();
                DestroyElementRPC();
                rangerView.RPC("DestroyElementRPC", CustomTarget.Othter);
            }
        }

        [RunRPC]
        private void DestroyElementRPC()
        {
            print("移除精灵");
            // Nothing is removed or destroyed if the game control has no unit controller for this
            // camp.
            BasicsUnitController buc = gameControl.GetUnitController(this.CampType);
            if (buc != null)
            {
                // The unit is removed from its camp controller, its grid cell is released when it
                // has one, and then its networked view is destroyed.
                buc.RemElement(this);
                BattleGridPreset bgp = battleGridPreset;
                if (bgp != null)
                {
                    bgp.RemElement();
                }

                RangerHandle.RangerDestroy(rangerView);
            }
        }

        private void GetInheritanceDatas()
        {
            // Only units with a nonzero inherited attack contribute. A fresh InheritanceDatas
            // starts from the current global totals, adds this unit's ElfID and
            // AttackForceInheritAdd, and replaces the global object. For example, a global Attack
            // of 30 plus this unit's 20 becomes 50.
            if (AttackForceInheritAdd != 0)
            {
                InheritanceDatas iDatas = new InheritanceDatas();
                if (GlobalManager.inheritanceDatas != null)
                {
                    iDatas.ElfID = GlobalManager.inheritanceDatas.ElfID;
                    iDatas.Attack = GlobalManager.inheritanceDatas.Attack;
                }
                iDatas.ElfID += ElfID;
                iDatas.Attack += AttackForceInheritAdd;
                GlobalManager.inheritanceDatas = iDatas;
            }
        }

        public void SetInheritanceDatas()
        {

        }

        [RunRPC]
        private void SetInheritanceDatasRPC(object[] param)
        {
            // Replaces the inherited bonus rather than stacking it: the old bonus is removed, the
            // new one stored and then added. AttackForce 120 with bonus 20 and param 50 goes to
            // 100 and then to 150.
            AttackForce -= AttackForceInheritAdd;
            AttackForceInheritAdd = (int)param[0];
            AttackForce += AttackForceInheritAdd;
        }
        #endregion

        #region 技能CD展示
        /// <summary>
        /// 技能CD展示
        /// </summary>
        public void SkillCooldownDisplay()
        {
            //1.技能冷却
            //****目前只能展示第一或者第二个技能的属性，若超出两个技能属性则无法展示
            if (Abilitys != null && Abilitys.Count > 0)
            {
                // Both fills are reset and the special icon is hidden on each call, so only
                // abilities that qualify in this pass can set them again.
                elementCDA.fillAmount = 0; elementCDB.fillAmount = 0;
                elementSpecial.gameObject.SetActive(false);
                // Overlays are computed only for a unit placed on a grid cell; otherwise they stay
                // at the reset values.
                if (battleGridPreset != null)
                {
                    for (int i = 0; i < Abilitys.Count; i++)
                    {
                        float num = 0;
                        Ability ab = Abilitys[i];
                        // Abilities with CoolingCD 0 keep num at 0 and leave the fills alone.
                        if (ab.AbilityCategory.CoolingCD != 0)
                        {
                            // num starts at 1, meaning ready, and is replaced by a progress
                            // fraction only while TotalObtainCoolingResults reports false.
                            num = 1;
                            if (!ab.TotalObtainCoolingResults())
                            {
                                switch (ab.AbilityCategory.AbilityCoolingType)
                                {
                                    case AbilityCoolingType.私有冷却:
                                        // A private cooldown fills by elapsed time: 2 seconds
                                        // after release with CoolingTime 8 gives 0.25.
                                        num = (Time.time - ab.ReleaseTime) / ab.CoolingTime;
                                        break;
                                    case AbilityCoolingType.公有冷却:
                                        // A public cooldown is shared by the camp controller in
                                        // the PublicCD slot. Its fill is the part of the base time
                                        // already used, so a base of 10 with 4 left gives 0.6.
                                        BasicsUnitController buc = PresetControl.pc.gc.GetUnitController(CampType);
                                        float f = buc.AbilityCoolingTimeBases[ab.AbilityCategory.PublicCD];
                                        num = (f - buc.AbilityCoolingTimes[ab.AbilityCategory.PublicCD]) / f;
                                        break;
                                }
                            }
                            // Only the abilities at index 0 and 1 have overlay images; any further
                            // ability is not shown.
                            switch (i)
                            {
                                case 0:
                                    elementCDA.fillAmount = num;
                                    break;
                                case 1:
                                    elementCDB.fillAmount = num;
                                    break;
                            }
                        }
                        // The special icon lights up when an ability asks for a ready tip and its
                        // fill is exactly 1.
                        if (ab.AbilityCategory.CoolingTips != 0 && num == 1)
                        {
                            elementSpecial.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        #endregion

        #region 自动施法
        public bool AutoDisplay()
        {
            // Returns true as soon as any ability can be released actively, and false for none or
            // an empty list.
            foreach (Ability ab in Abilitys)
            {
                if (ab.AbilityCategory.TriggerScene.Contains(TriggerScene.主动释放触发))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 自动施法
        /// </summary>
        public void AutomaticCasting()
        {
            // Runs every fixed step while attacking. ReleaseInitiativeSkills executes all
            // active-trigger abilities and sends an RPC only on the owner, so several ready
            // abilities in one pass can trigger that release more than once.
            if (isAutomaticCasting)
            {
                foreach (Ability ab in Abilitys)
                {
                    //判断是否有可以手动释放的技能
                    if (ab.AbilityCategory.TriggerScene.Contains(TriggerScene.主动释放触发))
                    {
                        //判断冷却时间是否完毕
                        if (ab.TotalObtainCoolingResults())
                        {
                            // An active ability that is off cooldown is released according to its
                            // AutoReleaseType.
                            switch (ab.AbilityCategory.AutoReleaseType)
                            {
                                case AutoReleaseType.默认施法:
                                    ReleaseInitiativeSkills();
                                    break;
                                case AutoReleaseType.锁定施法:
                                    //幻化
                                    if (ab.AbilityCategoryID == 49)
                                    {
                                        // Ability 49 is released only when at least 10 seconds
                                        // have passed since PresetControl's castTimeWill.
                                        if (Time.time - PresetControl.pc.castTimeWill >= 10)
                                        {
                                            ReleaseInitiativeSkills();
                                        }
                                    }
                                    //法则之墙
                                    if (ab.AbilityCategoryID == 25)
                                    {
                                        // Ability 25 is released only while PresetControl holds no
                                        // lawWallST; any other ability ID of this type is never
                                        // auto-released.
                                        if (PresetControl.pc.lawWallST == null)
                                        {
                                            ReleaseInitiativeSkills();
                                        }
                                    }
                                    break;
                                case AutoReleaseType.拐角施法:
                                    // The current formation picks the set of corner cells. A
                                    // formation not listed leaves the set empty, so nothing is
                                    // cast.
                                    int[] cas1 = new int[0];
                                    switch (GlobalManager.PlayerGameFormation)
                                    {
                                        case GameFormation.方阵:
                                            cas1 = Consts.SQUARE_CORNER_CASTING; break;
                                        case GameFormation.犄角阵:
                                            cas1 = Consts.HORN_CORNER_CASTING; break;
                                        case GameFormation.山型阵:
                                            cas1 = Consts.MOUNTAIN_CORNER_CASTING; break;
                                    }
                                    // The ability fires when the leading monster's cell index is
                                    // in the corner set; -1 from an empty field never matches.
                                    int mFront1 = GetMonsterFront();
                                    if (cas1.Contains(mFront1))
                                    {
                                        ReleaseInitiativeSkills();
                                    }
                                    break;
                                case AutoReleaseType.终点施法:
                                    // Fires only when the leading monster is on the cell whose
                                    // index is 27.
                                    if (GetMonsterFront() == 27)
                                    {
                                        ReleaseInitiativeSkills();
                                    }
                                    break;
                                case AutoReleaseType.终点锁定:
                                    // Same check as 终点施法, but skipped while PresetControl already
                                    // has a curtPortal.
                                    if (PresetControl.pc.curtPortal == null)
                                    {
                                        if (GetMonsterFront() == 27)
                                        {
                                            ReleaseInitiativeSkills();
                                        }
                                    }
                                    break;
                                case AutoReleaseType.节点施法:
                                    // Works like corner casting but uses the formation's node
                                    // cells.
                                    int[] cas2 = new int[0];
                                    switch (GlobalManager.PlayerGameFormation)
                                    {
                                        case GameFormation.方阵:
                                            cas2 = Consts.SQUARE_NODE_CASTING; break;
                                        case GameFormation.犄角阵:
                                            cas2 = Consts.HORN_NODE_CASTING; break;
                                        case GameFormation.山型阵:
                                            cas2 = Consts.MOUNTAIN_NODE_CASTING; break;
                                    }
                                    int mFront2 = GetMonsterFront();
                                    if (cas2.Contains(mFront2))
                                    {
                                        ReleaseInitiativeSkills();
                                    }
                                    break;
                                case AutoReleaseType.节点锁定:
                                    // Node casting, blocked while a curtBoulder exists.
                                    if (PresetControl.pc.curtBoulder == null)
                                    {
                                        int[] cas3 = new int[0];
                                        switch (GlobalManager.PlayerGameFormation)
                                        {
                                            case GameFormation.方阵:
                                                cas3 = Consts.SQUARE_NODE_CASTING; break;
                                            case GameFormation.犄角阵:
                                                cas3 = Consts.HORN_NODE_CASTING; break;
                                            case GameFormation.山型阵:
                                                cas3 = Consts.MOUNTAIN_NODE_CASTING; break;
                                        }
                                        int mFront3 = GetMonsterFront();
                                        if (cas3.Contains(mFront3))
                                        {
                                            ReleaseInitiativeSkills();
                                        }
                                    }
                                    break;
                                case AutoReleaseType.拐角锁定:
                                    // Corner casting, blocked while a curtQi exists.
                                    if (PresetControl.pc.curtQi == null)
                                    {
                                        int[] cas4 = new int[0];
                                        switch (GlobalManager.PlayerGameFormation)
                                        {
                                            case GameFormation.方阵:
                                                cas4 = Consts.SQUARE_CORNER_CASTING; break;
                                            case GameFormation.犄角阵:
                                                cas4 = Consts.HORN_CORNER_CASTING; break;
                                            case GameFormation.山型阵:
                                                cas4 = Consts.MOUNTAIN_CORNER_CASTING; break;
                                        }
                                        int mFron4 = GetMonsterFront();
                                        if (cas4.Contains(mFron4))
                                        {
                                            ReleaseInitiativeSkills();
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 得到怪物前进位置
        /// </summary>
        /// <returns></returns>
        private int GetMonsterFront()
        {
            // Finds the live monster with the highest step; on ties the earlier one wins because
            // the comparison is strict. With steps 3 (dead), 5 and 2, front is 1 and path is 5.
            List<MonsterPreset> monsters = gameControl.GetMonsterCollection(CampType, false);
            if (monsters != null && monsters.Count > 0)
            {
                int front = 0;
                int path = 0;
                for (int i = 0; i < monsters.Count; i++)
                {
                    MonsterPreset mp = monsters[i];
                    if (mp.Life > 0)
                    {
                        if (path < mp.step)
                        {
                            path = mp.step;
                            front = i;
                        }
                    }
                }
                // If no monster is alive or all steps are 0, front and path stay 0, so the first
                // monster's first route cell is used.
                MonsterPreset mfront = monsters[front];
                if (mfront!=null)
                {
                    // The route entry at index step must carry a BattleGridPreset; otherwise the
                    // method returns -1.
                    BattleGridPreset bgp = mfront.route[path].GetComponent<BattleGridPreset>();
                    if (bgp != null)
                    {
                        // latticeID is turned into a zero-based index, so latticeID 28 gives 27.
                        return bgp.latticeID - 1;
                    };
                }
            }
            return -1;
        }
        #endregion
    }
}
