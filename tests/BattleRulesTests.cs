/*
 * Drives whole battles through a GameSession and asserts on towers, monsters, panels and the save.
 * Every test opens a battle with Battle.Start, either directly or through Start(), which first
 * unlocks via Battle.Unlock. Each test then places towers and plain elements on numbered cells
 * with Battle.Put, spawns monsters with Battle.Tough, Monster or Boss, and advances game time with
 * Wait or Until. Input goes through game.Run command strings: pointer click or drag on a cell or
 * slot, or a click on a named panel method. Shoot and the local cast, drag and warn helpers call
 * Battle.Clear first, so each case starts from an empty board. Scrolls writes the scroll bar into
 * the save, which the battle reads at Battle.Start, or again when ScrollStateDisplay is called.
 */
using System.Collections.Generic;
using System.Linq;
using PGDefense;
using UnityEngine;
using Xunit;

/// <summary>
/// 战斗规则——魔塔的技能按触发时机（初始、放置、被动、攻击前与命中、暴击与伤害前、主动与自动施法、两元素间的拖拽）
/// 带着它们的增益与特效出手；卷轴栏上的卷轴（电脑也用）；首领技能；表情、投降与强制暂停
/// </summary>
public class BattleRulesTests
{
    /// <summary>
    /// Shorthand for the running battle's GameControl, so it is only meaningful after Battle.Start
    /// has run.
    /// </summary>
    static GameControl Gc { get { return Battle.Gc; } }

    /// <summary>解锁第二个技能后开一局</summary>
    static GameSession Start()
    {
        // Home() brings the session to the home page first, because Battle.Unlock and Battle.Start
        // both act on that session.
        GameSession game = new GameSession().Home();
        Battle.Unlock();
        return Battle.Start(game: game);
    }

    static bool Has<T>(Unit unit) where T : Ability
    {
        // True if any buff on the unit came from an ability of exactly type T or a subclass,
        // whichever tower or scroll applied it.
        return unit.Buffs.Exists(b => b.Ability is T);
    }

    static int Count<T>() where T : Object
    {
        // Counts objects of type T currently found by FindObjectsOfType. It is used to see whether
        // a skill's field objects (mud, satellites, arrows, fireballs) exist at this moment.
        return Object.FindObjectsOfType<T>().Length;
    }

    [Fact]
    public void InitialAndPlacementAbilitiesComeWithThePlacedTowerAndPlacementOnesGoWhenItIsSold()
    {
        GameSession game = Start();
        SpriteUpgradeData spirit = GameData.getSingleData<SpriteUpgradeData>(5);
        //初始：疾风加攻速；炎爆加暴击率；岩石守卫加暴击率和暴击伤害
        ElementPreset wind = Battle.Put(9, 11);
        // AttackSpeed behaves as an interval here. A base of 1 sped up by 10% gives 1 / 1.1 ≈
        // 0.9091, compared to four decimals.
        Assert.Equal(1 / 1.1, wind.AttackSpeed, 4);
        ElementPreset fireBlast = Battle.Put(10, 122);
        Assert.Equal(spirit.CriticalHitRate + 0.1f, fireBlast.CriticalHitProbability, 4);
        ElementPreset rockGuard = Battle.Put(11, 163);
        Assert.Equal(spirit.CriticalHitRate + 0.1f, rockGuard.CriticalHitProbability, 4);
        // Crit damage is the base 2.5, plus the spirit upgrade's CriticalHitDamage, plus the
        // tower's own 0.5.
        Assert.Equal(2.5f + spirit.CriticalHitDamage + 0.5f, rockGuard.CriticalHitHurt, 4);

        //放置：泥石在相邻的五格道路上铺泥地，卫星绕着魔塔转，善意加快召唤充能
        Battle.Put(8, 161);
        ElementPreset satellite = Battle.Put(24, 211);
        game.Wait(1);
        // Five mud objects, one per adjacent road cell of the tower at cell 8.
        Assert.Equal(5, Count<MudLand>());
        Assert.Single(satellite.fields.OfType<SmallSatellite>());
        // The satellite must already have moved off its starting point 180 units above the tower,
        // which shows it orbits during the one-second wait.
        Assert.NotEqual(satellite.transform.position + new Vector3(0, 180, 0), satellite.fields[0].transform.position);
        Battle.Put(16, 222);
        // The goodwill tower raises the summon charging multiplier from 1 to 1.2.
        Assert.Equal(1.2f, PlayerPanel.ChargingSpeed, 4);

        //卖掉：泥地消失，充能速度回到原样
        foreach (int cell in new[] { 8, 16 })
        {
            // Selling goes through the UI: select the cell, press remove, then wait half a second
            // for the removal to take effect before the next cell.
            game.Run("pointer click " + Battle.Cell(cell));
            game.Run("click PlayerPanel.ElementRemove");
            game.Wait(0.5f);
        }
        Assert.Equal(0, Count<MudLand>());
        Assert.Equal(1f, PlayerPanel.ChargingSpeed, 4);
    }

