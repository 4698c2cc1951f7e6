/*
 * What each scene file of the game would hold (the host's part, not Unity's code): the objects
 * kept across scenes, built once at start, and per scene its scripts under the canvas "UI", the
 * prefabs that Resources.Load and Instantiate need, the sizes and values of the serialized fields.
 */
using System;
using System.Linq;
using BelvoTix;
using UnityEngine;

/// <summary>
/// Builds each scene's objects when it loads. It uses a new SceneBuilder per scene, so rule tables
/// never carry over from one scene to the next.
/// </summary>
public static class Scenes
{
    /// <summary>第一个场景里那些跨场景保留的物体：音频、广告、网络、SoundSprite，只建一次</summary>
    static void BuildPersistent(SceneBuilder b)
    {
        // Once the persistent NetWorkSend exists, returning here skips both the rules and the
        // objects, so loading SignScene again does not duplicate them.
        if (NetWorkSend.Instance) return;
        // Each category enum yields one blank clip per member name, and the clip is named after
        // that member.
        Clips(b, "AudioUIController.soundMusics", typeof(BackgroundMusicCategory));
        Clips(b, "AudioUIController.soundEffects", typeof(SoundEffectType));
        Clips(b, "AudioUIController.skillSoundEffects", typeof(SkillSoundCategory));
        Clips(b, "AudioUIController.monsterSoundEffects", typeof(MonsterSoundCategory));
        // Without this, ForwardProxyBattle would be given the shared NetWorkSend instead of an
        // object of its own.
        b.own.Add("NetWorkSend.ForwardProxyBattle");
        b.companions["NetWorkSend"] = new[] { typeof(NetworkController) };
        // Each persistent script gets its own root. Roots stay inactive until Finish runs.
        b.Add<AudioUIController>(b.Root("AudioUIController").transform);
        b.Add<AdvertisementController>(b.Root("AdvertisementController").transform);
        b.Add<NetWorkSend>(b.Root("NetWorkSend").transform);
        b.Add<SoundSprite>(b.Root("SoundSprite").transform);
    }

    static void Clips(SceneBuilder b, string key, Type category)
    {
        string[] names = Enum.GetNames(category);
        // The names are captured once, but every call of the delegate builds a new list.
        b.values[key] = c => names.Select(n => new AudioClip(n)).ToList();
    }

