/*
 * Shows a leaderboard. LeaderboardSwitch marks the chosen tab, resets the player's own row to
 * placeholders, maps the tab's RankCategory to a rank column name and calls getRankList.
 * getRankList runs the request on a thread-pool task, which stores the response in rankResponse
 * and raises isDoneLoadData. Update polls that flag on Unity's main thread, builds one row per
 * entry under content, fills the player's own row, resizes content, closes the loading panel and
 * lowers the flag. Rows are kept in rankingPresets so that ClosePanel and the next tab switch can
 * destroy them.
 */
using RangerCommonAPI.Communication.Response;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingListPanel : MonoBehaviour
{
    /// <summary>
    /// Matches updateData's parameter list so that getRankList can pass it to Task.Run as a plain
    /// callback.
    /// </summary>
    public delegate void AsyncEventHandler(int UserId, string GameId, string RankColumn, int RankCycle);

    public Loading loading;
    public RankingPreset rankingPreset;
    public RankingPreset playerRankingPreset;
    public Transform content;
    public Sprite one;
    public Sprite two;
    public Sprite three;
    public List<RankingPreset> rankingPresets = new List<RankingPreset>();
    public List<Image> rankBtnMasks = new List<Image>();
    /// <summary>
    /// Written by the worker task and read by Update; LeaderboardSwitch clears it before each new
    /// request.
    /// </summary>
    RankListResponse rankResponse;
    /// <summary>
    /// Handshake between the worker task and Update: updateData sets it only after a request
    /// returns, and Update clears it once the rows are built, so each response is drawn once.
    /// </summary>
    public bool isDoneLoadData;
    public RankCategory currentRankCategory;

    public void getRankList(int UserId, string GameId, string RankColumn, int RankCycle)
    {
        AsyncEventHandler handler = new AsyncEventHandler(updateData);
        // The request blocks, so it runs off the main thread; updateData itself only assigns the
        // response field and the flag.
        System.Threading.Tasks.Task.Run(() => handler(UserId, GameId, RankColumn, RankCycle));
    }
    //声明并实现异步回调函数
    void updateData(int UserId, string GameId, string RankColumn, int RankCycle)
    {
        // If the request throws, the exception is dropped and isDoneLoadData stays false, so
        // Update builds nothing and this class does not close the loading panel.
        try
        {
            rankResponse = ApiManager.List(UserId, GameId, RankColumn, RankCycle, Consts.RANK_VERSION, 100);
            isDoneLoadData = true;
        }
        catch (Exception)
        {
            
        }
    }


    private void Update()
    {
        // Rows are instantiated here rather than in updateData because Unity scene objects must be
        // created and changed on the main thread.
        if (isDoneLoadData)
        {
            
            if (rankResponse != null && rankResponse.List != null)
            {
                // i is the 1-based rank of the current entry, taken from its position in the
                // response list.
                int i = 0;

                foreach (var item in rankResponse.List)
                {
                    RankingPreset rankingPreset = Instantiate(this.rankingPreset);
                    rankingPreset.transform.SetParent(content.transform, false);
                    i++;
                    // Ranks 1 to 3 show the one, two or three sprite and hide the number text; any
                    // later rank hides the image and relies on the text set below.
                    switch (i)
                    {
                        case 1:
                            rankingPreset.rankingImage.gameObject.SetActive(true);
                            rankingPreset.rankingText.gameObject.SetActive(false);
                            rankingPreset.rankingImage.sprite = this.one;
                            break;
                        case 2:
                            rankingPreset.rankingImage.gameObject.SetActive(true);
                            rankingPreset.rankingText.gameObject.SetActive(false);
                            rankingPreset.rankingImage.sprite = this.two;
                            break;
                        case 3:
                            rankingPreset.rankingImage.gameObject.SetActive(true);
                            rankingPreset.rankingText.gameObject.SetActive(false);
                            rankingPreset.rankingImage.sprite = this.three;
                            break;
                        default:
                            rankingPreset.rankingImage.gameObject.SetActive(false);
                            break;
                    }
                    // The number text is set for every row, including the top three, where it
                    // stays hidden.
                    rankingPreset.rankingText.text = i.ToString();
                    rankingPreset.playerName.text = item.UserName;
                    // Only the two combat-power categories get the 战力 label; every other category
                    // is labelled 波数, and the value shown is RankValue either way.
                    if (currentRankCategory == RankCategory.Rank战力 || currentRankCategory== RankCategory.副本战力)
                    {
                        rankingPreset.combat.text = "战力";
                        rankingPreset.value.text = item.RankValue.ToString();

                    }
                    else
                    {
                        rankingPreset.combat.text = "波数";
                        rankingPreset.value.text = item.RankValue.ToString();
                    }
                    
                    this.rankingPresets.Add(rankingPreset);
                }
                // A CurrentRank of 0 leaves the player's row at the placeholders set in
                // LeaderboardSwitch.
                if (rankResponse.CurrentRank != 0)
                {
                    playerRankingPreset.combat.text = string.Format("超过{0}的玩家",rankResponse.RankRate);
                    playerRankingPreset.rankingText.text = rankResponse.CurrentRank.ToString();
                    playerRankingPreset.value.text = rankResponse.RankValue.ToString();
                }
                // Each row takes 165 units of height, plus 18 overall: 10 entries give 10 × 165 +
                // 18 = 1668.
                content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rankResponse.List.Count * 165 + 18);
            }
            
            loading.ClosePanel();
            // Cleared even when the response or its list is null, so a completed request without a
            // list still closes the loading panel and stops the polling.
            isDoneLoadData = false;
        }
    }

    public void OpenPanel()
    {
        gameObject.SetActive(true);
        // Opening always starts on the tab whose mask index and RankCategory value are 11.
        LeaderboardSwitch(11);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Destroying the rows on close lets the next open start from an empty content list.
        foreach (var item in rankingPresets)
        {
            Destroy(item.gameObject);
        }
        rankingPresets.Clear();
    }
    /// <summary>
    /// id is both the index into rankBtnMasks and the RankCategory value, so the mask list must
    /// hold a non-null entry at every id passed here.
    /// </summary>
    public void LeaderboardSwitch(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Every mask is shown first, then the selected tab's mask is hidden to mark that tab as
        // active.
        foreach (var item in rankBtnMasks)
        {
            if (item != null)item.gameObject.SetActive(true);
        }
        rankBtnMasks[id].gameObject.SetActive(false);
        // The previous tab's rows are removed before the request, so old and new entries never
        // mix.
        foreach (var item in rankingPresets)
        {
            Destroy(item.gameObject);
        }
        rankingPresets.Clear();

        playerRankingPreset.rankingText.text ="--";
        playerRankingPreset.playerName.text = GlobalManager.GetBriefUser().UserName;
        playerRankingPreset.combat.text = "暂无数据";
        playerRankingPreset.value.text = "";
        currentRankCategory = (RankCategory)id;
        loading.OpenPanel();
        // Cleared before the new request; updateData replaces it when the response arrives.
        rankResponse = null;
        string RankColumn = "";
        GameModeData gameModeData = null;
        // Both combat-power tabs use fixed column constants, and each mode tab reads
        // LeaderboardLabel from the GameModeData with the listed id (2, or 5 to 13). A missing
        // record or an unmatched category leaves RankColumn empty, and the request is still sent.
        switch (currentRankCategory)
        {
            case RankCategory.Rank战力:
                RankColumn = Consts.FIGHTING_CAPACITY;
                break;
            case RankCategory.协作:
                gameModeData = GameData.getSingleData<GameModeData>(2);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.普通模式:
                gameModeData = GameData.getSingleData<GameModeData>(5);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.极限虚空:
                gameModeData = GameData.getSingleData<GameModeData>(6);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.新守护者的征召:
                gameModeData = GameData.getSingleData<GameModeData>(7);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.精灵学院的挑战:
                gameModeData = GameData.getSingleData<GameModeData>(8);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.秘境黄金坑:
                gameModeData = GameData.getSingleData<GameModeData>(9);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.秘境钻石坑:
                gameModeData = GameData.getSingleData<GameModeData>(10);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.奥里格の卷轴遗产:
                gameModeData = GameData.getSingleData<GameModeData>(11);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.奥里格の宝箱遗产:
                gameModeData = GameData.getSingleData<GameModeData>(12);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.来自虚空的折磨:
                gameModeData = GameData.getSingleData<GameModeData>(13);
                if (gameModeData != null)
                {
                    RankColumn = gameModeData.LeaderboardLabel;
                }
                break;
            case RankCategory.副本战力:
                RankColumn = Consts.COPY_FIGHTING_CAPACITY;
                break;
            default:
                break;
        }
        // This panel always requests RankCycle 0.
        getRankList(GlobalManager.GetBriefUser().UserID, Consts.GAME_ID, RankColumn, 0);
    }
}