    [Fact]
    public void PassiveAbilitiesKeepTheirAurasAndBoardWideEffectsOnEveryFrame()
    {
        GameSession game = Start();
        // bloodLoss is switched off on the player before the long waits in this test.
        Gc.playerController.bloodLoss = false;
        //各系光环只加同系的邻居：风之助、为了火焰、导体、为了金身、岩之力
        int[] towers = { 112, 123, 131, 141, 162 };
        int[] plains = { 11, 21, 31, 41, 61 };
        int[] cells = { 8, 10, 15, 17, 22 };
        for (int i = 0; i < towers.Length; i++)
        {
            Battle.Put(cells[i], towers[i]);
            Battle.Put(cells[i] + 1, plains[i]);
        }
        game.Wait(0.5f);
        Assert.True(Has<Blow>(Battle.Grid(9).elementPreset) && Has<ForTheFire>(Battle.Grid(11).elementPreset) && Has<Conductor>(Battle.Grid(16).elementPreset)
            && Has<ForTheGod>(Battle.Grid(18).elementPreset) && Has<RockPower>(Battle.Grid(23).elementPreset));
        Assert.Equal(12, Battle.Grid(9).elementPreset.AttackForce);
        Assert.Contains(Battle.Grid(9).elementPreset.buffDisplayPresets, d => d.effectAnimation == "065");
        // Cross-checks that auras skip neighbours of another system: the wind element has no fire
        // aura, and the thunder element has no wind aura.
        Assert.False(Has<ForTheFire>(Battle.Grid(9).elementPreset) || Has<Blow>(Battle.Grid(16).elementPreset));

        //迅捷光环与重击光环加邻居；坏天气减速全场、狩猎让减速的怪物易伤；老兵、虚空研究加全体；勇敢按怪物数；愤怒之力烧相邻道路；额外机会召唤元素
        Battle.Clear(game);
        ElementPreset wind = Battle.Put(9, 11);
        ElementPreset fire = Battle.Put(11, 21);
        Battle.Put(8, 113);
        Battle.Put(18, 143);
        Battle.Put(12, 132);
        Battle.Put(22, 173);
        Battle.Put(15, 182);
        ElementPreset brave = Battle.Put(16, 221);
        Battle.Put(26, 213);
        // near starts at step 9, beside the towers, and far at step 3. Board-wide debuffs must
        // reach both, while the burning road only has to reach near.
        MonsterPreset near = Battle.Tough(UnitCategory.精英, 9);
        MonsterPreset far = Battle.Tough(UnitCategory.精英, 3);
        game.Wait(1.2f);
        Assert.True(Has<AttackSpeedAura>(wind) && wind.AttackSpeed < wind.AttackSpeedBase);
        Assert.True(Has<CritChanceAura>(fire) && fire.CriticalHitHurt == 3f);
        Assert.Equal(new[] { "065", "066" }, wind.buffDisplayPresets.Select(d => d.effectAnimation).OrderBy(n => n));
        Assert.Contains(fire.buffDisplayPresets, d => d.effectAnimation == "067");
        Assert.All(new[] { near, far }, m => Assert.True(Has<BadWeather>(m) && m.MoveSpeed < m.MoveSpeedBase && Has<Hunt>(m) && m.AddInjury > 0));
        Assert.All(Gc.playerController.elementPresets, e => Assert.True(Has<Veteran>(e) && Has<VoidResearch>(e)));
        // Brave adds 2 attack per monster. The ±2 band allows one monster to spawn or die between
        // the frame that set the value and this count.
        Assert.InRange(brave.AttackForceSkillAdd, 2 * Battle.Monsters.Count - 2, 2 * Battle.Monsters.Count + 2);
        Assert.Contains(near.buffDisplayPresets, d => d.effectAnimation == "b27");
        Assert.True(near.Life < 100000);
        // Nine elements were placed, so a tenth shows that the extra-chance tower summoned one.
        Assert.Equal(10, Gc.playerController.elementPresets.Count);

        //独行（四周无人）、金生水与敏锐祝福自己、暴击光环加自己和邻居
        Battle.Clear(game);
        ElementPreset solo = Battle.Put(26, 152);
        ElementPreset sensitive = Battle.Put(24, 192);
        ElementPreset aura = Battle.Put(10, 133);
        fire = Battle.Put(11, 21);
        game.Wait(0.5f);
        // With no neighbours, the tower blesses itself: blessing points back at the same element.
        Assert.True(Has<Solo>(solo) && Has<GoldToWater>(solo) && solo.blessing == solo);
        Assert.Contains(solo.buffDisplayPresets, d => d.effectAnimation == "b41");
        Assert.True(Has<Sensitive>(sensitive) && sensitive.blessing == sensitive);
        // The crit probability is compared exactly against 0.1f, so any other crit bonus reaching
        // the fire element would fail here.
        Assert.True(Has<CritDamageAura>(aura) && Has<CritDamageAura>(fire) && fire.CriticalHitProbability == 0.1f);
    }

    [Fact]
    public void BeforeAttackAndOnHitAbilitiesMarkTheMonstersTheyHitAndTheirFields()
    {
        GameSession game = Start();
        Gc.playerController.bloodLoss = false;
        //溅射与爆裂伤到旁边的怪物，锋锐追加一次伤害，致命袭击一击打死精英
        Assert.True(Shoot(game, 21, 1, (t, m, b, h) => b.Life < 100000).bystander.Life < 100000);
        Assert.True(Shoot(game, 132, 1, (t, m, b, h) => b.Life < 100000).bystander.Life < 100000);
        // A frame in which the target lost exactly twice the tower's attack is read as a normal
        // hit plus the sharp extra hit. For example, attack 20 must show a 40 drop.
        var metal = Shoot(game, 41, 1, (t, m, b, h) => h.Contains(2 * t.AttackForce));
        Assert.Contains(2 * metal.tower.AttackForce, metal.hits);
        // Five copies of the tower are placed on cells 17, 16, 18, 23 and 24, which raises the
        // chance that a fatal strike lands within the time limit.
        var sneak = Shoot(game, 223, 5, (t, m, b, h) => m.Life <= 0);
        Assert.DoesNotContain(sneak.target, Battle.Monsters);
        //穿刺魔箭朝打中的怪物飞去：第一支就让它受到的金系伤害提高
        var arrow = Shoot(game, 142, 1, (t, m, b, h) => Count<MagicArrow>() > 0);
        // Waits up to one more second for the arrow to reach the target and mark it.
        Assert.True(Battle.Until(game, () => Has<Dazzling>(arrow.target), 1));

        //一起放：泥石、迷雾、火球、电流链接、穿刺魔箭、冰冻、强酸、流沙、感电、冰凉、震击
        int[] ids = { 161, 111, 121, 131, 142, 151, 153, 163, 31, 51, 61 };
        int[] cells = { 8, 9, 10, 11, 12, 15, 16, 17, 18, 19, 22 };
        Battle.Clear(game);
        for (int i = 0; i < ids.Length; i++) Battle.Put(cells[i], ids[i]);
        // Four elites with 1,000,000 life at steps 1 to 4 survive long enough for every effect to
        // show up.
        for (int step = 1; step < 5; step++) Battle.Tough(UnitCategory.精英, step, 1000000);
        ElementPreset mist = Battle.Grid(9).elementPreset;
        HashSet<string> seen = new HashSet<string>();
        System.Action look = () =>
        {
            foreach (MonsterPreset m in Battle.Monsters)
            {
                foreach (Buff b in m.Buffs) seen.Add(b.Ability.GetType().Name);
                // Each AddInjurys index counts as seen once it is positive, under the label given
                // beside it.
                if (m.AddInjurys[2] > 0) seen.Add("雷电易伤");
                if (m.AddInjurys[3] > 0) seen.Add("金系易伤");
                if (m.AddInjurys[5] > 0) seen.Add("土系易伤");
                // A MoveSpeedBase of exactly 50 is taken as the frozen state.
                if (m.MoveSpeedBase == 50) seen.Add("冰冻");
                seen.UnionWith(m.buffDisplayPresets.Select(d => d.effectAnimation).Concat(m.effectPresets.Select(e => "特效" + e.effectName)));
            }
            seen.UnionWith(Object.FindObjectsOfType<BulletPreset>().Select(b => "子弹" + b.image.sprite.name));
            // An absent object adds the empty string, which no expected entry matches.
            seen.UnionWith(new[] { Count<MistPreset>() > 0 ? "迷雾" : "", Count<FireBallPreset>() > 0 ? "火球" : "", Count<MagicArrow>() > 0 ? "魔箭" : "" });
            // Checked every frame, not only at the end, so the mist tower must never pick up the
            // thunder cloud debuff.
            Assert.DoesNotContain(mist.Buffs, b => b.Ability is ElectrifiedCloud);
        };
        string[] expected = { "Stone", "Clay", "土系易伤", "b4", "ElectrifiedCloud", "雷电易伤", "迷雾", "FireWound", "b14", "火球", "ElectronicLink", "特效b18",
            "Dazzling", "金系易伤", "b22", "魔箭", "冰冻", "WaterAttack", "Acid", "特效b42", "子弹005", "SandTrap", "子弹002", "ThunderAttack", "EarthAttack" };
        // The result of Until is ignored on purpose. The next line reports exactly which expected
        // names were never seen within 60 seconds.
        Battle.Until(game, () => { look(); return expected.All(seen.Contains); }, 60);
        Assert.Empty(expected.Except(seen));
        //卖掉魔塔，几种易伤一起到期后怪物受到的伤害回到原样
        foreach (ElementPreset element in Gc.playerController.elementPresets.ToList()) element.DestroyElement();
        game.Wait(3);
        // After three seconds, every vulnerability has expired and total extra damage taken is
        // back to 0, within three decimals.
        Assert.All(Battle.Monsters, m => Assert.Equal(0, m.AddInjury, 3));
    }