    /// <summary>主页：并排的各页（战斗、精灵、卷轴、阵型、商城、社交）、主页控制器与它的面板</summary>
    static void HomePage(SceneBuilder b, Transform ui)
    {
        // pages is created before HomePageUIController so that the controller's pages field gets
        // this object rather than a new placeholder.
        RectTransform pages = (RectTransform)SceneBuilder.NewObject("pages", ui).transform;
        b.values["HomePageUIController.pages"] = c => pages;
        b.values["HomePageUIController.story"] = SceneBuilder.Sprites(GameData.getAllData<StoryData>().Select(d => d.Icon));
        // Element and elf icons are combined, and Distinct keeps each name once.
        b.values["HomePageUIController.spriteElement"] = SceneBuilder.Sprites(GameData.getAllData<ElementData>().Select(d => d.Icon)
            .Concat(GameData.getAllData<ElvesData>().Select(d => d.Icon)).Distinct());
        b.values["HomePageUIController.elementWholeBody"] = SceneBuilder.Sprites(GameData.getAllData<ElvesData>().Select(d => d.Icon));
        b.values["HomePageUIController.levelElement"] = SceneBuilder.Sprites(GameData.getAllData<ElementData>().Select(d => d.Level.ToString()).Distinct());
        // Both fields share the delegate but each receives its own array built from the same
        // names.
        b.values["HomePageUIController.scrollAbilityIcons"] = b.values["HomePageUIController.scrollNotIcons"] = SceneBuilder.Sprites(GameData.getAllData<ScrollData>().Select(d => d.Icon));
        b.values["HomePageUIController.treasureBox"] = SceneBuilder.Sprites(GameData.getAllData<ShopData>().Select(d => d.Icon));
        // This gives five sprites named "novice1" to "novice5".
        b.values["NovicePanel.sprites"] = c => Enumerable.Range(1, 5).Select(i => new Sprite("novice" + i)).ToList();
        // There is one sign-in slot per entry of SignRewardGold.
        b.sizes["SignInPanel.singns"] = Consts.SignRewardGold.Length;
        b.hidden.Add("SignInPanel.button");
        b.sizes["SettingsPanel.plones"] = b.sizes["SettingsPanel.buttons"] = 2;
        b.values["GiftBag.codeString"] = c => "YSTD2021";
        // These pages start active, unlike other panels.
        b.shown.UnionWith(new[] { "CombatPanel", "SpritePanel", "ScrollPanel", "FormationPanel" });
        //商城
        int rows = GameData.getAllData<ShopData>().Count;
        // All four shop arrays get one element per row of shop data.
        foreach (string f in new[] { "txtTitles", "txtPrices", "iconPrices", "icons" }) b.sizes["ShopPreset." + f] = rows;
        b.sizes["ShopPreset.iconDiscount"] = b.sizes["ShopPreset.txtDiscount"] = 3;
        b.sizes["ShopPreset.advertisingProducts"] = Enum.GetValues(typeof(CommodityCategory)).Length;
        b.values["ShopPreset.iconsFixed"] = b.values["ShopPop.icons"] = SceneBuilder.Sprites(Enum.GetNames(typeof(CurrencyType)));
        b.hidden.UnionWith(new[] { "ShopPop", "ShopPop.exchangePop", "ShopPop.treasureBoxPop", "AdvertisingProducts.loginMask" });
        b.prefabs.UnionWith(new[] { "TreasureBoxPanel.treasureBoxReward", "TreasureBoxReward.shopRewardItem" });
        //精灵
        b.prefabs.Add("SpritePanel.wizardSelectionPreset");
        // Each of these arrays on WizardSelectionPreset gets three elements.
        foreach (string f in new[] { "elementIcons", "elementLevels", "spiritIcons", "spiritLevels", "spriteNames", "spriteProgress", "sliderProgressDisplays", "spriteMasks", "spriteItemUIs" }) b.sizes["WizardSelectionPreset." + f] = 3;
        b.values["SpriteItemUI.wizardSelectionPreset"] = c => null;
        // The size is the largest CollocationIDs length among the elves, so every elf's list fits.
        b.sizes["ElementDetailsPanel.collocationIDs"] = GameData.getAllData<ElvesData>().Max(d => d.CollocationIDs.Length);
        b.sizes["ElementDetailsPanel.buttons"] = 3;
        //卷轴、阵型
        b.prefabs.Add("ScrollPanel.secretScrollPreset");
        b.sizes["ScrollPanel.secretScrollPresets"] = 5;
        b.prefabs.Add("FormationPanel.floorGridPreset");
        //模式卡、每日任务、奖励列表
        b.sizes["CombatPanel.modes"] = GameData.getAllData<GameModeData>().Count;
        b.sizes["Mode.rewards"] = b.sizes["RewardPresupposition.rewards"] = b.sizes["RewardPresupposition.rewardTexts"] = (int)RewardType.End;
        // The size is the longest Description among the game modes.
        b.sizes["Mode.describes"] = GameData.getAllData<GameModeData>().Max(d => d.Description.Length);
        b.sizes["Mode.buttons"] = Enum.GetValues(typeof(StartCategory)).Length;
        b.prefabs.UnionWith(new[] { "CombatRewardPanel.combatReward", "RewardListPanel.rewardPresupposition" });
        //社交：排行榜、邀请
        b.shown.Add("SocialPanel");
        b.prefabs.Add("RankingListPanel.rankingPreset");
        b.sizes["RankingListPanel.rankBtnMasks"] = Enum.GetValues(typeof(RankCategory)).Length;
        b.sizes["SelfBuiltRoomPanel.rooms"] = 4;
        // Add fills HomePageUIController's whole field tree, which is why combatPanel, scrollPanel
        // and the other fields are usable below.
        HomePageUIController home = b.Add<HomePageUIController>(ui);
        for (int i = 0; i < home.combatPanel.modes.Count; i++)
        {
            // The card at index i gets the GameMode whose value is i; for example, card 0 gets
            // GameMode 0.
            home.combatPanel.modes[i].gameMode = (GameMode)i;
        }
        // Add returns a page that already exists if it was built while the controller was filled.
        // All six pages are then moved under pages.
        foreach (MonoBehaviour page in new MonoBehaviour[] { home.combatPanel, home.spritePanel, home.scrollPanel, b.Add<FormationPanel>(pages), b.Add<ShopPreset>(pages), b.Add<SocialPanel>(pages) })
        {
            page.transform.SetParent(pages, false);
        }
        //弹出的面板都直接放在画布下
        foreach (Component panel in b.Shared.Where(c => c.GetType().Name.EndsWith("Panel") && c.transform.parent != pages).ToList())
        {
            panel.transform.SetParent(ui, false);
        }
        // plones was sized to 2 above, so index 1 exists.
        b.Add<GiftBag>(home.settingsPanel.plones[1].transform);
        //“上一页”是上一页按钮上的字
        home.storyPanel.btntext.transform.SetParent(home.storyPanel.btngane.transform, false);
        for (int i = 0; i < home.scrollPanel.secretScrollPresets.Count; i++)
        {
            // With secretScrollPresets sized to 5, the slots get IDs 0 to 4.
            home.scrollPanel.secretScrollPresets[i].grooveID = i;
            home.scrollPanel.secretScrollPresets[i].isScrollSlot = true;
        }
        // The shared ShopPreset's advertisingProducts array has one entry per CommodityCategory
        // value.
        AdvertisingProducts[] ads = b.Get<ShopPreset>().advertisingProducts;
        for (int i = 0; i < ads.Length; i++)
        {
            ads[i].commodityCategory = (CommodityCategory)i;
            // The first product awards 500 and every other product awards 20. Each has a cooling
            // time of 600.
            ads[i].awardsNumber = i == 0 ? 500 : 20;
            ads[i].coolingTime = 600;
        }
    }

