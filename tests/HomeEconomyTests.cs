/*
 * Drives the shop, treasure boxes, rewarded ads, spirit upgrades, scrolls and formations through
 * GameSession commands, clicking as a player would. Each test starts a new player session and tops
 * up currency straight through GlobalManager when a purchase needs it. It then reads the outcome
 * from the current save and from the text game.Show() renders. Most actions are tried first with
 * too little money to pin the refusal message, then again with funds to pin the exact charge, so
 * each test checks both the refusal message and the exact amount charged.
 */
using System.Linq;
using Xunit;

/// <summary>
/// 商城、宝箱、激励广告、精灵、卷轴、阵型
/// </summary>
public class HomeEconomyTests
{
    /// <summary>
    /// Each access fetches the save anew through GlobalManager instead of caching it, so it
    /// reflects the session currently loaded.
    /// </summary>
    static UserData Save { get { return GlobalManager.getUserData(); } }

    [Fact]
    public void TheShopExchangesCurrenciesAndSellsTheMedalAndMonthlyCard()
    {
        GameSession game = GameSession.Player();
        Assert.Contains("ShopPreset/txtTitles0: 一袋金币", game.Show());
        game.Run("click ShopPreset.ExchangeGoldCoins 1");
        // A new player has no diamonds, so exchange item 1 is refused and its pop-up must be
        // closed before the next click.
        Assert.Contains("钻石数量不足", game.Show());
        game.Run("click ShopPop.ClosePop");

        GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_购买, 60, false);
        GlobalManager.TicketUsageRecordData(CurrencyRecordType.获得_购买, 40, false);
        // Item 1 turns diamonds into 1000 gold: 60 granted minus its price leaves 10, so it costs
        // 50.
        game.Run("click ShopPreset.ExchangeGoldCoins 1");
        game.Run("click ShopPop.ExchangeGoldCoinsSuccess");
        Assert.Equal(1000, Save.PlayerGold);
        Assert.Equal(10, Save.PlayerDiamonds);
        // Item 8 makes the player a member with 30 days left; the 40 tickets granted end at 10,
        // which is too few for item 10.
        game.Run("click ShopPreset.ExchangeGoldCoins 8");
        game.Run("click ShopPop.ExchangeGoldCoinsSuccess");
        Assert.True(Save.AreYouMember());
        Assert.Contains("txtDay: 剩余天数：30", game.Show());
        game.Run("click ShopPreset.ExchangeGoldCoins 10");
        Assert.Contains("点券数量不足", game.Show());
        Assert.Equal(10, Save.PlayerTicket);
    }

    [Fact]
    public void TreasureBoxesChargeOnceAndAddWhatTheyDraw()
    {
        GameSession game = GameSession.Player();
        // Buying box 4 with zero gold stops at the shortage message and charges nothing.
        game.Run("click ShopPreset.BuyTreasureBox 4");
        game.Run("click ShopPop.BuyTreasureBoxSuccess 1");
        Assert.Contains("金币数量不足", game.Show());

        GlobalManager.GetGoldCoinDisPlay(10000, false);
        int cards = Save.SpiritBonusSet.Sum(s => s.Value);
        // Five of box 4 are charged once as a whole: 10000 − 4500 leaves 5500. One reward panel
        // opens per box, and the spirit card total must grow.
        game.Run("click ShopPreset.BuyTreasureBox 4");
        game.Run("click ShopPop.BuyTreasureBoxSuccess 5");
        Assert.Equal(10000 - 4500, Save.PlayerGold);
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<TreasureBoxReward>().Length);
        Assert.True(Save.SpiritBonusSet.Sum(s => s.Value) > cards);

        int scrolls = Save.scrollDatas.Sum(s => s.ScrollNumber);
        game.Run("click ShopPreset.BuyTreasureBox 6");
        game.Run("click ShopPop.BuyTreasureBoxSuccess 1");
        Assert.True(Save.scrollDatas.Sum(s => s.ScrollNumber) > scrolls);
        // Five spirit rewards plus one scroll reward make six panels; each close removes one, and
        // the last close removes the box panel as well.
        for (int i = 0; i < 6; i++) game.Run("click TreasureBoxReward.CloseTreasureBox");
        Assert.Null(Host.Find("TreasureBoxPanel"));

        //同一个开箱界面先开豪华精灵宝箱，再开普通精灵宝箱：普通箱只抽还有卡片的精灵
        game.Run("click ShopPreset.BuyTreasureBox 4");
        game.Run("click ShopPop.BuyTreasureBoxSuccess 1");
        // This session reuses one reward panel for both openings below, so state left by the
        // luxury box could leak into the ordinary box.
        TreasureBoxReward box = (TreasureBoxReward)Host.Find("TreasureBoxReward");
        box.OpenOneRewardPanel(TreasureBoxType.豪华精灵宝箱);
        // After the luxury box, only spirit 1 still has cards, so every ordinary draw must land on
        // it.
        foreach (SpiritBonus s in Save.SpiritBonusSet) s.Value = s.ID == 1 ? 5 : 0;
        // Children already on screen belong to the luxury box, so the check starts after them and
        // covers only the ten ordinary draws.
        int shown = box.openBoxReward.transform.childCount;
        box.OpenMoreRewardPanel(TreasureBoxType.普通精灵宝箱, 10);
        for (int i = shown; i < box.openBoxReward.transform.childCount; i++)
            Assert.Equal(1, box.openBoxReward.transform.GetChild(i).GetComponent<ShopReward>().data.ID);
    }

    [Fact]
    public void ARewardedAdPaysAndStartsItsCoolDown()
    {
        GameSession game = GameSession.Player();
        // The first ad pays 500 gold and shows the mask over the ad products while the cooldown
        // runs.
        game.Run("click AdvertisingProducts.ClickAdvertisement");
        Assert.Contains("发放广告奖励", game.Show());
        Assert.Equal(500, Save.PlayerGold);
        Assert.True(((AdvertisingProducts)Host.Find("AdvertisingProducts")).loginMask.gameObject.activeSelf);

        game.Wait(1.1f);
        // The second product is still refused at 1.1 s and pays 20 diamonds once about 3.2 s have
        // passed in total.
        game.Run("click AdvertisingProducts#1.ClickAdvertisement");
        Assert.Contains("暂无广告！", game.Show());
        game.Wait(2.1f);
        game.Run("click AdvertisingProducts#1.ClickAdvertisement");
        Assert.Equal(20, Save.PlayerDiamonds);
    }

    [Fact]
    public void SpiritsUpgradeWithCardsAndGoldAndGoToWar()
    {
        GameSession game = GameSession.Player();
        game.Run("click SpriteItemUI.ClickButton");
        Assert.Contains("elementDetailsPanel/title: " + GameData.getSingleData<ElvesData>(1).Title, game.Show());
        // Spirit 1 starts with no cards, so the preview and upgrade path ends in the card shortage
        // message.
        game.Run("click ElementDetailsPanel.StarDisplay 1");
        game.Run("click ElementDetailsPanel.UpgradePreview");
        game.Run("click ElementDetailsPanel.Upgrade");
        Assert.Contains("卡片不足！", game.Show());

        SpiritBonus spirit = Save.SpiritBonusSet.First(s => s.ID == 1);
        spirit.Value = 2;
        game.Run("click SpriteItemUI.ClickButton");
        game.Wait(1.1f);
        game.Run("click ElementDetailsPanel.Upgrade");
        Assert.Contains("金币不足！", game.Show());
        // The gold granted is exactly the price in upgrade row 1, so a successful upgrade to level
        // 2 leaves 0 gold.
        GlobalManager.GetGoldCoinDisPlay(GameData.getSingleData<SpriteUpgradeData>(1).Gold, false);
        game.Run("click ElementDetailsPanel.Upgrade");
        Assert.Equal(2, spirit.Level);
        Assert.Equal(0, Save.PlayerGold);

        // Level 11 is refused even with 100 cards, so it is the top level here.
        spirit.Level = 11;
        spirit.Value = 100;
        game.Run("click SpriteItemUI.ClickButton");
        game.Wait(1.1f);
        game.Run("click ElementDetailsPanel.Upgrade");
        Assert.Contains("已经是最高等级！", game.Show());

        game.Run("click SpriteItemUI#1.ClickButton");
        // Going to war must write slot 0 in both the save and GlobalManager's copy, since the
        // checks read both.
        game.Run("click ElementDetailsPanel.GoToWar");
        Assert.Equal(1, Save.MagicTowerChoiceIds[0]);
        Assert.Equal(1, GlobalManager.MagicTowerChoiceIds[0]);
    }

    [Fact]
    public void ScrollsAreBoughtForDiamondsAndFillTheUnlockedSlots()
    {
        GameSession game = GameSession.Player();
        // Unlocking scroll slot 1 costs exactly 5000 gold, so it first fails with none and then
        // leaves 0.
        game.Run("click SecretScrollPreset#1.OpenPanel");
        game.Run("click PromptPanel.Click");
        Assert.Contains("金币不足！", game.Show());
        GlobalManager.GetGoldCoinDisPlay(5000, false);
        game.Run("click SecretScrollPreset#1.OpenPanel");
        game.Run("click PromptPanel.Click");
        Assert.Equal(1, Save.EquiScrollState[1]);
        Assert.Equal(0, Save.PlayerGold);

        ScrollUIData scroll = Save.scrollDatas[1];
        game.Wait(1.1f);
        game.Run("click SecretScrollPreset#6.OpenPanel");
        // Raising the quantity once before buying makes the purchase cost all 1000 diamonds
        // granted and leaves 10 of this scroll.
        game.Run("click ScrollPurchasePanel.ScrollNumberModify true");
        game.Run("click ScrollPurchasePanel.BuyScrolls");
        Assert.Contains("钻石不足！", game.Show());
        GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_购买, 1000, false);
        game.Run("click ScrollPurchasePanel.BuyScrolls");
        Assert.Equal(0, Save.PlayerDiamonds);
        Assert.Equal(10, scroll.ScrollNumber);

        // Auto-match puts the bought scroll into the unlocked slot 0, and removing it sets the
        // slot back to 0.
        game.Run("click ScrollPanel.AutoMatchScroll");
        Assert.Equal(scroll.ScrollID, Save.EquiScrollID[0]);
        game.Run("click SecretScrollPreset#0.RemoveScroll");
        Assert.Equal(0, Save.EquiScrollID[0]);
        // An empty equipped slot does not open the purchase panel, so the scroll is put back from
        // its own preset instead.
        game.Run("click SecretScrollPreset#0.OpenPanel");
        Assert.Null(Host.Find("ScrollPurchasePanel"));
        game.Run("click SecretScrollPreset#6.AddScroll");
        Assert.Equal(scroll.ScrollID, Save.EquiScrollID[0]);
    }

    [Fact]
    public void FormationsUnlockAreUsedAndTheirCellsUpgrade()
    {
        GameSession game = GameSession.Player();
        // Unlocking formation 1 and one cell upgrade together use all 10200 gold granted, so the
        // second cell upgrade is refused.
        game.Run("click FormationPanel.UnlockFormation 1");
        game.Run("click PromptPanel.Click");
        Assert.Contains("金币不足！", game.Show());
        GlobalManager.GetGoldCoinDisPlay(10200, false);
        game.Run("click FormationPanel.UnlockFormation 1");
        game.Run("click PromptPanel.Click");
        Assert.Equal(1, Save.FormationUnlocking[1]);
        game.Run("click FormationPanel.UseFormation 1");
        game.Run("click PromptPanel.Click");
        // Formation 1 is 犄角阵, and the save records it as current once it is used.
        Assert.Equal(GameFormation.犄角阵, Save.CurrentGameFormation);
        game.Run("click FormationPanel.TipsFormation");
        Assert.NotNull(Host.Find("PromptPanel"));
        game.Run("click PromptPanel.ClosePanel");

        game.Wait(1.1f);
        game.Run("click FloorGridPreset.Click");
        Assert.Equal(0, Save.PlayerGold);
        game.Wait(1.1f);
        game.Run("click FloorGridPreset.Click");
        Assert.Contains("金币不够！", game.Show());

        //从主页直接开的下一局就用这个阵型
        Battle.Start(game: game);
        // Lattice ids are one-based while Consts.HornArray is zero-based, so one is subtracted
        // before comparing the battle route with the formation layout.
        Assert.Equal(Consts.HornArray, Battle.Gc.playerController.route.Select(t => t.GetComponent<BattleGridPreset>().latticeID - 1));
    }
}