    /// <summary>空场上几座同样的魔塔打两只叠在一起的精英，记下目标每次掉的血，直到 done 成立</summary>
    static (ElementPreset tower, MonsterPreset target, MonsterPreset bystander, List<long> hits) Shoot(GameSession game, int id, int towers,
        System.Func<ElementPreset, MonsterPreset, MonsterPreset, List<long>, bool> done)
    {
        Battle.Clear(game);
        //这期间不出新的一波：塔只打这两只怪物
        CreateMonsterState waves = Gc.cms;
        // Sets the wave state to idle so no new wave spawns. The previous state is restored before
        // returning, even though Until may time out.
        Gc.cms = CreateMonsterState.空闲状态;
        ElementPreset tower = null;
        // The first `towers` cells of the list get a copy of the tower, and the last one placed is
        // returned.
        foreach (int cell in new[] { 17, 16, 18, 23, 24 }.Take(towers)) tower = Battle.Put(cell, id);
        // target and bystander are both spawned at step 2, so splash effects can reach the
        // bystander.
        MonsterPreset target = Battle.Tough(UnitCategory.精英, 2);
        MonsterPreset bystander = Battle.Tough(UnitCategory.精英, 2);
        List<long> hits = new List<long>();
        long last = target.Life;
        Battle.Until(game, () =>
        {
            // Records one entry per frame in which life changed. Several hits landing in the same
            // frame are merged into a single larger entry.
            if (target.Life != last) hits.Add(last - target.Life);
            last = target.Life;
            //快到终点就放回去，一直打下去
            foreach (MonsterPreset m in new[] { target, bystander }.Where(m => m.step > 9))
            {
                m.step = 2;
                m.ChangeCoordinatePosition(2);
            }
            return done(tower, target, bystander, hits);
        }, 60);
        Gc.cms = waves;
        return (tower, target, bystander, hits);
    }

    [Fact]
    public void CritsAndTheBeforeDamageRuleAddTheirOwnHurt()
    {
        GameSession game = Start();
        Gc.playerController.bloodLoss = false;
        //王之死：打精英的伤害乘1.5
        var king = Shoot(game, 153, 1, (t, m, b, h) => h.Contains((int)(1.5f * t.AttackForce)));
        // Damage is truncated to an int, so attack 25 must show a hit of (int)37.5 = 37.
        Assert.Contains((int)(1.5f * king.tower.AttackForce), king.hits);
        //炎爆：暴击时伤到一格内的怪物，飘出暴击数字；炽焰让它们受到的火系伤害提高
        var blast = Shoot(game, 122, 1, (t, m, b, h) => Has<FireBlast>(m) && Has<FireBlast>(b));
        game.Wait(0.1f);
        // A fire-blast crit leaves both monsters taking exactly 0.2 extra fire damage.
        Assert.All(new[] { blast.target, blast.bystander }, m => Assert.Equal(0.2f, m.AddInjurys[(int)ElementSystem.火]));
        Assert.Contains(blast.bystander.buffDisplayPresets, d => d.effectAnimation == "b66");
        Assert.NotEqual(0, Count<CritDisplay>());
        //岩石守卫：暴击时给所有怪物砸下落石并眩晕
        var guard = Shoot(game, 163, 1, (t, m, b, h) => Has<RockGuard>(m) && Has<RockGuard>(b));
        Assert.Contains(Object.FindObjectsOfType<FireBallPreset>(), f => f.image.sprite.name == "045");
        game.Wait(0.1f);
        // Neither monster walks 0.1 seconds after the falling rocks, which shows the stun.
        Assert.False(guard.target.IsWalk || guard.bystander.IsWalk);
    }