    /// <summary>场景载入时（sceneLoaded）建出该场景的物体</summary>
    public static void Build(string scene)
    {
        SceneBuilder b = new SceneBuilder();
        Transform ui = b.Root("UI").transform;
        ui.gameObject.AddComponent<Canvas>();
        // Tips objects get the "Tips" tag whenever Create makes them.
        b.tags["Tips"] = "Tips";
        //网络控制器在跨场景保留的 NetWorkSend 物体上
        b.values["CombatPanel.networkController"] = b.values["PresetControl.nc"] = c => NetworkController.networkController;
        // These templates are registered before the switch so that every scene has them. Passing
        // register false keeps them from becoming the scene's shared instances.
        Resources.Register("Prefabs/Tips", b.Create(typeof(Tips), b.prefabRoot, "Tips", false).gameObject);
        Resources.Register("Prefabs/ConfirmWindow", b.Create(typeof(ConfirmPanel), b.prefabRoot, "ConfirmWindow", false).gameObject);
        // A scene name not listed here gets only the canvas and these two templates.
        switch (scene)
        {
            case "SignScene":
                BuildPersistent(b);
                b.Add<SignUIController>(ui);
                break;
            case "LoadingScene":
                b.Add<AsyncLoadScene>(ui);
                break;
            case "HomePageScene":
                HomePage(b, ui);
                break;
            case "GameScene":
                GameScene.Build(b, ui);
                break;
        }
        // The roots are switched on only after every rule and object for the scene is in place, so
        // scripts start with their fields already filled.
        b.Finish();
    }
}
