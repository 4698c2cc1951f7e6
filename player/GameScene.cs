/*
 * What the battle scene's file would hold (the host's part, not Unity's code): the game UI hub
 * with GameControl, the two camps' controllers (28 cells each, 145 apart, laid out by
 * GameControl; the player's board below, the computer's above), the player's and the computer's
 * panels, the layers, PresetControl with its prefabs, the end, surrender, stop and expression
 * panels, and the sprite arrays named as the data names them. DragGridHelper sits on the canvas,
 * so that a touch on a cell ("grid"), a pick ("elected"), a scroll ("Scroll") or the summon
 * button ("Skill") bubbles up to it.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sets up the battle scene's rule tables on a fresh SceneBuilder, then builds its scripts under
/// the canvas. The tables must be complete before the first Add, because Create fills every field
/// while the object is being made.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Every rule is keyed "Type.field" by the name of the declaring type, which is how Fill looks
    /// it up. If a field in a game script is renamed, its rule is silently dropped and the field
    /// falls back to Make's default placeholder.
    /// </summary>
    public static void Build(SceneBuilder b, Transform ui)
    {
        // The helper is added directly instead of through b.Add, so it is never registered as
        // shared and Fill never runs on it. Its three references are set by hand once the UI tree
        // exists.
        DragGridHelper dgh = ui.gameObject.AddComponent<DragGridHelper>();
        // Both fields share one delegate that returns this single helper. Without it, Make would
        // find no shared DragGridHelper and would create a new one as a child.
        b.values["PlayerPanel.dragGridHelper"] = b.values["PresetControl.dgh"] = c => dgh;
        //运行时才有的引用（场景文件里是空的）
        foreach (string key in new[] { "ElementPreset.battleGridPreset", "ElementPreset.blessing", "BattleGridPreset.elementPreset", "MonsterPreset.tf",
            "BasicsUnitController.currentBoss", "PlayerPanel.currentBattleGridPreset", "ElectedPreset.elementPreset", "ScrollPreset.unit",
            "BulletPreset.injure", "BulletPreset.target", "EffectPreset.unit", "EffectPreset.effectsController", "BuffDisplayPreset.unit",
            "PresetControl.pack", "PresetControl.lawWallST", "PresetControl.curtPortal", "PresetControl.curtBoulder", "PresetControl.curtQi",
            "Field.element", "MistPreset.element", "BoulderPreset.element", "BunkerPreset.element", "QiBallPrest.element",
            "KillerBonusPreset.element", "FireBallPreset.element" })
        {
            // A null result makes Fill skip SetValue, so each of these fields keeps its declared
            // initial value instead of getting a new placeholder object.
            b.values[key] = c => null;
        }
        // Create applies tags by type name to every object of that type, so every cell, pick and
        // scroll object carries its tag from the moment it is created.
        b.tags["BattleGridPreset"] = "grid";
        b.tags["ElectedPreset"] = "elected";
        b.tags["ScrollPreset"] = "Scroll";
        b.tags["MonsterPreset"] = "Monster";
        // Create adds RequireComponent types first, then these companions, then the script itself.
        b.companions["ElementPreset"] = new[] { typeof(RangerNet.RangerView) };
        b.companions["MonsterPreset"] = new[] { typeof(RangerNet.RangerView), typeof(CircleCollider2D), typeof(Rigidbody2D) };
        // The delegate receives the MonsterPreset component. Its CircleCollider2D already exists
        // because companions are added before the script, so the field gets that same collider,
        // now marked as a trigger.
        b.values["MonsterPreset.CircleCollider2D"] = c =>
        {
            CircleCollider2D collider = c.GetComponent<CircleCollider2D>();
            collider.isTrigger = true;
            return collider;
        };
        // Placeholders for prefab fields go under the inactive prefabRoot and are created with
        // register false. Each one is therefore its own template rather than the scene's shared
        // instance of that type.
        b.prefabs.UnionWith(new[] { "GameControl.elementPreset", "GameControl.monster", "ElementPreset.bulletPreset", "PlayerPanel.electedPreset",
            "PlayerPanel.formulaPrest", "GameEndPanel.secondDamagePreset", "EatChickenPanel.meleeIconPreset" });
        //大乱斗的头像栏：出局标记起初不显示
        b.shown.Add("EatChickenPanel");
        // Create starts every game type whose name ends in "Panel" inactive unless shown lists it.
        // A hidden "Type.field" key deactivates only that one field's object.
        b.hidden.Add("MeleeIconPreset.fail");
        //封印标记只在封印时显示
        b.hidden.Add("ElementPreset.elementSeal");
        // The Select prefixes each short name with "PresetControl.", so the entries match the keys
        // Fill builds.
        b.prefabs.UnionWith(new[] { "critDisplay", "mistPreset", "boulderPreset", "bunkerPreset", "packingPrest", "qiBallPrest", "killerBonusPreset",
            "fireBallPreset", "buffDisplayPreset", "mudLand", "magicArrow", "lawWall", "vortex", "smallSatellite", "portal", "cavalry" }.Select(f => "PresetControl." + f));
        //双方：格子、血量、技能冷却
        b.sizes["BasicsUnitController.battleGridPresets"] = Consts.LatticeData[0] * Consts.LatticeData[1];
        b.sizes["BasicsUnitController.hpImages"] = Consts.PLAYER_HP_COUNT;
        // The single element's key, "BasicsUnitController.heartGuarderHps[]", is listed in hidden
        // below, so that element starts inactive.
        b.sizes["BasicsUnitController.heartGuarderHps"] = 1;
        // Normally Make hands back the scene's shared instance of a component type. Listing the
        // key here makes each controller's scrollUnit a new object of its own.
        b.own.Add("BasicsUnitController.scrollUnit");
        // The length is the largest PublicCD plus one, so PublicCD itself is a valid index. For
        // example, a maximum of 3 gives length 4 and indices 0 to 3.
        int cds = GameData.getAllData<AbilityCategoryData>().Max(d => d.PublicCD) + 1;
        // Fill calls the delegate once per field and per controller, so each of these two fields
        // on each controller gets its own separate array.
        b.values["BasicsUnitController.AbilityCoolingTimes"] = b.values["BasicsUnitController.AbilityCoolingTimeBases"] = c => new float[cds];
        b.sizes["PlayerController.scrollEffects"] = 9;
        b.sizes["PlayerController.scrollDebuffEffects"] = 6;
        // There is one slot per declared SkillEffectCategory value, so the array's size follows
        // the enum.
        b.sizes["PlayerController.skillEffects"] = Enum.GetValues(typeof(SkillEffectCategory)).Length;
        b.values["PlayerController.skillEffectTimes"] = c => new float[Enum.GetValues(typeof(SkillEffectCategory)).Length];
        b.hidden.UnionWith(new[] { "BasicsUnitController.heartGuarderHps[]", "PlayerController.scrollEffects[]", "PlayerController.scrollDebuffEffects[]",
            "PlayerController.skillEffects[]", "AbilityReminder" });
        //面板
        b.sizes["PlayerPanel.buttons"] = 7;
        b.sizes["PlayerPanel.playerScrollPresets"] = b.sizes["ComputerPanel.playerScrollPresets"] = 5;
        b.hidden.UnionWith(new[] { "PlayerPanel.buttons[]", "PlayerPanel.content" });
        // RewardType.End is used as a count, so indices 0 up to End minus 1 exist for each of the
        // four arrays.
        b.sizes["GameEndPanel.singleAwardTexts"] = b.sizes["GameEndPanel.singleAwardImages"] = (int)RewardType.End;
        b.sizes["SingleModePanel.modelRewardTexts"] = b.sizes["SingleModePanel.modelRewardImages"] = (int)RewardType.End;
        b.sizes["GameEndPanel.VictoryPictureDisplay"] = (int)GameMode.End;
        // These panels override the default of panels starting hidden.
        b.shown.UnionWith(new[] { "PlayerPanel", "ComputerPanel", "SingleModePanel" });
        //图片：按数据里的名字
        b.values["GameUIController.spriteElement"] = SceneBuilder.Sprites(GameData.getAllData<ElementData>().Select(d => d.Icon).Distinct());
        b.values["GameUIController.levelElement"] = SceneBuilder.Sprites(GameData.getAllData<ElementData>().Select(d => d.Level.ToString()).Distinct());
        // Blank icon names are dropped before building sprites.
        b.values["GameUIController.abilityAvailableIcon"] = SceneBuilder.Sprites(GameData.getAllData<ElementData>().Select(d => d.AbilityAvailableIcon).Where(n => !string.IsNullOrEmpty(n)).Distinct());
        b.values["GameUIController.abilityIcon"] = SceneBuilder.Sprites(GameData.getAllData<AbilityCategoryData>().Select(d => d.Icon).Where(n => !string.IsNullOrEmpty(n)));
        // The three fixed names come first, then the effect animation names of abilities that have
        // any. Distinct keeps the first occurrence, so this order is preserved.
        b.values["GameUIController.buffIcon"] = SceneBuilder.Sprites(new[] { "065", "066", "067" }.Concat(GameData.getAllData<AbilityCategoryData>().Where(d => d.EffectAnimation != null).SelectMany(d => d.EffectAnimation)).Distinct());
        // Range(1, 5) formatted with "000" yields "001" through "005".
        b.values["GameUIController.bulletIcon"] = SceneBuilder.Sprites(Enumerable.Range(1, 5).Select(i => i.ToString("000")));
        // This yields "001" through "018" plus "045", 19 sprites in all.
        b.values["GameUIController.skillIcon"] = SceneBuilder.Sprites(Enumerable.Range(1, 18).Select(i => i.ToString("000")).Append("045"));
        // There is no Distinct here, so two bosses sharing an icon produce duplicate entries.
        b.values["GameUIController.monsterIcon"] = SceneBuilder.Sprites(new[] { "001", "002" }.Concat(GameData.getAllData<BossData>().Select(d => d.Icon)));
        b.values["GameUIController.scrollAbilityIcons"] = SceneBuilder.Sprites(GameData.getAllData<ScrollData>().Select(d => d.Icon));

        // Fill recursively builds GameUIController's whole field tree during this call, which is
        // why gameControl and playerPanel are already set when they are read below.
        GameUIController guic = b.Add<GameUIController>(ui);
        // Add returns the PresetControl that was created while GameUIController was being filled,
        // if there is one. Otherwise it creates a new one under the canvas.
        PresetControl pc = b.Add<PresetControl>(ui);
        foreach (Type panel in new[] { typeof(SurrenderPanel), typeof(MandatoryStopPanel), typeof(ExpressionPanel) })
        {
            // These panels are not in shown, so each starts inactive under the canvas, named after
            // its type.
            b.Create(panel, ui, panel.Name);
        }
        dgh.playerPanel = guic.playerPanel;
        dgh.gameControl = guic.gameControl;
        dgh.gameUIController = guic;
        //玩家在下，电脑在上；召唤按钮在技能区里
        guic.gameControl.playerController.transform.position = new Vector3(Screen.width / 2, 480, 0);
        guic.gameControl.computerController.transform.position = new Vector3(Screen.width / 2, 1440, 0);
        PlayerPanel playerPanel = guic.playerPanel;
        // Passing false keeps the button's local position and scale relative to its new parent.
        playerPanel.callableBtn.transform.SetParent(playerPanel.skill.transform, false);
        // This tag is set after creation, so it replaces any tag the tags table gave the button's
        // object.
        playerPanel.callableBtn.gameObject.tag = "Skill";
        //泥地与气球靠触发器碰到怪物
        foreach (Component field in new Component[] { pc.mudLand, pc.qiBallPrest })
        {
            // Half of GRID_DISTANCE as the radius makes the trigger's diameter equal to one cell
            // spacing.
            CircleCollider2D collider = field.gameObject.AddComponent<CircleCollider2D>();
            collider.radius = Consts.GRID_DISTANCE / 2f;
            collider.isTrigger = true;
        }
        //首领施法与同命、技能、子弹的特效
        Effects(b, "MonsterSkillEffect", GameData.getAllData<MonsterAbilityData>().Select(d => d.Icon).Append("012"));
        Effects(b, "ElementSkillEffect", GameData.getAllData<AbilityCategoryData>().Where(d => d.EffectAnimation != null).SelectMany(d => d.EffectAnimation).Distinct());
        Effects(b, "BulletEffect", new[] { "005" });
    }

    /// <summary>
    /// Templates are created under prefabRoot with register false. Later Make calls therefore never
    /// return them as the scene's EffectPreset.
    /// </summary>
    static void Effects(SceneBuilder b, string group, System.Collections.Generic.IEnumerable<string> names)
    {
        foreach (string name in names)
        {
            Resources.Register("Prefabs/" + group + "/" + name, b.Create(typeof(EffectPreset), b.prefabRoot, name, false).gameObject);
        }
    }
}