    [Fact]
    public void ActiveSkillsCastThemselvesWhereTheirRuleSaysAndLeaveTheirEffects()
    {
        GameSession game = Start();
        Gc.playerController.bloodLoss = false;
        //每组：空场上一座魔塔（能量爆发另放两个元素），怪物走到施法的位置，看技能留下的东西
        ElementPreset cast(int id, int[] steps, System.Func<ElementPreset, List<MonsterPreset>, bool> done, params int[] plains)
        {
            Battle.Clear(game);
            for (int i = 0; i < plains.Length; i++) Battle.Put(8 + i, plains[i]);
            ElementPreset tower = Battle.Put(17, id);
            List<MonsterPreset> monsters = steps.Select(step => Battle.Tough(UnitCategory.精英, step)).ToList();
            Assert.True(Battle.Until(game, () => done(tower, monsters), 5), "skill of " + id);
            Assert.False(tower.Abilitys[0].TotalObtainCoolingResults());
            Assert.True(tower.elementCDA.fillAmount < 1);
            return tower;
        }
        //巨石（节点）击退最前的怪物；宇宙坍缩聚拢并眩晕；扭曲虫洞（终点、没有传送门时）把怪物送回起点，空间延展让其中一成直接消灭；能量爆发（终点）吞掉元素、加魔塔
        int[] at = { 6, 6 };
        cast(162, at, (t, m) => Count<BoulderPreset>() > 0 && m[0].step < 6);
        cast(133, new[] { 2, 9 }, (t, m) => m.All(Has<BigBang>) && m[0].step == m[1].step);
        // Sixty elites wait at step 12, the end of the path. The case needs a portal, at least one
        // live monster sent back to step 1 or below, and 100000 or more total damage from the
        // eliminated share.
        cast(191, Enumerable.Repeat(12, 60).ToArray(), (t, m) => Count<Portal>() > 0 && m.Exists(x => x.Life > 0 && x.step <= 1) && t.TotalDamage >= 100000);
        // Plains 11 and 12 sit on cells 8 and 9. An element count of 1 means both were eaten and
        // only the tower is left.
        cast(182, new[] { 12 }, (t, m) => Gc.playerController.elementPresets.Count == 1 && Has<EnergyBurst>(t) && t.AttackForce > t.AttackForceBase, 11, 12);
        Assert.True(Gc.playerController.skillEffects[(int)SkillEffectCategory.能量爆发].gameObject.activeSelf);
        //双持短兵加攻速；意志形态加全体暴击；法则之墙（没有墙时）眩晕；火焰漩涡（拐角）灼烧；土派气功（拐角、没有气球时）打回去
        cast(143, at, (t, m) => Has<DualDaggers>(t) && t.AttackSpeed < t.AttackSpeedBase);
        cast(203, at, (t, m) => Gc.playerController.elementPresets.All(e => Has<FormOfWill>(e)), 11);
        Assert.True(Gc.playerController.skillEffects[(int)SkillEffectCategory.意志形态].gameObject.activeSelf);
        cast(201, at, (t, m) => Count<LawWall>() > 0 && Has<MagicWall>(m[0]));
        cast(123, new[] { 3 }, (t, m) => Count<Vortex>() > 0 && m[0].Life < 100000);
        cast(171, new[] { 10 }, (t, m) => Count<QiBallPrest>() > 0 && m[0].Life < 100000);
        //荣誉冲锋的骑兵撞晕怪物；猎魔者的狂欢杀一只并加充能；惊喜打包把怪物打成包裹
        cast(212, new[] { 11 }, (t, m) => Count<Cavalry>() > 0 && Has<HonorCharge>(m[0]));
        PlayerPanel panel = Gc.gameUIController.playerPanel;
        // collingTime is zeroed first, so reaching 5 can only come from the hunter's kill bonus.
        panel.collingTime = 0;
        cast(183, at, (t, m) => Count<KillerBonusPreset>() > 0 && panel.collingTime >= 5 && t.TotalDamage >= 60);
        cast(193, new[] { 3, 5 }, (t, m) => PresetControl.pc.packing != null);
        // The packed monster's life must stay between 100000 and 101000 until the package is
        // opened two seconds later.
        Assert.InRange(PresetControl.pc.packing.Life, 100000, 101000);
        Assert.DoesNotContain(Battle.Monsters, m => m.step > 1);
        game.Wait(2);
        Assert.True(PresetControl.pc.packing.Life < 100000);
    }

    [Fact]
    public void TheSkillButtonCastsByHandAndShowsTheCoolDownAndAutomaticCastingCastsAgainByItself()
    {
        GameSession game = Start();
        Gc.playerController.bloodLoss = false;
        PlayerPanel panel = Gc.gameUIController.playerPanel;
        ElementPreset daggers = Battle.Put(17, 143);
        Ability skill = daggers.Abilitys[0];
        game.Wait(0.5f);
        // ReleaseTime records the game time of the last cast. The first cast happens automatically
        // within half a second of placing the tower.
        float first = skill.ReleaseTime;
        Assert.True(first > 0 && Has<DualDaggers>(daggers));

        //选中：技能按钮显示冷却；改成手动施法后冷却好了也不再自己放
        game.Run("pointer click " + Battle.Cell(17));
        Assert.True(panel.buttons[0].gameObject.activeSelf && panel.buttons[6].gameObject.activeSelf);
        Assert.Equal("双持短兵", panel.skillText.text);
        game.Wait(0.5f);
        Assert.InRange(panel.skillColling.fillAmount, 0.01f, 0.99f);
        game.Run("click PlayerPanel.CastByHand");
        game.Wait(16);
        // Sixteen seconds is longer than the cooldown, yet ReleaseTime has not moved, so manual
        // mode stopped the automatic cast.
        Assert.Equal(first, skill.ReleaseTime);
        Assert.True(daggers.elementCDA.fillAmount == 1 && daggers.elementSpecial.gameObject.activeSelf);

        //按技能按钮放出，冷却重新显示；改回自动施法，冷却好了自己再放
        game.Run("pointer click " + Battle.Cell(17));
        Assert.True(panel.buttons[5].gameObject.activeSelf);
        game.Run("click PlayerPanel.ElementReleaseSkills");
        float second = skill.ReleaseTime;
        // The manual cast stamps a new ReleaseTime more than 16 seconds after the first.
        Assert.True(second > first + 16 && Has<DualDaggers>(daggers));
        game.Wait(1);
        // One second into the new cooldown, the fill is low but above zero.
        Assert.InRange(daggers.elementCDA.fillAmount, 0.01f, 0.2f);
        Assert.False(daggers.elementSpecial.gameObject.activeSelf);
        game.Run("pointer click " + Battle.Cell(17));
        game.Run("click PlayerPanel.AutomaticCasting");
        Assert.True(daggers.isAutomaticCasting);
        game.Wait(15);
        // Back in automatic mode, a second automatic cast lands within 15 seconds.
        Assert.True(skill.ReleaseTime > second + 14);
    }

