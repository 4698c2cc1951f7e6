/*
 * Holds the stats and runtime state shared by towers and monsters, and applies the game's buff,
 * ability and damage rules to them. Towers are filled by ElemSetData and monsters by
 * MonsterSetData; both reset derived stats through InitData and then read table rows from
 * GameData. Towers then get spirit-upgrade bonuses according to their camp. Each frame, buffUpdate
 * starts, repeats and ends the buffs that addBuff accepted, and addBuff's rules decide whether a
 * new buff stacks, refreshes, replaces a weaker one or is dropped. Damage comes in through
 * physicsAttack or magicAttack, where this unit is the target and the Unit argument is the
 * attacker; death and health-bar updates are virtual hooks for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using RangerNet;

public class Unit : RangerMonoBehaviour
{
    public int ID { get; set; }
    public string Title { get; set; }/** 实体名称*/
    public string Icon { get; set; }/**实体图标 */
    public int[] ElementSystem { get; set; }/**元素系统 */
    public int ElfID { get; set; }
    public int ElfGroupID { get; set; }
    public int[] SameGroupIDS { get; set; }//同组的id
    public int Level { get; set; }
    
    public int BulletSpeed { get; set; }/**子弹移动速度 */
    public AttackStrategy AttackStrategy { get; set; }/**攻击策略 */
    public CampType CampType { get; set; }/**阵营 */
    public CampType KillCampType { get; set; }/**击杀阵营 */
    public UnitCategory UnitCategory { get; set; }/**单位类别 */
    public string AttackEffect { get; set; }/**攻击动画名 */
    
    
    private long life;
    public long Life { get { return life; } set { life = value; } }/**气血 */
    /// <summary>
    /// For monsters this is the table life scaled by difficulty, and Life starts equal to it.
    /// </summary>
    public long LifeBase { get; set; }/**气血基数 */
    public int LifeAddition { get; set; }/**气血加成 */

    public int AttackForce { get; set; }/**攻击力 */
    public int AttackForceBase { get; set; }/**攻击力基数 */
    public int AttackForceScrollAdd { get; set; }/**法术攻击力加成*/
    public int AttackForceGroundAdd { get; set; }/**地形攻击力加成*/

    public int AttackForceInheritAdd { get; set; }/**继承攻击力加成*/
    public int AttackForceSkillAdd { get; set; }/**技能攻击力加成*/

   
    
    
    public int Defense { get; set; }/**物理防御*/
    public int DefenseBase { get; set; }/**物理防御基数*/

    public int MagicResistance { get; set; }/**法术抗性*/
    public int MagicResistanceBase { get; set; }/**法术抗性基数*/

    public int AttackRange { get; set; }/**攻击范围 */
    public float AttackSpeedMagAdd { get; set; }/**攻击速度倍数加成 */
    public double AttackSpeed { get; set; }/**攻击速度 */
    public double AttackSpeedBase { get; set; }/**攻击速度基数 */
    public int MoveSpeed { get; set; }/**移动速度 */
    public int MoveSpeedBase { get; set; }/**移动速度基数 */
    public int AttackCount { get; set; }/**攻击次数 */
    public int AttackCountBase { get; set; }/**攻击次数基数 */
    public int[] AbilityIds { get; set; }/**技能ID集合 */
    public List<Ability> Abilitys { get; set; }/**技能集合 */
    public int MonsterAbilityId { get; set; }/**技能ID */
    public MonsterAbility MonsterAbility { get; set; }/**技能 */
    public int[] ScrollAbilitieIds { get; set; }/**法术技能ID集合 */
    public List<ScrollAbility> ScrollAbilities { get; set; }/**法术技能集合 */
    public long TotalDamage { get; set; }/**累计造成伤害 */
    public float CreationTime { get; set; }/**创建时间 */
    public string AbilityAvailableIcon { get; set; }/**可释放技能图标 */

    public List<BuffDisplayPreset> buffDisplayPresets { get; set; }/**跟随API对象的buff/debuff集合 */
    public List<EffectPreset> effectPresets { get; set; }/**跟随实体对象的特效集合*/
    /// <summary>
    /// A buff enters this list through addBuff but only takes effect on the next buffUpdate, which
    /// runs its first execute.
    /// </summary>
    public List<Buff> Buffs = new List<Buff>();/**增益BUFF */
    public List<Buff> DeBuffs = new List<Buff>();/**减益BUFF */
    public int[] DebuffImmunes { get; set; }/**减益免疫 */

    /// <summary>
    /// Units start able to walk and able to be attacked, and without damage immunity.
    /// </summary>
    private bool isWalk = true;/** 可以行走 */
    public bool IsWalk { get { return isWalk; } set { isWalk = value; } }

    private bool isInjuryFree = false;/**伤害免疫 */
    private bool isAttacked = true;/**可以被攻击 */

    public bool IsInjuryFree { get { return isInjuryFree; } set { isInjuryFree = value; } }
    public bool IsAttacked { get { return isAttacked; } set { isAttacked = value; } }
    /// <summary>
    /// A flat fraction of incoming physical force that is added as extra damage; for example, 0.1
    /// adds 10 to a hit of 100.
    /// </summary>
    public float AddInjury { get; set; }/**伤害加成 */
    
    public float BuffAddInjury { get; set; }/**BUFF伤害加成 */
    public float GroundAddInjury { get; set; }/**地形伤害加成 */
    
    /// <summary>
    /// One extra-damage fraction per element-system index (0–5). physicsAttack reads it using the
    /// attacker's ElementSystem values, and InitData sets it to six zeros.
    /// </summary>
    public float[] AddInjurys { get; set; }/**按照元素系统的伤害加成 */

    /// <summary>
    /// InitData starts these at 0 and 2.5, and spirit upgrades add to them.
    /// </summary>
    public float CriticalHitProbability { get; set; }/**暴击几率*/
    public float CriticalHitHurt { get; set; }/**暴击伤害*/
    /// <summary>
    /// Meant to be called repeatedly and compares Time.time with each buff's EndTime.
    /// isFirstExecute marks that execute has already run, so removeFrom undoes only effects that
    /// were actually applied.
    /// </summary>
    public void buffUpdate()
    {
        for (var i = 0; i < Buffs.Count; i++)
        {
            var buff = Buffs[i];
            // A buff whose EndTime has already passed when it is first seen is dropped without
            // ever running execute or removeFrom.
            if (Time.time >= buff.EndTime)
            {
                //持续结束时
                if (buff.isFirstExecute)
                {
                    buff.removeFrom(this);
                }

                Buffs.Remove(buff);
                i--;
            }
            else
            {
                if (!buff.isFirstExecute)
                {
                    //第一次执行
                    buff.execute(this);
                    // Setting LastExecuteTime here starts the interval clock, so the first
                    // periodic tick comes one IntervalTime after the first execute.
                    buff.isFirstExecute = true;
                    buff.LastExecuteTime = Time.time;
                }

                //这里是：定时执行执行
                if (buff.ExecuteCategory == ExecuteCategory.周期 && Time.time - buff.LastExecuteTime > buff.IntervalTime)
                {
                    // Periodic buffs tick once strictly more than IntervalTime seconds have
                    // passed. For example, with IntervalTime 1 and the last run at 10.0, a frame
                    // at 11.02 ticks and resets the clock to 11.02, so the frame overshoot carries
                    // into the next interval.
                    buff.executeInterval(this);
                    buff.LastExecuteTime = Time.time;
                }
            }
        }
    }
    /**添加BUFF*/
    public void addBuff(Buff buff)
    {
        // A buff without an Ability skips every rule and is appended. Otherwise the rules below
        // are tried in order, and the first one that finds a match ends the call, so their order
        // decides the outcome.
        if (buff.Ability != null)
        {
            // Stacking: the first buff with the same AbilityCategoryID gains a layer and extends
            // its EndTime by its own DurationTime, and the new buff is discarded. For example,
            // addLayer 2 of max 3 with EndTime 20 and duration 5 becomes layer 3 ending at 25.
            // Once the max is reached, further copies change nothing.
            if (buff.addLayerMax != 1)
            {
                //叠加buff
                foreach (var buffItem in Buffs)
                {
                    if (buffItem.Ability != null && buffItem.Ability.AbilityCategoryID == buff.Ability.AbilityCategoryID)
                    {
                        if (buffItem.addLayer < buffItem.addLayerMax)
                        {
                            buffItem.addLayer++;
                            buffItem.EndTime = buffItem.EndTime + buffItem.DurationTime;
                        }
                        return;
                    }
                }
            }

            // Refresh: the existing buff keeps its value and layers and takes only its timing from
            // the new buff, which is then discarded.
            if (buff.refreshBuffTime == 1)
            {
                //替换
                foreach (var buffItem in Buffs)
                {
                    if (buffItem.Ability != null && buffItem.Ability.AbilityCategoryID == buff.Ability.AbilityCategoryID)
                    {
                        RefreshBuffTime(buffItem, buff);
                        return;
                    }
                }
            }


            //同类型buff 前提:可叠加
            if (SuperposableBuff(buff))
            {
                // For categories other than slow and the two vulnerability kinds, a buff from the
                // same Ability instance in the same category is ignored. A different ability of
                // the same category is still added.
                foreach (var buffItem in Buffs)
                {
                    if (buffItem.Ability != null && buffItem.buffCategory == buff.buffCategory &&
                        buffItem.Ability == buff.Ability)
                    {
                        return;
                    }
                }
            }

            //前提:高者生效
            if (Maximum(buff))
            {
                // Vulnerability: only the stronger buff per AbilityCategoryID is kept. If the
                // existing value is 0.2, a new 0.3 replaces it, while a new 0.2 or lower is
                // dropped. Returning right after the swap stops the foreach from going on over the
                // changed list.
                foreach (var buffItem in Buffs)
                {
                    if (buffItem.Ability != null && buffItem.Ability.AbilityCategoryID == buff.Ability.AbilityCategoryID)
                    {
                        if (buff.value > buffItem.value)
                        {
                            if (buffItem.isFirstExecute)
                            {
                                buffItem.removeFrom(this);
                            }
                            Buffs.Remove(buffItem);
                            Buffs.Add(buff);
                        }
                        return;
                    }
                }
            }

            //同类buff 高者生效
            if (buff.buffCategory == BuffCategory.减速)
            {
                // Slow: the new buff is compared with the first slow buff in the list, whatever
                // its source, and whichever value is higher stays.
                foreach (Buff buffItem in Buffs)
                {
                    if (buffItem.buffCategory == BuffCategory.减速)
                    {
                        if (buff.value > buffItem.value)
                        {
                            if (buffItem.isFirstExecute)
                            {
                                buffItem.removeFrom(this);
                            }
                            Buffs.Remove(buffItem);
                            Buffs.Add(buff);
                        }
                        return;
                    }
                }
            }
            //光环，不能叠加
            if (buff.Ability.AbilityCategory.SkillReleaseCategory == SkillReleaseCategory.光环)
            {
                // Aura: while one buff of this ability category is present, another one of the
                // same category is ignored.
                foreach (var buffItem in Buffs)
                {
                    if (buffItem.Ability != null && buffItem.Ability.AbilityCategoryID == buff.Ability.AbilityCategoryID)
                    {
                        return;
                    }
                }
            }
        }
        Buffs.Add(buff);
    }
    /// <summary>
    /// Returns false for slow and both vulnerability categories; it only gates the same-ability
    /// duplicate check in addBuff.
    /// </summary>
    private bool SuperposableBuff(Buff buff)
    {
        if (buff.buffCategory == BuffCategory.减速 || buff.buffCategory == BuffCategory.易伤 || buff.buffCategory == BuffCategory.易伤元素)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns true for the two vulnerability categories, which selects the rule that keeps only
    /// the higher value.
    /// </summary>
    private bool Maximum(Buff buff)
    {
        if (buff.buffCategory == BuffCategory.易伤 || buff.buffCategory == BuffCategory.易伤元素)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Copies only duration and end time; buffA's layers and value stay as they are.
    /// </summary>
    private void RefreshBuffTime(Buff buffA, Buff buffB)
    {
        buffA.DurationTime = buffB.DurationTime;
        buffA.EndTime = buffB.EndTime;
    }
    /// <summary>
    /// Fires a boss skill at most once per step number. step must be in the release list for the
    /// current formation and not yet in MonsterAbility.ReleaseID. For example, with the list {3,6},
    /// step 3 fires and is recorded, a second call with 3 does nothing, and step 4 never matches.
    /// </summary>
    public void executeAbilityMonster(int step)
    {
        if (MonsterAbility != null)
        {
            int[] ReleaseID = new int[0];
            switch (CampType)
            {
                case CampType.玩家:
                    ReleaseID = GetReleaseID(GlobalManager.PlayerGameFormation);
                    
                    if (ReleaseID != null && ReleaseID.Length > 0 && ReleaseID.Contains(step) && !MonsterAbility.ReleaseID.Contains(step))
                    {
                       
                        MonsterPreset monster = GetComponent<MonsterPreset>();
                        if (monster != null)
                        {
                            // Only the player-camp branch sends the ExecutiveNotice RPC to the
                            // other side.
                            RangerNetwork.SendGlobalRPC("ExecutiveNotice", CustomTarget.Othter);
                            monster.SkillCastingNotice(MonsterAbility.Executive, MonsterAbility.Icon);
                        }
                        // The step is recorded even when no MonsterPreset is attached, so it is
                        // never retried.
                        MonsterAbility.ReleaseID.Add(step);
                    }
                    break;
                case CampType.电脑:
                    // Computer-camp bosses cast only in single-player mode; in any other mode
                    // nothing happens.
                    if (GlobalManager.networkingStatus == NetworkingStatus.未联网)
                    {
                        ReleaseID = GetReleaseID(GlobalManager.RivalGameFormation);
                        if (ReleaseID != null && ReleaseID.Length > 0 && ReleaseID.Contains(step) && !MonsterAbility.ReleaseID.Contains(step))
                        {
                            MonsterPreset monster = GetComponent<MonsterPreset>();
                            if (monster != null)
                            {
                                monster.SkillCastingNotice(MonsterAbility.Executive, MonsterAbility.Icon);
                            }
                            MonsterAbility.ReleaseID.Add(step);
                        }
                    }
                    break;
                default:
                   
                    break;
            }  
        }
    }
    public int[] GetReleaseID(GameFormation gameFormation)
    {
        // Cooperative mode uses CollaborativeReleaseID whatever the formation. An unlisted
        // formation returns an empty array, so no step matches.
        if (GlobalManager.gameMode == GameMode.协作) {
            return MonsterAbility.CollaborativeReleaseID;
        }
        switch (gameFormation)
        {
            case GameFormation.方阵:
                return MonsterAbility.MatrixsReleaseID;
            case GameFormation.犄角阵:
                return MonsterAbility.HornReleaseID;
            case GameFormation.山型阵:
                return MonsterAbility.MountainReleaseID;
            default:
                return new int[0];

        }
    }
    /// <summary>
    /// Runs every ability whose trigger scenes include the given scene, in list order.
    /// </summary>
    public void executeAbility(TriggerScene triggerScene)
    {
        if (Abilitys != null)
        {
            foreach (var ability in Abilitys)
            {
                if (ability.AbilityCategory.TriggerScene.Contains(triggerScene))
                    ability.Executive();

            }
        }
    }

    //子弹击中执行
    public void executeAbility(Unit target)
    {
        if (Abilitys != null)
        {
            foreach (var ability in Abilitys)
            {
                if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.子弹击中触发))
                    ability.Executive(target);
            }
        }
    }

    //移除时触发
    public void executeRemove()
    {
        if (Abilitys != null)
        {
            foreach (var ability in Abilitys)
            {
                if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.塔移除时触发))
                    ability.RemoveExecutive();
            }
        }
    }
    //伤害前调用
    public int executeHurt(Unit target,int hurt)
    {
        if (Abilitys != null)
        {
            foreach (var ability in Abilitys)
            {
                // Only the first matching ability runs and its result is returned, so later
                // matches are never consulted. The result is 0 when Abilitys is null or nothing
                // matches.
                if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.伤害前执行))
                    return ability.ExecuteHurt(target, hurt);
            }
        }
        return 0;
    }
    //暴击调用
    public void executeCritical(Unit unit)
    {
        if (Abilitys != null)
        {
            foreach (var ability in Abilitys)
            {
                if (ability.AbilityCategory.TriggerScene.Contains(TriggerScene.暴击时执行))
                    ability.ExecuteCritical(unit);
            }
        }
    }
    //子弹击中调用
    public void executeBuff(int count)
    {
        // Every buff whose ExecuteCategory is 子弹击中时执行 runs execute(count) on each call.
        if (Buffs != null)
        {
            foreach (var buff in Buffs)
            {
                if (buff.ExecuteCategory == ExecuteCategory.子弹击中时执行)
                {
                    buff.execute(count);
                }
            }
        }
    }
    //魔法攻击
    public void magicAttack(int force, Unit unit)
    {
        // Damage is scaled by 1 − 0.06·MR / (1 + 0.06·|MR|) and truncated. With MR 10 this is
        // 0.6/1.6 = 0.375, so force 100 deals 62; MR 0 deals the full force; MR −10 deals 137.
        // Unlike physicsAttack, it does not credit the attacker's TotalDamage, refresh the health
        // bar or route through shared damage.
        int forces = (int)((1 - ((this.MagicResistance ) * 0.06) / (1 + Mathf.Abs((float)this.MagicResistance ) * 0.06)) * force);
        Life -= forces;
        if (life <= 0)
        {
            deathDestruction();
        }
    }
    //死亡毁灭
    public virtual void deathDestruction()
    {
       
    }
    /// <summary>
    /// This unit is the target and unit is the attacker. unit must be non-null, because its
    /// ElementSystem is read first. For example, force 100 from an attacker with ElementSystem {1},
    /// with AddInjurys[1] 0.2 and AddInjury 0.1, gives 100 + 20 + 10 = 130.
    /// </summary>
    public void physicsAttack(int force, Unit unit,bool Critical=false)
    {
        int bonus = 0;
        foreach (int item in unit.ElementSystem)
        {
            // The attacker's element values index a six-slot array, so they must lie in 0–5.
            bonus += (int)(force * AddInjurys[item]);
        }
        bonus += (int)(AddInjury * force);
        int forces = force + bonus;
        // The total is scaled by the mode's ad-bonus value, unboxed as a float, and truncated; for
        // example, 130 × 1.5 = 195.
        forces = (int)(forces * (float)GlobalManager.GetReplicaModeData(ModeDataCategory.广告加成));
        // When shared damage handled the hit, nothing below runs, including the crit display and
        // this unit's own loss of life.
        if (SpecialExecutionAttack(forces, unit) == false) {
            if (Critical)
            {
                PresetControl.pc.EstablishCritDisplay(this, forces.ToString());
            }
            Life -= forces;
            if (unit != null)
            {
                unit.TotalDamage += forces;
            }
            if (life <= 0)
            {
                deathDestruction();
            }
            //血量改变
            BloodStripeChanges();
        }
    }
    //血量改变
    public virtual void BloodStripeChanges()
    {
        
    }
    /// <summary>
    /// Looks up the controller for the attacker's camp. When its sameDestiny flag is set and that
    /// camp's monster collection is not empty, every monster there takes the full hurt rather than
    /// a share. For example, three monsters and hurt 50 means each loses 50 and the attacker's
    /// TotalDamage rises by 150. Returning true tells physicsAttack to skip its own subtraction, so
    /// this unit is hit only if it is in that collection.
    /// </summary>
    public bool SpecialExecutionAttack(int hurt, Unit unit)
    {
        BasicsUnitController unitController = PresetControl.pc.gc.GetUnitController(unit.CampType);
        if (unitController != null && unitController.sameDestiny) {
            List<MonsterPreset> mps = PresetControl.pc.gc.GetMonsterCollection(unit.CampType);
            if (mps != null && mps.Count > 0) {
                foreach (var item in mps)
                {
                    item.Life -= hurt;
                    if (unit != null)
                    {
                        unit.TotalDamage += hurt;
                    }
                    if (item.life <= 0)
                    {
                        item.deathDestruction();
                    }
                    item.BloodStripeChanges();
                }
                return true;
            }
        }
        return false;
    }
    //始化塔属性
    public void ElemSetData(int ID, CampType campType = CampType.玩家)
    {
        // InitData runs before the stats are read because it resets the crit values that the later
        // spirit bonus adds to.
        ElementData elementData = GameData.getSingleData<ElementData>(ID);
        this.ID = elementData.ID;
        InitData();
        ElfID = elementData.ElfID;
        Title = elementData.Title;/** 实体名称*/
        Icon = elementData.Icon;/**实体图标 */
        AbilityAvailableIcon = elementData.AbilityAvailableIcon;
        ElementSystem = elementData.ElementSystem;/**元素系统 */
        // Element 0 marks a plain element, which gets all its abilities. Otherwise it is a tower
        // that keeps only the first ability unless the user has unlocked the skill for its ElfID,
        // so AbilityIds needs at least one entry.
        if (elementData.Element == 0)
        {
            AbilityIds = elementData.AbilityIds;
            UnitCategory = UnitCategory.元素;
        }
        else
        {
            UnitCategory = UnitCategory.魔塔;
            ElfGroupID = elementData.ElfGroupID;
            SameGroupIDS = elementData.SameGroupIDS;
            AbilityIds = new int[1] { elementData.AbilityIds[0] };
            UserData userData = GlobalManager.getUserData();
            if (userData != null)
            {
                if (userData.UnlockSkill(elementData.ElfID))
                {
                    AbilityIds = elementData.AbilityIds;
                }
            }
        }
        Level = elementData.Level;//等级
        AttackForce = elementData.Attack;/**攻击力 */
        AttackForceBase = elementData.Attack;/**攻击力基数 */
        BulletSpeed = elementData.BulletSpeed;/**子弹移动速度 */
        AttackSpeed = elementData.AttackSpeed;/**攻击速度 */
        AttackSpeedBase = elementData.AttackSpeed;/**攻击速度基数 */
        AttackStrategy = elementData.AttackStrategy;/**攻击策略 */
        Abilitys = new List<Ability>();
        if (AbilityIds != null)
        {
            foreach (var item in AbilityIds)
            {
                // Each ID must resolve, since the result is used without a null check. The ability
                // gets this unit as ReleaseUnit.
                Ability Ability = Ability.getSingle(item);
                Ability.ReleaseUnit = this;
                Abilitys.Add(Ability);
            }
        }
        // Only the player and computer camps get spirit bonuses.
        switch (campType)
        {
            case CampType.玩家:
                DataModificationPlayer(elementData.ElfID);
                break;
            case CampType.电脑:
                DataModificationEnemy(elementData.ElfID);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Resets crit values, flat attack bonuses, the attack-speed multiplier, defenses, effect
    /// lists, AddInjurys (six zeros) and DebuffImmunes {1,3}. It leaves Life, attack force, Buffs
    /// and AddInjury untouched.
    /// </summary>
    public void InitData()
    {
        CriticalHitProbability = 0f;/**暴击几率*/
        CriticalHitHurt = 2.5f;/**暴击伤害*/
       
        AttackForceScrollAdd = 0;/**法术攻击力*/
        AttackForceGroundAdd = 0;/**地形攻击力*/
        AttackSpeedMagAdd = 1f;/**攻击速度倍数加成 */
        Defense = 0;
        MagicResistance = 0;
        AttackEffect = "";/**攻击动画名 */
        CreationTime = Time.time;/**创建时间 */
        buffDisplayPresets = new List<BuffDisplayPreset>();/**跟随API对象的buff/debuff集合 */
        effectPresets = new List<EffectPreset>();/**跟随实体对象的特效集合*/
        AddInjurys = new float[6];/**按照元素系统的伤害加成 */
        DebuffImmunes = new int[2] { 1, 3 };/**减益免疫 */
    }
    //玩家精灵属性影响
    public void DataModificationPlayer(int ID)
    {
        // ID 0 means no spirit. The stats stay unchanged when there is no user data, no bonus
        // entry or no upgrade row for its level.
        if (ID != 0)
        {
            UserData userData = GlobalManager.getUserData();
            if (userData != null)
            {
                SpiritBonus SpiritBonus = userData.GetSpiritBonusSetData(ID);
                if (SpiritBonus != null)
                {
                    SpriteUpgradeData spriteUpgradeData = GameData.getSingleData<SpriteUpgradeData>(SpiritBonus.Level);
                    if (spriteUpgradeData == null)
                        return;
                    // For example, Attack 50 with AttackPower 0.2 becomes 50 + 10 = 60, and
                    // AttackSpeed 0.8 with an upgrade of 0.1 becomes 0.7. The base and current
                    // values are set together.
                    int attackForce = AttackForce + (int)(AttackForce * spriteUpgradeData.AttackPower);
                    AttackForce = attackForce;
                    AttackForceBase = attackForce;
                    double attackSpeed = AttackSpeed - spriteUpgradeData.AttackSpeed;
                    AttackSpeed = attackSpeed;
                    AttackSpeedBase = attackSpeed;
                    CriticalHitProbability = CriticalHitProbability + spriteUpgradeData.CriticalHitRate;
                    CriticalHitHurt = CriticalHitHurt + spriteUpgradeData.CriticalHitDamage;
                }
            }
        }
    }
    //电脑精灵属性影响
    public void DataModificationEnemy(int ID)
    {
        // Same formula as for the player, but the bonus comes from GlobalManager instead of the
        // user's data.
        if (ID != 0)
        {
            SpiritBonus SpiritBonus = GlobalManager.GetSpiritBonusSetData(ID);
            if (SpiritBonus != null)
            {
                SpriteUpgradeData spriteUpgradeData = GameData.getSingleData<SpriteUpgradeData>(SpiritBonus.Level);
                if (spriteUpgradeData == null)
                    return;
                int attackForce = AttackForce + (int)(AttackForce * spriteUpgradeData.AttackPower);
                AttackForce = attackForce;
                AttackForceBase = attackForce;
                double attackSpeed = AttackSpeed - spriteUpgradeData.AttackSpeed;
                AttackSpeed = attackSpeed;
                AttackSpeedBase = attackSpeed;
                CriticalHitProbability = CriticalHitProbability + spriteUpgradeData.CriticalHitRate;
                CriticalHitHurt = CriticalHitHurt + spriteUpgradeData.CriticalHitDamage;
            }
        }
    }
    /**初始化怪属性*/
    public void MonsterSetData(int ID, UnitCategory unitCategory, int BossID)
    {
        // With BossID 0 a default BossData is kept, so the boss icon and ability come from its
        // defaults.
        MonsterData monsterData = GameData.getSingleData<MonsterData>(ID);
       BossData bossData = new BossData();
       if (BossID != 0) {
            bossData = GameData.getSingleData<BossData>(BossID);
        }
        this.ID = monsterData.ID;
        InitData();
        this.UnitCategory = unitCategory;
        

        // The difficulty falls back to 1 when the mode gives null, and it is unboxed as a float.
        object ModeDifficulty = GlobalManager.GetReplicaModeData(ModeDataCategory.游戏难度);
        if (ModeDifficulty == null) {
            ModeDifficulty = 1f;
        }
        
        switch (unitCategory)
        {
            // Index 0 is life and index 1 is move speed. For example, Freak[0] 200 at difficulty
            // 1.5 gives LifeBase 300, truncated to long; Life and MoveSpeed start at their base
            // values.
            case UnitCategory.喽啰:
                Icon = "001";
                LifeBase = (long)(monsterData.Freak[0] * (float)ModeDifficulty);
                MoveSpeedBase = monsterData.Freak[1];
                Life = LifeBase;
                MoveSpeed = MoveSpeedBase;
                break;
            case UnitCategory.精英:
                Icon = "002";
                LifeBase = (long)(monsterData.Elite[0]*(float)ModeDifficulty);
                MoveSpeedBase = monsterData.Elite[1];
                Life = LifeBase;
                MoveSpeed = MoveSpeedBase;
             
                break;
            case UnitCategory.首领:
   
                Icon = bossData.Icon;
                LifeBase = (long)(monsterData.Boss[0] * (float)ModeDifficulty);
                MoveSpeedBase = monsterData.Boss[1];
                Life = LifeBase;
                MoveSpeed = MoveSpeedBase;
                MonsterAbilityId = bossData.Ability;
                // A boss always gets a MonsterAbility object, even for ability ID 0, so the null
                // check in executeAbilityMonster passes. A nonzero ID replaces it with the table
                // instance and a fresh ReleaseID list, so each boss tracks its own fired steps.
                MonsterAbility = new MonsterAbility();
       
                if (MonsterAbilityId != 0)
                {
                    MonsterAbility MonsterAbility = MonsterAbility.getSingle(MonsterAbilityId);
                    MonsterAbility.ReleaseUnit = this;
                    this.MonsterAbility = MonsterAbility;
                    this.MonsterAbility.ReleaseID = new List<int>();
                }
                break;
            // These categories set neither life nor speed.
            case UnitCategory.包裹:
               
                break;
            case UnitCategory.元素:
              
                break;
            case UnitCategory.魔塔:
                
                break;
        }

        InitData();
    }
    /**法术存储库实例化*/
    public void ScrollAbilitysSetData(int[] scrollAbilitieIds)
    {
        // The array must be non-null. Entries of 0 are skipped as empty slots, and IDs whose
        // lookup returns null are skipped too.
        ScrollAbilitieIds = scrollAbilitieIds;
        ScrollAbilities = new List<ScrollAbility>();
        foreach (var item in ScrollAbilitieIds)
        {
            if (item != 0)
            {
               ScrollAbility ScrollAbility=ScrollAbility.getSingle(item);
                if (ScrollAbility != null)
                {
                    ScrollAbility.ReleaseUnit = this;
                    ScrollAbilities.Add(ScrollAbility);
                }
            }
        }
    }
    //是否执行技能的Buff
    public bool WhetherPerformSkillsBuff(Ability ability)
    {
        // Returns true when any buff in Buffs holds this ability, compared with ==.
        if (Buffs != null)
        {
            if (Buffs.Count > 0)
            {
                foreach (var item in Buffs)
                {
                    if (item.Ability == ability)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
