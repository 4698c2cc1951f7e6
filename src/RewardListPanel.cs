/*
 * Lists a game mode's wave rewards. OpenPanel reads the player's daily highest wave for the mode,
 * builds one row per ModelRewardS entry with its reward icons and amounts, and greys out the waves
 * already passed. ClosePanel destroys the rows kept in rps.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardListPanel : MonoBehaviour
{
    public RewardPresupposition rewardPresupposition;
    public Transform content;
    public List<RewardPresupposition> rps = new List<RewardPresupposition>();


    public void OpenPanel(GameMode gameMode, GameModeData gameModeData)
    {
        gameObject.SetActive(true);

        int HighestWave = 0;
        UserData user = GlobalManager.getUserData();
        // With no user data, the panel stays open but shows no rows.
        if (user == null)
        {
            return;
        }
        CombatRecordData record = user.GetCombatRecordData(gameMode);
        if (record != null)
        {
            HighestWave = record.DailyHighestWave;
        }

        RewardCollectionCategory rewardCollectionCategory= gameModeData.RewardCollectionCategory;
        if (rewardCollectionCategory == RewardCollectionCategory.多次领取)
        {//如果是多次就不考量波数
            HighestWave = 0;
        }

        foreach (var item in gameModeData.ModelRewardS)
        {
            var rp = Instantiate(rewardPresupposition);
            rp.transform.SetParent(content.transform, false);
            foreach (var item2 in rp.rewards)
            {
                item2.gameObject.SetActive(false);
            }
            // rewardTypes and rewardNumbers are parallel arrays, and each type's enum value
            // indexes the row's rewards and rewardTexts slots.
            for (int i = 0; i < item.rewardTypes.Length; i++)
            {
                rp.rewards[(int)item.rewardTypes[i]].gameObject.SetActive(true);
                rp.rewardTexts[(int)item.rewardTypes[i]].text = " " + item.rewardNumbers[i].ToString();
            }

            // The comparison is strict: with a daily best of 10, wave 10 still shows as unclaimed
            // and only waves below 10 get the mask.
            if (HighestWave > item.wave)
            {
                rp.title.text = "已领取";
                rp.mask.gameObject.SetActive(true);
            }
            else
            {
                rp.title.text = string.Format("第{0}波", item.wave);
                rp.mask.gameObject.SetActive(false);
            }
            rps.Add(rp);
        }
        // Height is 30 plus 55 per row, counting every row in rps: 4 rows give 250.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 30 + rps.Count * 55);
    }
    public void ClosePanel()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        foreach (var item in rps)
        {
            Destroy(item.gameObject);
        }
        rps.Clear();
        gameObject.SetActive(false);
    }
}