    [Fact]
    public void DragSkillsFireWhenAnElementIsDraggedOntoTheTowerOrTheTowerOntoIt()
    {
        GameSession game = Start();
        Gc.playerController.bloodLoss = false;
        //每组：空场上魔塔在格子9，元素在格子10；拖元素到魔塔上（或反过来）
        (ElementPreset tower, ElementPreset plain) drag(int id, int plainID, bool towerOntoPlain = false)
        {
            Battle.Clear(game);
            ElementPreset t = Battle.Put(9, id), p = Battle.Put(10, plainID);
            Battle.Tough(UnitCategory.精英, 4);
            game.Wait(0.5f);
            game.Run("pointer begindrag " + Battle.Cell(towerOntoPlain ? 9 : 10));
            game.Run("pointer enddrag " + Battle.Cell(towerOntoPlain ? 10 : 9));
            game.Wait(0.1f);
            return (t, p);
        }
        //强化：魔塔加攻击（元素被吃掉）；金之祝福：按金元素等级永久加攻击；祝福之墙：法则之墙延长；本源：元素升一级；点石成金：土元素化为同级金元素
        ElementPreset enhance = drag(172, 13).tower;
        Assert.True(Has<Enhance>(enhance) && Battle.At(10) == 0);
        Assert.Contains(enhance.buffDisplayPresets, d => d.effectAnimation == "b20");
        ElementPreset blessing = drag(141, 43).tower;
        // Once the tower's own 20% bonus (truncated to an int) is taken out, the remaining 15
        // attack is the gold blessing's permanent bonus.
        Assert.Equal(15, blessing.AttackForce - blessing.AttackForceBase - (int)(0.2f * blessing.AttackForceBase));
        Assert.Equal(0, Battle.At(10));
        drag(201, 63);
        Assert.InRange(PresetControl.pc.lawWallST.valueA, 5f, 6f);
        drag(202, 12, true);
        // The tower stays on cell 9, and the element on cell 10 goes from 12 to 13.
        Assert.Equal(new[] { 202, 13 }, new[] { Battle.At(9), Battle.At(10) });
        drag(193, 62);
        // Earth element 62 turns into gold element 42 on the same cell.
        Assert.Equal(42, Battle.At(10));
        //元素之怒：所有怪物受到元素等级×波数×2的伤害并冒火球；新气：气功冷却减少；轨道加速：卫星转得更快
        drag(181, 12);
        Assert.True(Count<FireBallPreset>() > 0 && Battle.At(10) == 0);
        ElementPreset qi = drag(171, 13).tower;
        // A negative ReleaseTime means the qi cooldown was pushed back past zero.
        Assert.True(qi.Abilitys[0].ReleaseTime < 0);
        ElementPreset satellite = drag(211, 12).tower;
        Assert.True(satellite.fields.OfType<SmallSatellite>().Single().speed > 2);
        //金生水与敏锐：祝福转给拖来的元素；风之变换：两个元素换位并加攻速
        var water = drag(152, 21);
        // The blessing moves off the tower onto the dragged element, so only the plain one carries
        // GoldToWater.
        Assert.True(water.tower.blessing == water.plain && Has<GoldToWater>(water.plain) && !Has<GoldToWater>(water.tower));
        var sensitive = drag(192, 21);
        Assert.True(Has<Sensitive>(sensitive.plain) && !Has<Sensitive>(sensitive.tower));
        var wind = drag(112, 21, true);
        // Dragging the wind tower onto the plain element swaps their cells.
        Assert.Equal(new[] { 21, 112 }, new[] { Battle.At(9), Battle.At(10) });
        Assert.True(Has<WindChange>(wind.tower) && Has<WindChange>(wind.plain));
    }

    /// <summary>卷轴栏五个槽都解锁，装上这些卷轴，每样 number 个（存档里也是这么多）</summary>
    static void Scrolls(int number, params int[] ids)
    {
        UserData save = Battle.Save;
        // All five slots are unlocked by setting state 1. Slots beyond the given ids get id 0 and
        // count 0.
        for (int i = 0; i < 5; i++)
        {
            save.EquiScrollState[i] = 1;
            save.EquiScrollID[i] = i < ids.Length ? ids[i] : 0;
            save.EquiScrollNumber[i] = i < ids.Length ? number : 0;
        }
        // The stored count of each id is set too. List.Find returns null for an id missing from
        // scrollDatas, which makes this line throw.
        foreach (int id in ids) save.scrollDatas.Find(s => s.ScrollID == id).ScrollNumber = number;
    }

