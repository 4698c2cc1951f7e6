/*
 * Rolls and grants treasure box rewards. Each open method loads UserData and draws ShopRewardData
 * entries with one of four generators: normal or high sprites, normal or high scrolls. It passes
 * them to SaveSpiritBonus or SaveScrollDatas, which create a ShopReward item per entry under
 * openBoxReward, add the counts to the user's stock and save. RefreshData then records how many
 * boxes of that type were used. The generators read spiritBonus or scrollDatas, so the open method
 * must set them first. CloseTreasureBox tells the owning TreasureBoxPanel that one page has gone.
 */
using System;
using System.Collections.Generic;
using H2;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TreasureBoxReward : MonoBehaviour
{
    /// <summary>
    /// Sprites at or above this level are left out of every sprite draw.
    /// </summary>
    private int maxLevel = Consts.SPRITE_UPPER_LEVEL_LIMIT;
    public HomePageUIController homePageUIController;
    public TreasureBoxPanel treasureBoxPanel;
    public ShopReward shopRewardItem;
    public Image openBoxReward;
    public GameObject content;
    public Text title;
    
    public int currentIndex;
    
    /// <summary>
    /// Candidate pools rebuilt by each sprite generator. Quality 1 goes to normalQualitys, quality
    /// 2 to highQualitys and any other quality to neither.
    /// </summary>
    private IList<SpiritBonus> normalQualitys = new List<SpiritBonus>();
    private IList<SpiritBonus> highQualitys = new List<SpiritBonus>();

    /// <summary>
    /// Set by each open method and read and saved by the save helpers, so those helpers must run
    /// after it is assigned.
    /// </summary>
    private UserData userData;
    /// <summary>
    /// Set from userData.SpiritBonusSet before a sprite generator runs; scrollDatas does the same
    /// job for the scroll generators.
    /// </summary>
    private List<SpiritBonus> spiritBonus;
    
    private List<ScrollUIData> scrollDatas;

    // 刷新数据
    private void RefreshData(TreasureBoxType type, int count)
    {
        // Reads UserData from GlobalManager into a local rather than using the userData field,
        // then saves it after recording the use count.
        var userData = GlobalManager.getUserData();
        
        // Types other than the four listed record nothing, but the data is still saved.
        switch (type)
        {
            case TreasureBoxType.普通精灵宝箱:
                userData.SaveUsageRecordData(UsageRecordType.普通精灵, count);
                break;
            case TreasureBoxType.豪华精灵宝箱:
                userData.SaveUsageRecordData(UsageRecordType.高级精灵, count);
                break;
            case TreasureBoxType.普通卷轴宝箱:
                userData.SaveUsageRecordData(UsageRecordType.普通卷轴, count);
                break;
            case TreasureBoxType.豪华卷轴宝箱:
                userData.SaveUsageRecordData(UsageRecordType.高级卷轴, count);
                break;
        }
        
        GlobalManager.saveUserData(userData);
    }
    
    // 多组
    public void OpenMoreTypeRewardPanel(TreasureBoxType[] types, int[] counts)
    {
        // Each types[i] uses counts[i], so counts must be at least as long as types.
        gameObject.SetActive(true);

        userData = GlobalManager.getUserData();
        var datas = new List<ShopRewardData>();
        
        var totalCount = 0;
        for (int i = 0; i < types.Length; i++)
        {
            var count = counts[i];
            switch (types[i])
            {
                case TreasureBoxType.普通精灵宝箱:
                    spiritBonus = userData.SpiritBonusSet;
                    if (spiritBonus.Count > 0)
                    {
                        datas = new List<ShopRewardData>();
                        // datas is restarted for each group, so only boxes of the same group are
                        // merged by ID: two draws giving 3 and 5 of the same ID become one entry
                        // of 8.
                        for (var j = 0; j < count; j++)
                        {
                            datas = CombineRewardList(datas, GetNormalSpriteRewards());
                        }
                        SaveSpiritBonus(datas);
                        totalCount += datas.Count;
                    }
                    // Use is recorded even when the pool is empty and nothing is granted.
                    RefreshData(TreasureBoxType.普通精灵宝箱, count); // 刷新数据
                    break;
                case TreasureBoxType.豪华精灵宝箱:
                    spiritBonus = userData.SpiritBonusSet;
                    if (spiritBonus.Count > 0)
                    {
                        datas = new List<ShopRewardData>();
                        for (var j = 0; j < count; j++)
                        {
                            datas = CombineRewardList(datas, GetHighSpriteRewards());
                        }
                        SaveSpiritBonus(datas);
                        totalCount += datas.Count;
                    }
                    RefreshData(TreasureBoxType.豪华精灵宝箱, count); // 刷新数据
                    break;
                case TreasureBoxType.普通卷轴宝箱:
                    scrollDatas = userData.scrollDatas;
                    if (scrollDatas.Count > 0)
                    {
                        datas = new List<ShopRewardData>();
                        for (var j = 0; j < count; j++)
                        {
                            datas = CombineRewardList(datas, GetNormalScrollRewards());
                        }
                        SaveScrollDatas(datas);
                        totalCount += datas.Count;
                    }
                    RefreshData(TreasureBoxType.普通卷轴宝箱, count); // 刷新数据
                    break;
                case TreasureBoxType.豪华卷轴宝箱:
                    scrollDatas = userData.scrollDatas;
                    if (scrollDatas.Count > 0)
                    {
                        datas = new List<ShopRewardData>();
                        for (var j = 0; j < count; j++)
                        {
                            datas = CombineRewardList(datas, GetHighScrollRewards());
                        }
                        SaveScrollDatas(datas);
                        totalCount += datas.Count;
                    }
                    RefreshData(TreasureBoxType.豪华卷轴宝箱, count); // 刷新数据
                    break;
            }
        }
        
        // 播放弹出音效
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.pop);
    }

    // 组召
    public void OpenMoreRewardPanel(TreasureBoxType type, int count)
    {
        gameObject.SetActive(true);

        userData = GlobalManager.getUserData();
        var datas = new List<ShopRewardData>();
        
        switch (type)
        {
            case TreasureBoxType.普通精灵宝箱:
                spiritBonus = userData.SpiritBonusSet;
                if (spiritBonus.Count > 0)
                {
                    // All count boxes of one type are merged into a single list before one save,
                    // so the page shows one item per distinct reward.
                    for (var i = 0; i < count; i++)
                    {
                        datas = CombineRewardList(datas, GetNormalSpriteRewards());
                    }
                    SaveSpiritBonus(datas);
                }
                
                RefreshData(TreasureBoxType.普通精灵宝箱, count);
                break;
            case TreasureBoxType.豪华精灵宝箱:
                spiritBonus = userData.SpiritBonusSet;
                if (spiritBonus.Count > 0)
                {
                    for (var i = 0; i < count; i++)
                    {
                        datas = CombineRewardList(datas, GetHighSpriteRewards());
                    }
                    SaveSpiritBonus(datas);
                }
                RefreshData(TreasureBoxType.豪华精灵宝箱, count);
                break;
            case TreasureBoxType.普通卷轴宝箱:
                scrollDatas = userData.scrollDatas;
                if (scrollDatas.Count > 0)
                {
                    for (var i = 0; i < count; i++)
                    {
                        datas = CombineRewardList(datas, GetNormalScrollRewards());
                    }
                    SaveScrollDatas(datas);
                }
                RefreshData(TreasureBoxType.普通卷轴宝箱, count);
                break;
            case TreasureBoxType.豪华卷轴宝箱:
                scrollDatas = userData.scrollDatas;
                if (scrollDatas.Count > 0)
                {
                    for (var i = 0; i < count; i++)
                    {
                        datas = CombineRewardList(datas, GetHighScrollRewards());
                    }
                    SaveScrollDatas(datas);
                }
                RefreshData(TreasureBoxType.豪华卷轴宝箱, count);
                break;
        }
        
        // 播放弹出音效
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.pop);
    }
    
    // 单组
    public void OpenOneRewardPanel(TreasureBoxType type)
    {
        gameObject.SetActive(true);

        // Only the single-box path sets the title.
        title.text = GetTreasureBoxTitle(type);

        userData = GlobalManager.getUserData();
        var datas = new List<ShopRewardData>();
        switch (type)
        {
            case TreasureBoxType.普通精灵宝箱:
                spiritBonus = userData.SpiritBonusSet;
                // An empty pool skips both the draw and the save, which leaves the page without
                // items.
                if (spiritBonus.Count > 0)
                {
                    datas = GetNormalSpriteRewards();
                    SaveSpiritBonus(datas);
                }
                
                RefreshData(TreasureBoxType.普通精灵宝箱, 1);
                break;
            case TreasureBoxType.豪华精灵宝箱:
                spiritBonus = userData.SpiritBonusSet;
                if (spiritBonus.Count > 0)
                {
                    datas = GetHighSpriteRewards();
                    SaveSpiritBonus(datas);
                }
                RefreshData(TreasureBoxType.豪华精灵宝箱, 1);
                break;
            case TreasureBoxType.普通卷轴宝箱:
                scrollDatas = userData.scrollDatas;
                if (scrollDatas.Count > 0)
                {
                    datas = GetNormalScrollRewards();
                    SaveScrollDatas(datas);
                }
                RefreshData(TreasureBoxType.普通卷轴宝箱, 1);
                break;
            case TreasureBoxType.豪华卷轴宝箱:
                scrollDatas = userData.scrollDatas;
                if (scrollDatas.Count > 0)
                {
                    datas = GetHighScrollRewards();
                    SaveScrollDatas(datas);
                }
                RefreshData(TreasureBoxType.豪华卷轴宝箱, 1);
                break;
        }
    }

    // 增加
    private List<ShopRewardData> CombineRewardList(List<ShopRewardData> olds, List<ShopRewardData> news)
    {
        // Returns a new list holding olds plus news. A new entry whose ID is already present adds
        // its Count to the first matching entry instead of being appended. Counts are added into
        // the existing entry objects, so entries shared with olds change too. When olds is empty,
        // news itself is returned.
        var datas = new List<ShopRewardData>();
        if (olds.Count > 0)
        {
            foreach (var oldData in olds)
            {
                datas.Add(oldData);
            }
            foreach (var newData in news)
            {
                // Each appended entry is checked against later ones, so duplicate IDs within news
                // are merged as well.
                if (Contains(datas, newData.ID))
                {
                    foreach (var oldData in datas)
                    {
                        if (newData.ID == oldData.ID)
                        {
                            oldData.Count += newData.Count;
                            break;
                        }
                    }
                }
                else
                {
                    datas.Add(newData);
                }
            }
        }
        else
        {
            datas = news;
        }

        return datas;
    }

    // 保存精灵
    private void SaveSpiritBonus(List<ShopRewardData> list)
    {
        // Each entry gets a ShopReward item for display. Its Count is then added to every
        // SpiritBonus with the same ID, and one save follows the whole list.
        foreach (var data in list)
        {
            var item = Instantiate(shopRewardItem);
            item.transform.SetParent (openBoxReward.transform, false);
            item.data = data;
            item.homePageUIController = homePageUIController;
            item.InitData();

            foreach (var bonus in userData.SpiritBonusSet)
            {
                if (data.ID == bonus.ID)
                {
                    bonus.Value += data.Count;
                }
            }
        }

        GlobalManager.saveUserData(userData);
    }

    // 保存卷轴
    private void SaveScrollDatas(List<ShopRewardData> list)
    {
        foreach (var data in list)
        {
            var item = Instantiate(shopRewardItem);
            item.transform.SetParent (openBoxReward.transform, false);
            item.data = data;
            item.homePageUIController = homePageUIController;
            item.InitData();
            
            foreach (var scrollData in userData.scrollDatas)
            {
                if (data.ID == scrollData.ScrollID)
                {
                    scrollData.ScrollNumber += data.Count;
                }
            }
        }
        // Scroll data is synchronised after all counts are added and before the save.
        userData.SynchronizeScrollData();
        GlobalManager.saveUserData(userData);
    }

    // 获取待抽取的精灵
    private List<ShopRewardData> GetNormalSpriteRewards()
    {
        // Normal sprite boxes draw only sprites the user already has some of (Value above 0) that
        // are also below maxLevel.
        normalQualitys = new List<SpiritBonus>();
        highQualitys = new List<SpiritBonus>();
        // 筛选范围
        foreach (var bonus in spiritBonus)
        {
            if (bonus.Value > 0 && bonus.Level < maxLevel)
            {
                if (bonus.Quality == 1)
                {
                    normalQualitys.Add(bonus);
                }
                else if(bonus.Quality == 2)
                {
                    highQualitys.Add(bonus);
                }
            }
        }

        // 抽取
        var datas = new List<ShopRewardData>();

        // Three independent draws: one normal sprite always (100), a second normal sprite 10% of
        // the time, and one high sprite 5% of the time. Counts come from GetRandomNumber(1, 10)
        // for the normal draws and (1, 5) for the high one.
        datas.Add(GetTreasureBoxItem(normalQualitys, 1, 10, 100, 1));
        datas.Add(GetTreasureBoxItem(normalQualitys, 1, 10, 10, 1));
        datas.Add(GetTreasureBoxItem(highQualitys, 1, 5, 5, 1));

        // Draws that missed or had an empty pool return null and are removed here. The loop walks
        // backwards so that removing an entry skips nothing.
        for (var i = datas.Count - 1; i >= 0; i--)
        {
            if (datas[i] == null)
            {
                datas.RemoveAt(i);
            }
        }
        return datas;
    }

    // 高级精灵
    private List<ShopRewardData> GetHighSpriteRewards()
    {
        normalQualitys = new List<SpiritBonus>();
        highQualitys = new List<SpiritBonus>();
        // Unlike normal boxes, high boxes also draw sprites the user has none of, as long as they
        // are below maxLevel.
        foreach (var bonus in spiritBonus)
        {
            if (bonus.Level < maxLevel)
            {
                if (bonus.Quality == 1)
                {
                    normalQualitys.Add(bonus);
                }
                else if(bonus.Quality == 2)
                {
                    highQualitys.Add(bonus);
                }
            }
        }
        
        var datas = new List<ShopRewardData>();
        // Two guaranteed normal draws are made, each counted by GetRandomNumber(5, 20).
        datas.Add(GetTreasureBoxItem(normalQualitys, 5, 20, 100, 1));
        datas.Add(GetTreasureBoxItem(normalQualitys, 5, 20, 100, 1));
        // Int Random.Range excludes its upper bound, so this rolls 0 to 25. A roll of 0 to 5 (6 of
        // 26) adds draws at 20% and 5%, 6 to 20 (15 of 26) adds only the 20% draw, and 21 to 25
        // adds none.
        var probability = Random.Range(0, 26);
        if (probability <= 5)
        {
            datas.Add(GetTreasureBoxItem(normalQualitys, 5, 20, 20, 1));
            datas.Add(GetTreasureBoxItem(normalQualitys, 5, 20, 5, 1));
        }
        else if(probability <= 20)
        {
            datas.Add(GetTreasureBoxItem(normalQualitys, 5, 20, 20, 1));
        }
        
        // Same scheme for high quality over 0 to 35. A roll of 0 to 5 (6 of 36) adds draws at 30%
        // and 5%, 6 to 30 (25 of 36) adds only the 30% draw, and 31 to 35 adds none.
        probability = Random.Range(0, 36);
        if (probability <= 5)
        {
            datas.Add(GetTreasureBoxItem(highQualitys, 5, 20, 30, 1));
            datas.Add(GetTreasureBoxItem(highQualitys, 5, 20, 5, 1));
        }
        else if(probability <= 30)
        {
            datas.Add(GetTreasureBoxItem(highQualitys, 5, 20, 30, 1));
        }
        
        for (var i = datas.Count - 1; i >= 0; i--)
        {
            if (datas[i] == null)
            {
                datas.RemoveAt(i);
            }
        }
        return datas;
    }

    // 普通卷轴
    private List<ShopRewardData> GetNormalScrollRewards()
    {
        // 抽取
        var datas = new List<ShopRewardData>();

        // Scroll draws pick from every scroll in userData, owned or not: one guaranteed draw and
        // one at 15%, each counted by GetRandomNumber(1, 3), with reward type 2 instead of the
        // sprites' 1.
        datas.Add(GetScrollTreasureBoxItem(scrollDatas, 1, 3, 100, 2));
        datas.Add(GetScrollTreasureBoxItem(scrollDatas, 1, 3, 15, 2));

        for (var i = datas.Count - 1; i >= 0; i--)
        {
            if (datas[i] == null)
            {
                datas.RemoveAt(i);
            }
        }
        return datas;
    }

    // 高级卷轴
    private List<ShopRewardData> GetHighScrollRewards()
    {
        var datas = new List<ShopRewardData>();
        datas.Add(GetScrollTreasureBoxItem(scrollDatas, 3, 5, 100, 2));
        datas.Add(GetScrollTreasureBoxItem(scrollDatas, 3, 5, 100, 2));
        // Rolls 0 to 30. A roll of 0 to 10 (11 of 31) adds draws at 20% and 10%, 11 to 20 (10 of
        // 31) adds only the 20% draw, and 21 to 30 adds none.
        var probability = Random.Range(0, 31);
        if (probability <= 10)
        {
            datas.Add(GetScrollTreasureBoxItem(scrollDatas, 3, 5, 20, 2));
            datas.Add(GetScrollTreasureBoxItem(scrollDatas, 3, 5, 10, 2));
        }
        else if(probability <= 20)
        {
            datas.Add(GetScrollTreasureBoxItem(scrollDatas, 3, 5, 20, 2));
        }
        
        for (var i = datas.Count - 1; i >= 0; i--)
        {
            if (datas[i] == null)
            {
                datas.RemoveAt(i);
            }
        }
        return datas;
    }

    // 抽取精灵
    private ShopRewardData GetTreasureBoxItem(IList<SpiritBonus> array, int min, int max, int probability, int type)
    {
        // array.Count - 1 is the highest index, so an empty pool gives -1 and GetProbabilityId
        // returns -1 without rolling.
        var id = GetProbabilityId(probability, array.Count-1);
        if (id >= 0)
        {
            var data = new ShopRewardData();
            var bonus = array[id];
            
            // The upgrade data for the sprite's current level supplies the Card count needed.
            // IsLevelUp is set when owned plus drawn reaches it, for example 8 owned plus 3 drawn
            // against 10 needed.
            var spriteUpgradeData = GameData.getSingleData<SpriteUpgradeData>(bonus.Level);
            
            data.ID = bonus.ID;
            data.Icon = bonus.Icon;
            data.Quality = bonus.Quality;
            // A sprite counts as new when none are owned and it is still at level 1.
            data.IsNew = bonus.Value <= 0 && bonus.Level == 1;
            data.RewardType = type;
            data.Count = MathUtils.GetRandomNumber(min, max);
            data.IsLevelUp = (bonus.Value + data.Count) >= spriteUpgradeData.Card;
            return data;
        }
        return null;
    }

    // 抽取卷轴
    private ShopRewardData GetScrollTreasureBoxItem(IList<ScrollUIData> array, int min, int max, int probability, int type)
    {
        var id = GetProbabilityId(probability, array.Count-1);
        if (id >= 0)
        {
            var data = new ShopRewardData();
            var scrollData = array[id];
            data.ID = scrollData.ScrollID;
            data.Icon = scrollData.ScrollIcon;
            // A scroll counts as new when none are held, and a scroll never reports a level up.
            data.IsNew = scrollData.ScrollNumber <= 0;
            data.RewardType = type;
            data.Count = MathUtils.GetRandomNumber(min, max);
            data.IsLevelUp = false;
            return data;
        }
        return null;
    }

    // 通过几率获取下标
    private int GetProbabilityId(int probability, int maxRandom)
    {
        if (maxRandom < 0)
        {
            return -1;
        }
        // The int roll gives 1 to 100, so probability 15 succeeds on rolls 1 to 15, 15% of the
        // time, while 100 always succeeds.
        var p = Random.Range(1, 101);
        if (p > probability)
        {
            return -1;
        }
        // The index is uniform over 0 to maxRandom because the int upper bound is exclusive.
        return Random.Range(0, maxRandom + 1);
    }

    // 获取标题
    private string GetTreasureBoxTitle(TreasureBoxType boxType)
    {
        // Types not listed get an empty title.
        string title = "";
        switch (boxType)
        {
            case TreasureBoxType.普通精灵宝箱:
                title = "普通精灵宝箱";
                break;
            case TreasureBoxType.豪华精灵宝箱:
                title = "豪华精灵宝箱";
                break;
            case TreasureBoxType.普通卷轴宝箱:
                title = "普通卷轴宝箱";
                break;
            case TreasureBoxType.豪华卷轴宝箱:
                title = "豪华卷轴宝箱";
                break;
        }

        return title;
    }
    
    // 是否存在
    private bool Contains(List<ShopRewardData> array, int value)
    {
        // Linear scan by ID, used by CombineRewardList before merging counts.
        for (var i = 0; i < array.Count; i++)
        {
            if (array[i].ID == value)
            {
                return true;
            }
        }
        return false;
    }
    
    // 关闭
    public void CloseTreasureBox()
    {
        // This page is cleared and hidden before the panel lowers its count, and that can in turn
        // clear and hide the whole panel.
        GameObjectEx.RemoveAllChildren(openBoxReward.gameObject);
        
        gameObject.SetActive(false);
        
        treasureBoxPanel.ClosePanel();

        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
}
