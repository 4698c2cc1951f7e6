/*
 * Creates the prefab instances for skill effects (mist, boulder, bunker, package, balloon,
 * fireball, stone, mud, arrow, barrier, vortex, satellite, portal, cavalry) and for buff icons.
 * Most of them go under the UI's buff display layer and are wired to the shared game and UI
 * controllers. Awake stores the instance in the static pc so other code can reach it. Several
 * spawners keep the newest instance in a field such as curtBoulder, curtQi, lawWallST, curtPortal
 * or pack. A package is built in two phases: EstablishPacking creates it hidden and records
 * monsters, and PackingDisplay shows it half a second later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PresetControl : MonoBehaviour {

    /// <summary>
    /// 召唤出的包裹
    /// </summary>
    public PackingPrest pack;

    /// <summary>
    /// Monsters whose life is summed into the pending package. EstablishPacking adds to this list
    /// and PackingDisplay destroys them and empties it, so calls made before the delayed display
    /// all land in the same list.
    /// </summary>
    List<MonsterPreset> packMonsters = new List<MonsterPreset>();

    /// <summary>
    /// 勒令结界
    /// </summary>
    public LawWall lawWallST;

    /// <summary>
    /// 传送阵
    /// </summary>
    public Portal curtPortal;

    /// <summary>
    /// 石巨人
    /// </summary>
    public BoulderPreset curtBoulder;

    /// <summary>
    /// 气球
    /// </summary>
    public QiBallPrest curtQi;

    /// <summary>
    /// 等待时间
    /// </summary>
    public float castTimeWill;

    /// <summary>
    /// 预设物体单例
    /// </summary>
    public static PresetControl pc;

    /// <summary>
    /// 游戏UI控制器
    /// </summary>
    public GameUIController guic;

    /// <summary>
    /// 游戏逻辑
    /// </summary>
    public GameControl gc;

    /// <summary>
    /// 拖拽升级
    /// </summary>
    public DragGridHelper dgh;

    /// <summary>
    /// 网络数据传输
    /// </summary>
    public NetworkController nc;

    /// <summary>
    /// 游戏开始
    /// </summary>
    public GameStartPanel gsp;

    /// <summary>
    /// 特效控制器
    /// </summary>
    public EffectsController ec;

    /// <summary>
    /// 暴击展示
    /// </summary>
    public CritDisplay critDisplay;

    /// <summary>
    /// 迷雾预设值
    /// </summary>
    public MistPreset mistPreset;

    /// <summary>
    /// 石头预设值
    /// </summary>
    public BoulderPreset boulderPreset;

    /// <summary>
    /// 堡垒预设值
    /// </summary>
    public BunkerPreset bunkerPreset;

    /// <summary>
    /// 包裹预设值
    /// </summary>
    public PackingPrest packingPrest;

    /// <summary>
    /// 气球预设值
    /// </summary>
    public QiBallPrest qiBallPrest;

    /// <summary>
    /// 猎魔者的狂欢预设值
    /// </summary>
    public KillerBonusPreset killerBonusPreset;

    /// <summary>
    /// 火球预设值
    /// </summary>
    public FireBallPreset fireBallPreset;

    /// <summary>
    /// 增益预设值
    /// </summary>
    public BuffDisplayPreset buffDisplayPreset;

    /// <summary>
    /// 泥地预设值
    /// </summary>
    public MudLand mudLand;

    /// <summary>
    /// 魔法飞地预设值
    /// </summary>
    public MagicArrow magicArrow;

    /// <summary>
    /// 勒令结界预设值
    /// </summary>
    public LawWall lawWall;

    /// <summary>
    /// 龙卷风预设值
    /// </summary>
    public Vortex vortex;

    /// <summary>
    /// 小型卫星预设值
    /// </summary>
    public SmallSatellite smallSatellite;

    /// <summary>
    /// 传送阵预设值
    /// </summary>
    public Portal portal;

    /// <summary>
    /// 骑兵预设值
    /// </summary>
    public Cavalry cavalry;


    /// <summary>
    /// Destroys the package that PackingDisplay last published, if there is one. The field is not
    /// cleared, but Unity's overloaded null check treats a destroyed object as null, so a second
    /// call does nothing.
    /// </summary>
    public void InitData() {
        if (packing != null) { Destroy(packing.gameObject); }
    }

    /// <summary>
    /// 包裹标签
    /// </summary>
    [System.NonSerialized]
    public PackingPrest packing;

    /// <summary>
    /// 格子标签
    /// </summary>
    [System.NonSerialized]
    public BattleGridPreset gridPreset;

    /// <summary>
    /// 元素标签
    /// </summary>
    [System.NonSerialized]
    public ElementPreset elementPreset;

    /// <summary>
    /// An element equal to the held elementPreset is placed onto gridPreset. Any other element is
    /// discarded. When ep is null in the 待选 drag mode, elements are rescattered and the held
    /// reference is cleared first, so the destroy branch below is skipped.
    /// </summary>
    public void ElementModify(ElementPreset ep) {
        if (ep != null && ep == elementPreset) {
            gridPreset.AddElement(ep);
        } else {
            if (ep == null && dgh.dragDropType == DragDropType.待选) {
                guic.playerPanel.RandomElementPosition(null);
                elementPreset = null;
            }

            // Destroys the held element and has the player controller re-check element state
            // afterwards.
            if (elementPreset != null) {
                elementPreset.DestroyElement();
                gc.playerController.JudgingElementState();
            }
        }
    }

    /// <summary>
    /// Any caller that reads PresetControl.pc before this runs gets null. EstablishPacking and
    /// EstablishPortal go through pc, so they assume this object is that instance.
    /// </summary>
    private void Awake() {
        pc = this;
    }

    /// <summary>
    /// 建立暴击展示
    /// </summary>
    public void EstablishCritDisplay(Unit mp,string str) {
        // Passing false to SetParent keeps local values, so the world position is set again
        // afterwards to put the crit text on the unit.
        CritDisplay cd = Instantiate(critDisplay);
        cd.transform.SetParent(mp.transform, false);
        cd.GetComponent<RectTransform>().position = mp.transform.position;
        cd.OpenPanel(str, 1);
    }

    /// <summary>
    /// 建立迷雾
    /// </summary>
    public void EstablishMist(Vector3 v3, ElementPreset ep, MonsterPreset monster) {
        // The mist takes the monster's route and current step. Its target tf is the route point at
        // that step, or v3 itself when the step is past the end; for example, a 5-point route at
        // step 5 gives tf = v3.
        MistPreset mist = Instantiate(mistPreset);
        mist.transform.SetParent(guic.buffDisplayLayer.transform, false);
        mist.transform.position = v3;

        mist.vector3 = v3;
        mist.element = ep;
        mist.gameControl = gc;
        mist.ste = monster.step;
        if (monster.route.Count > monster.step) {
            mist.tf = monster.route[monster.step].position;
        } else {
            mist.tf = v3;
        }
        mist.Step = monster.step;
        mist.route = monster.route;
    }

    public void EstablishBoulder(Vector3 v3, ElementPreset ep, int set) {
        // The new boulder replaces curtBoulder; the earlier boulder is only dropped from that
        // field, not destroyed here.
        BoulderPreset ts = Instantiate(boulderPreset);
        ts.transform.SetParent(guic.buffDisplayLayer.transform, false);
        ts.set = set;
        ts.transform.position = v3;

        ts.vector3 = v3;
        ts.element = ep;
        ts.gameControl = gc;
        ts.uIController = guic;

        curtBoulder = ts;
    }

    public void EstablishBunkerPreset(Vector3 v3, ElementPreset ep) {
        // Unlike the boulder, the bunker is kept in no field after it is created.
        BunkerPreset bp = Instantiate(bunkerPreset);
        bp.transform.SetParent(guic.buffDisplayLayer.transform, false);
        bp.transform.position = v3;

        bp.vector3 = v3;
        bp.element = ep;
        bp.gameControl = gc;
        bp.uIController = guic;
    }

    /// <summary>
    /// 建立Packing
    /// </summary>
    public void EstablishPacking(MonsterPreset monster, ElementPreset ep, float multiple) {
        //封装包裹
        int step = monster.route.Count / 2;
        // The package sits on the route midpoint, found by integer division (9 points gives index
        // 4). In co-op (协作) mode index 4 is fixed, so the route needs at least 5 points or the
        // indexer throws.
        if (GlobalManager.gameMode == GameMode.协作) { step = 4; }
        Vector3 position = monster.route[step].transform.position;

        // The package takes the element's camp and the 包裹 category before InitData runs.
        PackingPrest pp = Instantiate(packingPrest);
        pp.transform.SetParent(guic.buffDisplayLayer.transform, false);
        pp.transform.position = position;

        pp.uIController = guic;
        pp.CampType = ep.CampType;
        pp.UnitCategory = UnitCategory.包裹;
        pp.InitData();

        //收集怪物
        int totalLife = 0;
        List<MonsterPreset> monsters = null;
        // Both modes pull monsters of the element's camp toward the package position and step; the
        // only difference is the flag passed to GetMonsterCollection.
        if (GlobalManager.gameMode == GameMode.协作) {
            monsters = pc.gc.GetMonsterCollection(ep.CampType, true);
            gc.GatheringMonsters(ep.CampType, position, step);
        } else {
            monsters = pc.gc.GetMonsterCollection(ep.CampType, false);
            gc.GatheringMonsters(ep.CampType, position, step);
        }

        // Each monster's life is truncated before it is added: lives of 120.7 and 80.5 sum to 200.
        if (monsters != null && monsters.Count > 0) {
            foreach (var item in monsters) {
                totalLife += (int)item.Life;
                packMonsters.Add(item);
            }
        }

        //数据封装
        if (GlobalManager.gameMode == GameMode.协作) {
            // Co-op halves the package life. With totalLife 200 and multiple 1.5, co-op gives 150
            // and other modes give 300, each truncated to int.
            pp.Life = (int)(totalLife * multiple / 2f);
        } else {
            pp.Life = (int)(totalLife * multiple);
        }

        pack = pp;
        // The package stays hidden until PackingDisplay runs. Invoke finds that method by its name
        // string, so renaming it stops the display with no compile error.
        pack.gameObject.SetActive(false);
        Invoke("PackingDisplay", 0.5f);
    }

    /// <summary>
    /// Publishes pack as packing for InitData, shows it, and then removes the recorded monsters
    /// from game control and destroys them.
    /// </summary>
    private void PackingDisplay() {

        packing = pack;

        pack.gameObject.SetActive(true);

        foreach (var item in packMonsters) {
            // Skips monsters that Unity destroyed during the half-second delay.
            if (item != null) {
                gc.RemoveMonster(item);
                Destroy(item.gameObject);
            }
        }
        packMonsters.Clear();
    }

    /// <summary>
    /// 建立气球
    /// </summary>
    public void EstablishQI(Vector3 v3, ElementPreset ep, MonsterPreset monster, int set) {

        // First throws InvalidOperationException when skillIcon has no sprite with that name;
        // every icon lookup below depends on this.
        QiBallPrest qbp = Instantiate(qiBallPrest);

        qbp.image.sprite = guic.skillIcon.First(a => { return a.name == "006"; });

        qbp.transform.SetParent(guic.buffDisplayLayer.transform, false);

        qbp.gameControl = gc;
        // Unlike the mist, ste takes the caller's set rather than the monster's step, and tf is
        // the spawn point itself.
        qbp.ste = set;
        qbp.transform.position = v3;

        qbp.tf = v3;
        qbp.Step = monster.step;
        qbp.route = monster.route;
        qbp.element = ep;
        curtQi = qbp;
    }

    /// <summary>
    /// 建立猎魔者的狂欢
    /// </summary>
    public void EstablishKillerBonus(Vector3 v3, ElementPreset ep, MonsterPreset monster) {
        // Only the icon, position and a 0.5 timing are set; this effect gets no game controller
        // reference.
        KillerBonusPreset kbp = Instantiate(killerBonusPreset);

        kbp.image.sprite = guic.skillIcon.First(a => { return a.name == "007"; });

        kbp.transform.SetParent(guic.buffDisplayLayer.transform, false);
        kbp.transform.position = v3;

        kbp.time = 0.5f;
    }

    /// <summary>
    /// 建立火球
    /// </summary>
    public void EstablishFireBall(Vector3 v3, ElementPreset ep) {
        // The fireball gets time 0.2 and endTime 0.5.
        FireBallPreset fbp = Instantiate(fireBallPreset);

        fbp.image.sprite = guic.skillIcon.First(a => { return a.name == "008"; });

        fbp.transform.SetParent(guic.buffDisplayLayer.transform, false);
        fbp.transform.position = v3;

        fbp.gameControl = gc;
        fbp.time = 0.2f;
        fbp.endTime = 0.5f;
    }

    /// <summary>
    /// 建立冲击石
    /// </summary>
    public void EstablishStone(Vector3 v3, ElementPreset ep) {
        // Reuses the fireball prefab with another icon, growing from scale 0.3 to endScale 0.5.
        FireBallPreset fbp = Instantiate(fireBallPreset);

        fbp.image.sprite = guic.skillIcon.First(a => { return a.name == "045"; });

        fbp.transform.SetParent(guic.buffDisplayLayer.transform, false);
        fbp.transform.position = v3;

        fbp.gameControl = gc;
        fbp.time = 0.2f;
        fbp.endTime = 0.5f;
        fbp.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        fbp.endScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    /// <summary>
    /// 建立增益的展示
    /// </summary>
    public void EstablishBuffDisplay(string icon, Unit unit, float time = 0) {

        // Times are absolute Time.time values rather than durations; 0 means end one second from
        // now.
        if (time == 0) { time = Time.time + 1f; }

        // A unit keeps one display per icon. A repeated icon only moves that display's end time
        // and returns without spawning.
        if (unit.buffDisplayPresets != null && unit.buffDisplayPresets.Count > 0) {
            try {
                foreach (var item in unit.buffDisplayPresets) {
                    if (item.effectAnimation == icon) {
                        item.endTime = time;
                        return;
                    }
                }
            } catch (System.Exception) {
                throw;
            }
        }

        BuffDisplayPreset bdp = Instantiate(buffDisplayPreset);

        // Units with an element system get a 110 box; other units get 60.
        if (unit.ElementSystem != null && unit.ElementSystem.Length != 0) {
            bdp.GetComponent<RectTransform>().sizeDelta = new Vector2(110, 110);
        } else {
            bdp.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
        }

        bdp.effectAnimation = icon;
        bdp.unit = unit;
        bdp.endTime = time;

        bdp.transform.SetParent(unit.transform, false);
        bdp.gameUIController = guic;
        bdp.InitData();

        // buffDisplayPresets must be non-null here. The check above only guards the lookup, not
        // this Add.
        unit.buffDisplayPresets.Add(bdp);
    }

    /// <summary>
    /// The position overload neither looks for duplicates nor records the display in any list.
    /// </summary>
    public void EstablishBuffDisplay(string icon, Vector3 v3, float time = 0) {

        if (time == 0) { time = Time.time + 1f; }

        BuffDisplayPreset bdp = Instantiate(buffDisplayPreset);

        bdp.effectAnimation = icon;
        bdp.endTime = time;
        bdp.transform.SetParent(guic.buffDisplayLayer.transform, false);
        bdp.transform.position = v3;
        bdp.gameUIController = guic;
        bdp.InitData();
    }

    /// <summary>
    /// 删除增益的效果展示
    /// </summary>
    public void RemoveBuffDisplay(string icon, Unit unit) {
        // Removes only the first match, which is the only one the unit overload ever keeps.
        // buffDisplayPresets must not be null.
        BuffDisplayPreset bdp = unit.buffDisplayPresets.FirstOrDefault((BuffDisplayPreset a) => { return a.effectAnimation == icon; });

        if (bdp != null) {
            unit.buffDisplayPresets.Remove(bdp);
            Destroy(bdp.gameObject);
        }
    }

    /// <summary>
    /// 灼烧类型怪物
    /// </summary>
    public void BurningMonster(Unit ReleaseUnit, Unit ReceiveUnit, Ability ability) {
        // Params[0] is the periodic damage value and Params[1] the maximum stack count.
        // Convert.ToSingle throws when a value can't be converted, and the index throws when fewer
        // than two params exist.
        float paramsMore = System.Convert.ToSingle(ability.Params[0]);
        float superposition = System.Convert.ToSingle(ability.Params[1]);
        HurtBuff hb = new HurtBuff();
        hb.InitialValue();
        hb.ExecuteCategory = ExecuteCategory.周期;
        hb.buffCategory = BuffCategory.持续伤害;
        hb.value = paramsMore;
        hb.DurationTime = 50;
        hb.EndTime = Time.time + 50;
        hb.ParentUnit = ReleaseUnit;
        hb.HurtUnit = ReceiveUnit;
        hb.addLayerMax = (int)superposition;
        hb.Ability = ability;
        ReceiveUnit.addBuff(hb);

        // The icon uses the first effect animation and the same end time as the buff, 50 seconds
        // from now.
        EstablishBuffDisplay(ability.AbilityCategory.EffectAnimation[0], ReceiveUnit, hb.EndTime);
    }

    /// <summary>
    /// 增益状态展示
    /// </summary>
    public void BuffEffectDisplay(Buff buff, Unit unit) {
        // Only attack speed, attack and crit buffs get an icon; every other category shows
        // nothing.
        switch (buff.buffCategory) {
            case BuffCategory.攻击速度:
            //攻速
            EstablishBuffDisplay("066", unit, buff.EndTime);
            break;
            case BuffCategory.攻击力:
            case BuffCategory.攻击值:
            //攻击力与攻击值
            EstablishBuffDisplay("065", unit, buff.EndTime);
            break;
            case BuffCategory.暴击几率:
            case BuffCategory.暴击伤害:
            //暴击率与暴击伤害
            EstablishBuffDisplay("067", unit, buff.EndTime);
            break;

        }
    }

    /// <summary>
    /// 建立泥土地
    /// </summary>
    public void EstablishMudLand(int latticeID, Vector3 v3, ElementPreset ep) {

        MudLand ml = Instantiate(mudLand);

        ml.transform.SetParent(guic.buffDisplayLayer.transform, false);
        ml.transform.position = v3;

        ml.gameControl = gc;
        ml.vector3 = v3;
        ml.element = ep;

        ml.image.sprite = guic.skillIcon.First(a => { return a.name == "012"; });

        // The mud is added to the element's fields before InitDisplay runs.
        ep.fields.Add(ml);

        ml.InitDisplay();
    }

    /// <summary>
    /// 建立魔法飞地
    /// </summary>
    public void EstablishMagicArrow(Vector3 v3, ElementPreset ep) {

        MagicArrow magic = Instantiate(magicArrow);


        magic.transform.SetParent(guic.buffDisplayLayer.transform, false);
        // The arrow starts at the element, not at v3. v3 is only a direction: its local up turns
        // to face v3, and vector3 holds the unit direction, so (3,4,0) becomes (0.6,0.8,0).
        magic.transform.position = ep.transform.position;
        magic.transform.rotation = Quaternion.FromToRotation(Vector3.up, v3.normalized);

        magic.gameControl = gc;
        magic.vector3 = v3.normalized;
        magic.element = ep;

        magic.image.sprite = guic.skillIcon.First(a => { return a.name == "013"; });

        magic.InitDisplay();
    }

    /// <summary>
    /// 建立勒令结界
    /// </summary>
    public void EstablishLawWall(Vector3 v3, ElementPreset ep, Vector3 direction) {
        LawWall law = Instantiate(lawWall);
        law.transform.SetParent(guic.buffDisplayLayer.transform, false);
        law.transform.position = v3;
        // The barrier is placed at v3 and turned along direction. Unlike the arrow, vector3 holds
        // the position.
        law.transform.rotation = Quaternion.FromToRotation(Vector3.up, direction.normalized);
        law.gameControl = gc;
        law.vector3 = v3;
        law.element = ep;
        law.image.sprite = guic.skillIcon.First(a => { return a.name == "014"; });
        law.InitDisplay();

        // Only the newest barrier stays in lawWallST.
        lawWallST = law;
    }

    /// <summary>
    /// 建立龙卷风
    /// </summary>
    public void EstablishVortex(Vector3 v3, ElementPreset ep, MonsterPreset monster, int set) {
        Vortex vtx = Instantiate(vortex);
        vtx.transform.SetParent(guic.buffDisplayLayer.transform, false);
        vtx.transform.position = v3;
        vtx.gameControl = gc;
        vtx.vector3 = v3;
        vtx.element = ep;
        // Like the balloon, ste takes set and tf the spawn point, while Step and route come from
        // the monster.
        vtx.ste = set;
        vtx.tf = v3;
        vtx.Step = monster.step;
        vtx.route = monster.route;
        vtx.image.sprite = guic.skillIcon.First(a => { return a.name == "015"; });
        vtx.InitDisplay();
    }


    /// <summary>
    /// 建立小型卫星
    /// </summary>
    public void EstablishSatellite(Vector3 v3, ElementPreset ep) {

        SmallSatellite sas = Instantiate(smallSatellite);

        sas.transform.SetParent(guic.buffDisplayLayer.transform, false);
        sas.transform.position = v3;

        sas.gameControl = gc;
        sas.vector3 = v3;
        sas.element = ep;

        sas.image.sprite = guic.skillIcon.First(a => { return a.name == "016"; });

        // Like the mud, the satellite joins the element's fields.
        ep.fields.Add(sas);

        sas.InitDisplay();
    }

    /// <summary>
    /// 建立传送阵
    /// </summary>
    public void EstablishPortal(Vector3 v3, ElementPreset ep) {
        Portal pl = Instantiate(portal);
        pl.image.sprite = guic.skillIcon.First(a => { return a.name == "017"; });

        pl.transform.SetParent(guic.buffDisplayLayer.transform, false);
        pl.transform.position = v3;

        pl.gameControl = gc;
        pl.vector3 = v3;
        pl.element = ep;
        pl.InitDisplay();
        // Stored through the static instance rather than this.
        pc.curtPortal = pl;
    }

    /// <summary>
    /// 建立骑兵
    /// </summary>
    public void EstablishCavalry(ElementPreset ep) {

        Cavalry cl = Instantiate(cavalry);
        // No position is set, so the cavalry keeps the prefab's local position under the layer.
        cl.transform.SetParent(guic.buffDisplayLayer.transform, false);

        cl.gameControl = gc;
        cl.element = ep;

        cl.image.sprite = guic.skillIcon.First(a => { return a.name == "018"; });

        cl.InitDisplay();

    }
    
}