    [Fact]
    public void ScrollsFromTheScrollBarActAndCoolDownAndTheirCountIsUsedUpAndSaved()
    {
        GameSession game = new GameSession().Home();
        Scrolls(1, 2, 4, 5, 22, 10);
        // The chained assignment makes slot 0 and the stored count of scroll 2 both equal 2, so
        // one use should leave 1.
        Battle.Save.EquiScrollNumber[0] = Battle.Save.scrollDatas.Find(s => s.ScrollID == 2).ScrollNumber = 2;
        Battle.Start(game: game);
        PlayerController player = Gc.playerController;
        PlayerPanel panel = Gc.gameUIController.playerPanel;
        System.Func<int, ScrollPreset> use = slot =>
        {
            // A click on the slot's object path uses the scroll, and the slot's preset is returned
            // for checks.
            game.Run("pointer click playerPanel/playerScrollPresets" + slot);
            return panel.playerScrollPresets[slot];
        };
        //紧急关停：冷却中再按不算数；怪物停在终点前，不掉血
        ScrollPreset close = use(0);
        Assert.True(player.emergencyClose && player.scrollEffects[3].gameObject.activeSelf);
        use(0);
        // The second click fell inside the cooldown, so the count went from 2 to 1, not 0.
        Assert.Equal(1, close.scrollNumber);
        Assert.Equal(1, Battle.Save.scrollDatas.Find(s => s.ScrollID == 2).ScrollNumber);
        Assert.True(close.IconMask.fillAmount > 0.9f && close.isUse);
        MonsterPreset held = Battle.Tough(UnitCategory.喽啰, 12);
        //额外召唤：召唤时多一个候选
        ScrollPreset extra = use(1);
        game.Run("pointer click callableBtn");
        Assert.Equal(4, panel.electedPresets.Count);
        Assert.True(extra.IconMask.fillAmount == 1 && !extra.isUse && !extra.textNumber.gameObject.activeSelf);
        // After one use each, slot 0 went from 2 to 1 and slot 1 from 1 to 0. Slots 2 to 4 are
        // still untouched at 1.
        Assert.Equal(new[] { 1, 0, 1, 1, 1 }, Battle.Save.EquiScrollNumber);
        //洪水猛兽、强敌来袭是给对手的：自己这边不多出怪物、怪物也不变强
        use(2);
        use(3);
        MonsterPreset after = Battle.Monster(UnitCategory.喽啰, 1);
        game.Wait(3);
        Assert.DoesNotContain(Battle.Monsters, m => m.isCall);
        Assert.Equal(GameData.getSingleData<MonsterData>(1).Freak[0], after.LifeBase);
        Assert.False(player.scrollDebuffEffects[5].gameObject.activeSelf);
        // Scrolls 5 and 22 are used up even though their effect lands on the opponent.
        Assert.Equal(new[] { 0, 0 }, new[] { Battle.Save.scrollDatas.Find(s => s.ScrollID == 5).ScrollNumber, Battle.Save.scrollDatas.Find(s => s.ScrollID == 22).ScrollNumber });
        Assert.True(held.step == 12 && Battle.Monsters.Contains(held));
        // The monster held at step 12 under the emergency close has not cost any of the 3 base HP.
        Assert.Equal(3, player.gameBasicHp);
        //心之守护：紧急关停过了，漏过去的怪物先扣守护之心
        use(4);
        Assert.Equal(1, player.heartGuarderHp);
        game.Wait(8);
        // Once the close has expired, the leaking monster empties the single guarder point while
        // the 3 base HP stay intact.
        Assert.True(Battle.Until(game, () => player.heartGuarderHp == 0, 5));
        Assert.Equal(3, player.gameBasicHp);
        player.bloodLoss = false;

        //换一组（开战时那样排上卷轴栏）：恶魔转移把打死的怪物送给对手；超载吞掉一个元素，全体按它的等级加攻击；卓越元素加一系；自由降解；和平使者拖慢对手的卷轴
        Scrolls(1, 3, 6, 7, 8, 21);
        // Rebuilds the bar from the save arrays, since the running battle does not re-read Scrolls
        // by itself.
        panel.ScrollStateDisplay(Battle.Save.EquiScrollState, Battle.Save.EquiScrollID, Battle.Save.EquiScrollNumber);
        ElementPreset tower = Battle.Put(8, 111);
        Battle.Put(9, 13);
        use(0);
        MonsterPreset victim = Battle.Monster(UnitCategory.精英, 3);
        int rival = Gc.GetMonsterCollection(CampType.电脑).Count;
        // Damage equal to the victim's full life kills it, and the evil-transfer scroll then adds
        // one monster to the computer's side.
        victim.physicsAttack((int)victim.Life, tower);
        Assert.Equal(rival + 1, Gc.GetMonsterCollection(CampType.电脑).Count);
        use(1);
        game.Wait(0.1f);
        Assert.Equal(0, Battle.At(9));
        // With the element on cell 9 eaten, attack without the ground bonus is exactly four times
        // the base.
        Assert.Equal(4 * tower.AttackForceBase, tower.AttackForce - tower.AttackForceGroundAdd);
        use(2);
        Assert.True(Gc.gameUIController.abilityReminder.gameObject.activeSelf && player.scrollEffects[4].gameObject.activeSelf);
        Assert.Single(player.scrollElementAdditions, v => v == 3.5f);
        use(3);
        Battle.Put(10, 13);
        // Free degrade lets the same element be downgraded twice in a row, half a second apart: 13
        // → 12 → 11.
        for (int level = 2; level > 0; level--)
        {
            game.Run("pointer click " + Battle.Cell(10));
            game.Run("click PlayerPanel.ElementDowngrade");
            Assert.Equal(10 + level, Battle.At(10));
            game.Wait(0.5f);
        }
        use(4);
        // Peace messenger stretches every computer scroll cooldown to at least 9 seconds.
        Assert.All(Gc.gameUIController.computerPanel.playerScrollPresets, sp => Assert.True(sp.scrollCD >= 9));
        game.Wait(10);
        Assert.True(tower.AttackForce < 2 * tower.AttackForceBase && player.scrollElementAdditions.All(v => v == 0));

        //领主否决、净化没有可做的事不用掉；快速召唤加快充能；恶意之风、召唤封停、公平命运、压制元素只在竞技里能用
        Scrolls(1, 16, 23, 24, 19, 20);
        panel.ScrollStateDisplay(Battle.Save.EquiScrollState, Battle.Save.EquiScrollID, Battle.Save.EquiScrollNumber);
        // Lord veto and purify have nothing to act on here, so their counts stay at 1.
        Assert.Equal(1, use(0).scrollNumber);
        Assert.Equal(1, use(1).scrollNumber);
        use(2);
        Assert.Equal(2f, PlayerPanel.ChargingSpeed, 4);
        // Scrolls 19 and 20 are refused outside competitive mode: the count stays 1, they are not
        // in use, and the use mask shows.
        Assert.All(new[] { use(3), use(4) }, sp => Assert.True(sp.scrollNumber == 1 && !sp.isUse && sp.useMask.gameObject.activeSelf));
        Scrolls(1, 25, 26, 9);
        panel.ScrollStateDisplay(Battle.Save.EquiScrollState, Battle.Save.EquiScrollID, Battle.Save.EquiScrollNumber);
        Assert.All(new[] { use(0), use(1) }, sp => Assert.Equal(1, sp.scrollNumber));
        use(2);
        Assert.True(player.freeSettle);
        Assert.Equal(12, player.scrollReels);

        //用掉的数量存进了存档，再开游戏还是这么多
        Assert.Equal(new[] { 1, 1, 0 }, new[] { 16, 25, 9 }.Select(id => Battle.Save.scrollDatas.Find(s => s.ScrollID == id).ScrollNumber));
        // A new session on the same profile reloads the save. Scroll 2 started at 2 and keeps 1,
        // and each other scroll listed that was spent stays at 0.
        GameSession again = new GameSession(game.Profile);
        again.WaitFor("HomePageScene");
        Assert.Equal(new[] { 1, 0, 0, 1, 0, 0 }, new[] { 2, 4, 3, 16, 24, 9 }.Select(id => Battle.Save.scrollDatas.Find(s => s.ScrollID == id).ScrollNumber));
    }

    [Fact]
    public void AScrollUsedAgainWhileItLastsIsTakenBackWhole()
    {
        GameSession game = Battle.Start();
        PlayerController player = Gc.playerController;
        PlayerPanel panel = Gc.gameUIController.playerPanel;
        player.bloodLoss = false;
        //同一卷轴装两个槽，效果期间再用一次：卓越元素、超载（吃掉2级、3级元素）、快速召唤
        Battle.Put(8, 12);
        Battle.Put(10, 23);
        // The first bar holds 7, 7, 6, 6 and 24, and all five are used. Then 24 alone is used
        // again while its first use is still running.
        foreach (int[] ids in new[] { new[] { 7, 7, 6, 6, 24 }, new[] { 24 } })
        {
            Scrolls(1, ids);
            panel.ScrollStateDisplay(Battle.Save.EquiScrollState, Battle.Save.EquiScrollID, Battle.Save.EquiScrollNumber);
            for (int slot = 0; slot < ids.Length; slot++) game.Run("pointer click playerPanel/playerScrollPresets" + slot);
        }
        // The two overload uses eat both placed elements.
        Assert.Empty(player.elementPresets);
        // Two quick-summon uses still give a charging multiplier of 2.
        Assert.Equal(2f, PlayerPanel.ChargingSpeed, 4);
        //到期后加成全部撤去
        game.Wait(10.5f);
        // After 10.5 seconds, every element bonus and the charging multiplier are back at 0 and 1.
        Assert.All(player.scrollElementAdditions, v => Assert.Equal(0, v, 4));
        Assert.Equal(1f, PlayerPanel.ChargingSpeed, 4);
    }

