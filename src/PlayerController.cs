/*
 * Runs the player side's timed scroll buffs and debuffs, ability cooldowns and summon timing. Each
 * scroll method sets its flag, stores an absolute end time (Time.time plus the duration), shows
 * its icon in scrollEffects or scrollDebuffEffects, and may change shared values such as
 * scrollElementAdditions or PlayerPanel.ChargingSpeed. Every frame, Update counts down
 * skillEffectTimes, runs AbilityCooling and summoning, then ReelCoolingExecution ends expired
 * effects and undoes their changes. Void lord and no-summon both block summoning, so when either
 * ends, summoning comes back only if the other is not active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlayerController : BasicsUnitController
{
    /// <summary>
    /// Buff icons by fixed slot: 0 void lord, 1 evil transfer, 2 free settle, 3 emergency close, 4
    /// super element, 5 overload, 6 heart guarder, 7 free degrade, 8 quick summon.
    /// </summary>
    public Image[] scrollEffects;

    /// <summary>
    /// Debuff icons by fixed slot: 0 suppress element, 1 same destiny, 2 peace envoy, 3 malice
    /// wind, 4 no summon, 5 powerful enemy.
    /// </summary>
    public Image[] scrollDebuffEffects;

    /// <summary>
    /// Indexed by the SkillEffectCategory value cast to int. Update walks skillEffectTimes and
    /// indexes this array with the same index, so the array must be at least as long as
    /// skillEffectTimes.
    /// </summary>
    public Image[] skillEffects;

    /// <summary>
    /// Seconds left for each skill effect; 0 means inactive.
    /// </summary>
    public float[] skillEffectTimes;

    //测试词条描述
    public Text text;

    public AudioSource audioSource;

    //技能装配
    public void Assemble()
    {
        // The sound plays only when the user setting IsSound is 1 and gameControl.PlaySound()
        // allows it.
        if (GlobalManager.getUserData().IsSound == 1)
        {
            AudioClip audioClip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.合成];
            if (audioClip != null && audioSource != null)
            {
                //在音效限制播放时长内，执行播放音效
                if (gameControl.PlaySound())
                {
                    audioSource.clip = audioClip;
                    audioSource.Play();
                }
            }
        }
    }

    /// <summary>
    /// 词条效果时长
    /// </summary>
    /// <param name="skillEffectCategory"></param>
    /// <param name="time"></param>
    public void SkillEffectTime(SkillEffectCategory skillEffectCategory, float time)
    {
        // Sets the remaining time rather than adding to it: 3 s left and a call with 5 gives 5 s,
        // not 8.
        skillEffects[(int)skillEffectCategory].gameObject.SetActive(true);
        skillEffectTimes[(int)skillEffectCategory] = time;
    }

    void Start()
    {
        InitData();
        //玩家队伍
        RefreshCamp(CampType.玩家);
    }

    void Update()
    {
        // Example: 0.01 s left with deltaTime 0.016 gives -0.006, which is clamped to 0 and the
        // icon is hidden.
        for (int n = 0;n<skillEffectTimes.Length;n++)
        {
            if(skillEffectTimes[n]>0f)
            {
                skillEffectTimes[n] -= Time.deltaTime;
                if (skillEffectTimes[n] <= 0f)
                {
                    skillEffectTimes[n] = 0f;
                    skillEffects[n].gameObject.SetActive(false);
                }
            }
        }

        AbilityCooling();
        //一段时间后或者玩家怪物种类不为0时刷怪
        if (gameControl.cms != CreateMonsterState.空闲状态 && !voidLord)
        {
            // The interval stops growing once it reaches 15, so it can pass 15 by at most one
            // frame's deltaTime.
            if (callInterval < 15f)
            {
                callInterval += Time.deltaTime;
            }

            // Monsters are not spawned while the spawn state is idle or void lord is active.
            AbilityCreateMonsters();
        }
        // Runs last, so an effect that expires this frame is still in force for the spawning
        // above.
        ReelCoolingExecution();
    }

    /// <summary>
    /// 技能冷却（测试）
    /// </summary>
    void AbilityCooling()
    {
        if (isAbilityCD)
        {
            for (int number = 0; number < AbilityCoolingTimes.Length; number++)
            {
                //需要冷却的技能时间
                float time = AbilityCoolingTimes[number];
                // Zero marks a finished cooldown, so only running entries are counted down.
                if (time != 0f)
                {
                    //技能冷却
                    time -= Time.deltaTime;
                    if (time <= 0f)
                    {
                        AbilityCoolingTimes[number] = 0f;
                        // When a cooldown ends, its base value is reset together with the
                        // remaining time.
                        AbilityCoolingTimeBases[number] = 0f;
                    }
                    else
                    {
                        AbilityCoolingTimes[number] = time;
                    }
                }
            }

            // isAbilityCD is cleared only after every cooldown has reached 0; any remaining one
            // returns early and the check repeats next frame.
            foreach (float t in AbilityCoolingTimes)
            {
                if (t != 0f) return;
            }
            isAbilityCD = false;
        }
    }

    /// <summary>
    /// （测试）
    /// </summary>
    public void ReelCoolingExecution()
    {
        // End times are absolute, so each effect is checked on its own and several can end in the
        // same frame.
        if (voidLord && Time.time >= voidLordTime)
        {
            scrollEffects[0].gameObject.SetActive(false);
            voidLord = false;
            // Summoning is enabled again only if no-summon is not also active.
            gameUIController.playerPanel.callForAscension = !noSummon;
            gameUIController.playerPanel.CallableType();
        }
        if (evilTransfer && Time.time >= evilTransferTime)
        {
            scrollEffects[1].gameObject.SetActive(false);
            evilTransfer = false;
        }
        if (freeSettle && Time.time >= freeSettleTime)
        {
            scrollEffects[2].gameObject.SetActive(false);
            freeSettle = false;
        }
        if (emergencyClose && Time.time >= emergencyCloseTime)
        {
            scrollEffects[3].gameObject.SetActive(false);
            emergencyClose = false;
        }
        if (superElement && Time.time >= superElementTime)
        {
            scrollEffects[4].gameObject.SetActive(false);
            superElement = false;
            // Removes exactly the bonus stored when SuperElement was last used.
            scrollElementAdditions[(int)superElementElementAddAttribute.elementSystem] -= superElementElementAddAttribute.elementValue;
            RefreshElementBonus();
        }
        if (overload && Time.time >= overloadTime)
        {
            scrollEffects[5].gameObject.SetActive(false);
            overload = false;
            for (int n = 0; n < scrollElementAdditions.Length; n++)
            {
                // Overload raised every element by overloadLevel, so the same amount is taken back
                // from each one.
                scrollElementAdditions[n] -= overloadLevel;
            }
            RefreshElementBonus();
        }
        if (heartGuarder && Time.time >= heartGuarderTime)
        {
            scrollEffects[6].gameObject.SetActive(false);
            heartGuarder = false;
            heartGuarderHp = 0;
            foreach (Image image in heartGuarderHps)
            {
                image.gameObject.SetActive(false);
            }
        }
        // Expiry only turns the flag off; the degrade cooldown that FreeDegrade cleared is not put
        // back.
        if (freeDegrade && Time.time >= freeDegradeTime)
        {
            scrollEffects[7].gameObject.SetActive(false);
            freeDegrade = false;
        }
        if (suppressElement && Time.time >= suppressElementTime)
        {
            suppressElement = false;
            suppressElementValue = 0f;
            scrollDebuffEffects[0].gameObject.SetActive(false);
        }
        if (sameDestiny && Time.time >= sameDestinyTime)
        {
            sameDestiny = false;
            scrollDebuffEffects[1].gameObject.SetActive(false);
        }
        if (peaceEnvoy && Time.time >= peaceEnvoyTime)
        {
            // Expiry only clears the flag and icon; scroll cooldowns already extended by
            // PeaceEnvoy stay as they are.
            peaceEnvoy = false;
            scrollDebuffEffects[2].gameObject.SetActive(false);
        }
        if (maliceWind && Time.time >= maliceWindTime)
        {
            maliceWindValue = 0f;
            maliceWind = false;
            scrollDebuffEffects[3].gameObject.SetActive(false);
        }
        if (noSummon && Time.time >= noSummonTime)
        {
            scrollDebuffEffects[4].gameObject.SetActive(false);
            noSummon = false;
            // Summoning is enabled again only if void lord is not also active.
            gameUIController.playerPanel.callForAscension = !voidLord;
            gameUIController.playerPanel.CallableType();
        }
        if (quickSummon && Time.time >= quickSummonTime)
        {
            scrollEffects[8].gameObject.SetActive(false);
            quickSummon = false;
            // ChargingSpeed is static, so this undoes the shared increase from QuickSummon.
            PlayerPanel.ChargingSpeed -= quickSummonValue;
        }
        if (powerfulEnemy && Time.time >= powerfulEnemyTime)
        {
            scrollDebuffEffects[5].gameObject.SetActive(false);
            powerfulEnemy = false;
            // powerfulEnemyValue is only stored here and reset to 0 on expiry.
            powerfulEnemyValue = 0f;
        }
    }

    public override void VoidLord(float time)
    {
        //开启虚空领主效果
        scrollEffects[0].gameObject.SetActive(true);
        voidLord = true;
        voidLordTime = Time.time + time;
        //PlayerPanel上召唤技能变灰，且无法召唤
        gameUIController.playerPanel.callForAscension = false;
        // The summon charge and its fill are reset to zero, so charging starts over once summoning
        // is allowed again.
        gameUIController.playerPanel.collingTime = 0f;
        gameUIController.playerPanel.summonCountImage.fillAmount = 0f;
        gameUIController.playerPanel.CallableType();
    }

    public override void EvilTransfer(float time)
    {
        //开启恶魔转移效果
        scrollEffects[1].gameObject.SetActive(true);
        evilTransfer = true;
        evilTransferTime = Time.time + time;
    }

    /// <summary>
    /// Sets no timer or icon, and ReelCoolingExecution never clears it.
    /// </summary>
    public override void ExtraSummon(int count, int number)
    {
        extraSummon = true;
        extraSummonCount = count;
        extraSummonNumber = number;
    }

    public override void FreeSettle(float time)
    {
        //开启免费结算效果
        scrollEffects[2].gameObject.SetActive(true);
        freeSettle = true;
        freeSettleTime = Time.time + time;
    }

    public override void EmergencyClose(float time)
    {
        //开启紧急关闭效果
        scrollEffects[3].gameObject.SetActive(true);
        emergencyClose = true;
        emergencyCloseTime = Time.time + time;
    }

    public override void SuperElement(float time, ElementAddAttribute eaa)
    {
        //开启卓越元素效果
        scrollEffects[4].gameObject.SetActive(true);
        //再次使用时先撤去上一次的加成
        if (superElement) scrollElementAdditions[(int)superElementElementAddAttribute.elementSystem] -= superElementElementAddAttribute.elementValue;
        // Using it again resets the end time rather than extending it. Example: +10 fire active,
        // then +5 water gives fire −10 and water +5.
        superElement = true;
        superElementTime = Time.time + time;
        superElementElementAddAttribute = eaa;
        scrollElementAdditions[(int)eaa.elementSystem] += eaa.elementValue;
        RefreshElementBonus();
    }

    public override void Overload(float time, int level)
    {
        scrollEffects[5].gameObject.SetActive(true);
        //再次使用时先撤去上一次的加成
        int previous = overload ? overloadLevel : 0;
        overload = true;
        overloadTime = Time.time + time;
        overloadLevel = level;
        for (int n = 0;n<scrollElementAdditions.Length;n++)
        {
            scrollElementAdditions[n] += level - previous;
        }
        RefreshElementBonus();
    }

    public override void HeartGuarder(float time)
    {
        scrollEffects[6].gameObject.SetActive(true);
        heartGuarder = true;
        heartGuarderTime = Time.time + time;
        // Starts with one guard point, and every heart icon shows the full sprite.
        heartGuarderHp = 1;
        foreach (Image image in heartGuarderHps)
        {
            image.gameObject.SetActive(true);
            image.sprite = gameControl.fullHeartHG;
        }
    }

    public override void FreeDegrade(float time)
    {
        //开启自由降解效果
        scrollEffects[7].gameObject.SetActive(true);
        freeDegrade = true;
        freeDegradeTime = Time.time + time;
        //让PlayerPanel上降解技能冷却清零
        gameUIController.playerPanel.degradeCD = 0f;
        // The degrade skill is ready at once.
        gameUIController.playerPanel.degradeCDIcon.fillAmount = 0f;
    }

    public override void SuppressElement(float time, float value, ElementSystem elementSystem)
    {
        // Shows the reminder panel for the suppressed element before the debuff is applied.
        gameUIController.abilityReminder.OpenPanel(elementSystem);
        scrollDebuffEffects[0].gameObject.SetActive(true);
        suppressElement = true;
        suppressElementTime = Time.time + time;
        suppressElementValue = value;
        suppressElemenSystem = elementSystem;
        // The debuff is added to each entry in elementPresets when it starts; the value and
        // element are kept for as long as it lasts.
        foreach (ElementPreset ep in elementPresets)
        {
            AddDeBuff(ep);
        }
    }

    public override void SameDestiny(float time)
    {
        scrollDebuffEffects[1].gameObject.SetActive(true);
        sameDestiny = true;
        sameDestinyTime = Time.time + time;
        // Gets the player's current monsters, and each one gets the debuff; a null or empty list
        // does nothing.
        List<MonsterPreset> mpList = gameControl.GetMonsterCollection(CampType.玩家, false);
        if (mpList != null && mpList.Count > 0)
        {
            foreach (MonsterPreset mp in mpList)
            {
                AddDeBuff(mp);
            }
        }
    }

    public override void PeaceEnvoy(float time)
    {
        scrollDebuffEffects[2].gameObject.SetActive(true);
        peaceEnvoy = true;
        peaceEnvoyTime = Time.time + time;
        // Each player scroll's cooldown is lengthened by the full duration.
        foreach (ScrollPreset sp in gameUIController.playerPanel.playerScrollPresets)
        {
            sp.scrollCD += time;
        }
    }

    public override void MaliceWind(float time, float value)
    {
        scrollDebuffEffects[3].gameObject.SetActive(true);
        maliceWind = true;
        maliceWindTime = Time.time + time;
        maliceWindValue = value;
        // Each player monster present at this moment gets the debuff, using the value stored
        // above.
        foreach (MonsterPreset mp in gameControl.GetMonsterCollection(CampType.玩家, false))
        {
            AddDeBuff(mp);
        }
    }

    public override void NoSummon(float time)
    {
        scrollDebuffEffects[4].gameObject.SetActive(true);
        noSummon = true;
        noSummonTime = Time.time + time;
        //召唤技能无法使用
        gameUIController.playerPanel.callForAscension = false;
        // Resets summoning the same way as VoidLord.
        gameUIController.playerPanel.collingTime = 0f;
        gameUIController.playerPanel.summonCountImage.fillAmount = 0f;
        gameUIController.playerPanel.CallableType();
    }

    public override void QuickSummon(float time,float value)
    {
        scrollEffects[8].gameObject.SetActive(true);
        //再次使用时先撤去上一次的加速
        if (quickSummon) PlayerPanel.ChargingSpeed -= quickSummonValue;
        quickSummon = true;
        quickSummonTime = Time.time + time;
        quickSummonValue = value;
        PlayerPanel.ChargingSpeed += value;
    }

    public override void PowerfulEnemy(float time,float value)
    {
        scrollDebuffEffects[5].gameObject.SetActive(true);
        powerfulEnemy = true;
        powerfulEnemyTime = Time.time + time;
        powerfulEnemyValue = value;
    }

    public override void FloodMonster(int value)
    {
        floodMonster = true;
        // This is set, but no end time is recorded and ReelCoolingExecution does not clear it.
        floodMonsterValue = value;
        if(gameControl.monsterData != null)
        {
            // Monsters are spawned with the plain ID when Freak is empty, and with ID + 1
            // otherwise; nothing is spawned when monsterData is null.
            if(gameControl.monsterData.Freak.Length == 0)
            {
                AbilityCreateMonsters(value,0,gameControl.monsterData.ID);
            }
            else
            {
                AbilityCreateMonsters(value, 0, gameControl.monsterData.ID+1);
            }
        }
    }
}