    [Fact]
    public void TheComputerUsesTheSameScrollsAsSoonAsTheyAreReady()
    {
        GameSession game = new GameSession().Home();
        // Each of the five scrolls is stocked with 2, so a count of 1 shows one use and 0 shows
        // two.
        Scrolls(2, 2, 3, 6, 8, 10);
        Battle.Start(game: game);
        Gc.playerController.bloodLoss = false;
        ComputerController computer = Gc.computerController;
        List<ScrollPreset> bar = Gc.gameUIController.computerPanel.playerScrollPresets;
        //开战就用：紧急关停、恶魔转移、心之守护、自由降解；有了元素再用超载
        Assert.True(Battle.Until(game, () => bar.All(sp => sp.scrollNumber == 1), 5));
        Assert.True(computer.emergencyClose && computer.evilTransfer && computer.heartGuarder && computer.heartGuarderHp == 1 && computer.freeDegrade && computer.overload);
        Assert.All(bar, sp => Assert.True(sp.scrollCD > 50 && sp.IconMask.fillAmount > 0.8f && sp.textNumber.text == "1"));
        // The computer's uses do not touch the player's equipped counts in the save.
        Assert.Equal(new[] { 2, 2, 2, 2, 2 }, Battle.Save.EquiScrollNumber);
        //电脑打死的怪物送到玩家这边
        computer.AddMonster(UnitCategory.喽啰, 1);
        MonsterPreset victim = Gc.GetMonsterCollection(CampType.电脑).Last();
        int mine = Battle.Monsters.Count;
        // The computer's tower kills the monster, and the transfer sends one to the player's side.
        victim.physicsAttack((int)victim.Life, computer.elementPresets[0]);
        Assert.Equal(mine + 1, Battle.Monsters.Count);
        //冷却好了再用一次：电脑的自由降解不碰玩家的降级冷却
        Battle.Put(8, 13);
        // Waits 52 seconds, past the cooldowns above 50 checked earlier, so the computer's second
        // round comes up.
        game.Wait(52);
        game.Run("pointer click " + Battle.Cell(8));
        game.Run("click PlayerPanel.ElementDowngrade");
        Assert.True(Battle.Until(game, () => bar.All(sp => sp.scrollNumber == 0), 10));
        // The player's own downgrade cooldown is still above 10, untouched by the computer's free
        // degrade.
        Assert.True(Gc.gameUIController.playerPanel.degradeCD > 10);
    }

    [Fact]
    public void ScrollDebuffsFromTheOpponentLandOnThePlayersSide()
    {
        GameSession game = Battle.Start();
        PlayerController player = Gc.playerController;
        player.bloodLoss = false;
        ElementPreset fire = Battle.Put(8, 23);
        MonsterPreset first = Battle.Tough(UnitCategory.精英, 1);
        MonsterPreset second = Battle.Tough(UnitCategory.精英, 2);
        //对手的压制元素：元素攻击力降低，提示被压制的元素系，后放的元素也被压制，到时恢复
        player.ReceiveScrollDeBuff(new object[] { ScrollDeBuffCategory.压制元素, 10f, 0.3f, (int)ElementSystem.火 });
        ElementPreset later = Battle.Put(9, 33);
        game.Wait(0.5f);
        Assert.True(player.scrollDebuffEffects[0].gameObject.activeSelf && Gc.gameUIController.abilityReminder.gameObject.activeSelf);
        Assert.Equal(new[] { 21, 21 }, new[] { fire.AttackForce, later.AttackForce });
        //洪水猛兽送来五只怪物
        player.ReceiveScrollDeBuff(new object[] { ScrollDeBuffCategory.洪水猛兽, 5f });
        HashSet<MonsterPreset> flood = new HashSet<MonsterPreset>();
        // Called monsters are collected across frames, in case some die before all five are out.
        Battle.Until(game, () => { flood.UnionWith(Battle.Monsters.Where(m => m.isCall)); return flood.Count == 5; }, 4);
        Assert.Equal(5, flood.Count);
        //公平命运让一只挨打全体掉血；恶意之风加快怪物；召唤封停；和平使者拖慢卷轴；强敌来袭让新来的怪物变强
        player.ReceiveScrollDeBuff(new object[] { ScrollDeBuffCategory.公平命运, 10f });
        player.ReceiveScrollDeBuff(new object[] { ScrollDeBuffCategory.恶意之风, 10f, 0.5f });
        player.ReceiveScrollDeBuff(new object[] { ScrollDeBuffCategory.召唤封停, 10f });
        player.ReceiveScrollDeBuff(new object[] { ScrollDeBuffCategory.和平使者, 10f });
        player.ReceiveScrollDeBuff(new object[] { ScrollDeBuffCategory.强敌来袭, 10f, 1.5f });
        MonsterPreset strong = Battle.Monster(UnitCategory.喽啰, 1);
        game.Wait(0.5f);
        Assert.True(player.scrollDebuffEffects.All(e => e.gameObject.activeSelf));
        // The base speed of 80 raised by 0.5 gives 80 × 1.5 = 120.
        Assert.Equal(120, first.MoveSpeed);
        Assert.Contains(first.effectPresets, e => e.effectName == "012");
        long[] lives = { first.Life, second.Life };
        first.physicsAttack(100, fire);
        // One hit of 100 on the first monster takes 100 from both.
        Assert.Equal(lives.Select(l => l - 100), new[] { first.Life, second.Life });
        Assert.False(Gc.gameUIController.playerPanel.callForAscension);
        Assert.All(Gc.gameUIController.playerPanel.playerScrollPresets, sp => Assert.True(sp.scrollCD >= 9));
        // The new minion's base life is the data value × 1.5, truncated to a long.
        Assert.Equal((long)(1.5f * GameData.getSingleData<MonsterData>(1).Freak[0]), strong.LifeBase);
        //到时都恢复
        game.Wait(10);
        Assert.True(player.scrollDebuffEffects.All(e => !e.gameObject.activeSelf) && Gc.gameUIController.playerPanel.callForAscension);
        // After ten seconds, attack is back at 30 and speed at 80.
        Assert.Equal(new[] { 30, 30, 80 }, new[] { fire.AttackForce, later.AttackForce, first.MoveSpeed });
    }

    [Fact]
    public void BossSkillsAreCastAtTheirPathStepsAfterATwoSecondWarning()
    {
        GameSession game = Start();
        PlayerController player = Gc.playerController;
        player.bloodLoss = false;
        // Slot 0 holds scroll 23, used for purify below, and slot 1 holds scroll 16, used for the
        // veto.
        Scrolls(1, 23, 16);
        Gc.gameUIController.playerPanel.ScrollStateDisplay(Battle.Save.EquiScrollState, Battle.Save.EquiScrollID, Battle.Save.EquiScrollNumber);
        //到数据里的第4步时出现两秒的预警（技能图标）
        MonsterPreset warn(int bossID, CampType camp = CampType.玩家)
        {
            Battle.Clear(game);
            Gc.computerController.RemoveElements();
            foreach (int cell in new[] { 8, 10, 16, 24 }) Battle.Put(cell, 11 + cell % 3);
            MonsterPreset boss = Battle.Boss(bossID, 3, camp);
            Assert.True(Battle.Until(game, () => boss.skillCasting, 10));
            Assert.Equal(GameData.getSingleData<MonsterAbilityData>(bossID).MatrixsReleaseID[0], boss.step);
            Assert.Contains(boss.effectPresets, e => e.effectName == GameData.getSingleData<MonsterAbilityData>(bossID).Icon);
            return boss;
        }
        //然后施法
        MonsterPreset cast(MonsterPreset boss)
        {
            // Nothing may have landed yet during the warning. The cast then has to finish within 3
            // seconds.
            Assert.False(player.voidLord || player.sealElementPresets.Count > 0);
            Assert.True(Battle.Until(game, () => !boss.skillCasting, 3));
            game.Wait(0.1f);
            return boss;
        }
        //虚空领主：封锁召唤五秒
        cast(warn(1));
        Assert.True(player.voidLord && !Gc.gameUIController.playerPanel.callForAscension && player.scrollEffects[0].gameObject.activeSelf);
        game.Wait(5);
        Assert.True(!player.voidLord && Gc.gameUIController.playerPanel.callForAscension);
        //虚无守护者：封印一个元素，它不再攻击；净化解除封印
        cast(warn(2));
        // Exactly one element is sealed, taken out of the active list, and alone shows the seal
        // mark.
        ElementPreset seal = Assert.Single(player.sealElementPresets);
        Assert.True(seal.isSeal && !player.elementPresets.Contains(seal));
        Assert.Equal(new[] { seal }, player.elementPresets.Append(seal).Where(e => e.elementSeal.gameObject.activeSelf));
        game.Wait(1.5f);
        // The half-second wait lets shots already in flight land. After that, total damage must
        // stay the same for two seconds.
        long damage = seal.TotalDamage;
        game.Wait(2);
        Assert.Equal(damage, seal.TotalDamage);
        game.Run("pointer click playerPanel/playerScrollPresets0");
        Assert.True(!seal.isSeal && player.elementPresets.Contains(seal) && player.sealElementPresets.Count == 0 && !seal.elementSeal.gameObject.activeSelf);
        //虚无掠夺者：吞掉一个元素，回两成生命
        MonsterPreset marauder = warn(3);
        marauder.LifeBase = 100000;
        marauder.Life = 50000;
        cast(marauder);
        Assert.Equal(3, player.elementPresets.Count);
        // 50000 plus 20% of the 100000 base gives 70000. The lower bound leaves room for damage
        // the towers deal meanwhile.
        Assert.InRange(marauder.Life, 65000, 70000);
        //虚空召唤师：召来五只小怪和一只精英
        cast(warn(4));
        game.Wait(3);
        Assert.Equal(new[] { 5, 1 }, new[] { UnitCategory.喽啰, UnitCategory.精英 }.Select(c => Battle.Monsters.Count(m => m.isCall && m.UnitCategory == c)));
        //虚无无序：打乱元素的位置
        int[] before = Enumerable.Range(0, 28).Select(Battle.At).ToArray();
        cast(warn(5));
        int[] shuffled = Enumerable.Range(0, 28).Select(Battle.At).ToArray();
        Assert.False(before.SequenceEqual(shuffled));
        // Sorting the non-empty ids of all 28 cells shows that the same elements were only moved
        // around.
        Assert.Equal(before.Where(id => id != 0).OrderBy(id => id), shuffled.Where(id => id != 0).OrderBy(id => id));
        //每次施法按新的乱序落位
        cast(warn(5));
        Assert.False(shuffled.SequenceEqual(Enumerable.Range(0, 28).Select(Battle.At)));
        //领主否决：预警时用掉，首领的技能不再放出
        MonsterPreset denied = warn(1);
        // The veto is used during the two-second warning, so voidLord never turns on.
        game.Run("pointer click playerPanel/playerScrollPresets1");
        cast(denied);
        game.Wait(1);
        Assert.True(!player.voidLord && Gc.gameUIController.playerPanel.playerScrollPresets[1].scrollNumber == 0);
        //电脑一方的首领在电脑的路上施法
        cast(warn(1, CampType.电脑));
        Assert.True(Gc.computerController.voidLord);
    }

    /// <summary>场景里（还没打开的）面板</summary>
    static T Panel<T>() where T : Component
    {
        // Looks up a sibling of the game UI root by the component type's name. Transform.Find also
        // returns inactive children, so panels that have not been opened yet are found.
        return Gc.gameUIController.transform.parent.Find(typeof(T).Name).GetComponent<T>();
    }

    [Fact]
    public void AnExpressionShowsForTwoSecondsAndSurrenderEndsTheBattleAsALoss()
    {
        GameSession game = Battle.Start();
        PlayerPanel panel = Gc.gameUIController.playerPanel;
        Panel<ExpressionPanel>().OpenPanel();
        // Choosing an expression closes the panel, and the expression replaces the chat for two
        // seconds.
        game.Run("click ExpressionPanel.ClickButton 3");
        Assert.False(Panel<ExpressionPanel>().gameObject.activeSelf);
        Assert.True(panel.expression.gameObject.activeSelf && !panel.chat.gameObject.activeSelf);
        game.Wait(2.1f);
        Assert.True(!panel.expression.gameObject.activeSelf && panel.chat.gameObject.activeSelf);

        //取消投降接着打；确定投降就结束这一局
        SurrenderPanel surrender = Panel<SurrenderPanel>();
        surrender.gameObject.SetActive(true);
        game.Run("click SurrenderPanel.CancelSurrender");
        // Cancelling leaves BattleResult true, so the battle goes on.
        Assert.True(!surrender.gameObject.activeSelf && GlobalManager.BattleResult);
        surrender.gameObject.SetActive(true);
        game.Run("click SurrenderPanel.DetermineSurrender");
        Assert.False(surrender.gameObject.activeSelf || GlobalManager.BattleResult);
        Assert.NotNull(Host.Find("GameEndPanel"));
        // Surrendering records exactly one battle.
        Assert.Equal(1, Battle.Save.GetCombatRecordData(GameMode.普通模式).AllBattlesNumber);
    }

    [Fact]
    public void AForcedStopCountsDownTenSecondsWithTheGameFrozenAndEndsTheBattleOnce()
    {
        GameSession game = Battle.Start();
        MandatoryStopPanel stop = Panel<MandatoryStopPanel>();
        stop.OpenPanel();
        float frozen = Time.time;
        game.Wait(5);
        // The game clock stays frozen while the stop panel counts down, so Time.time does not
        // move.
        Assert.Equal(frozen, Time.time);
        Assert.Equal("5s", stop.text.text);
        Assert.True(GlobalManager.BattleResult);
        game.Wait(5.5f);
        // After ten seconds, the battle ends once: the counter text stops changing, and only one
        // battle is recorded.
        Assert.False(GlobalManager.BattleResult);
        Assert.NotNull(Host.Find("GameEndPanel"));
        string shown = stop.text.text;
        game.Wait(5);
        Assert.Equal(shown, stop.text.text);
        Assert.Equal(1, Battle.Save.GetCombatRecordData(GameMode.普通模式).AllBattlesNumber);
    }
}
