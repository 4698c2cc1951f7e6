/*
 * Runs the in-game HUD for wave-based modes: the current wave, progress toward the next reward
 * milestone with its reward icons, and pause and speed buttons that change Time.timeScale.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
public class SingleModePanel : MonoBehaviour
{

    public Text singleWave;
    public Text singleTask;
    public List<Text> modelRewardTexts = new List<Text>();
    public List<GameObject> modelRewardImages = new List<GameObject>();

    public Image image;
    public Text textLing;
    public Text textTime;
    public GameObject rewardImage;
    public Sprite spriteA;
    public Sprite spriteB;
    /// <summary>
    /// 任务进度刷新
    /// </summary>
    public void TaskRefresh()
    {
        singleWave.text = string.Format("第{0}波", GameControl.wave);
        var rModeData = GlobalManager.ReplicaModeDataPar;
        if (rModeData == null)
            return;
        var user = GlobalManager.getUserData();
        int wave = GameControl.wave;
        // For single-claim rewards the day's best wave is used when higher, so milestones already
        // reached today are skipped.
        var collectionCategory = rModeData.GameModeDataPar.RewardCollectionCategory;
        if (RewardCollectionCategory.单次领取 == collectionCategory)
        {
            if (user != null)
            {
                var combat = user.GetCombatRecordData(GlobalManager.gameMode);
                if (combat != null && combat.DailyHighestWave > GameControl.wave)
                {
                    wave = combat.DailyHighestWave;
                }
            }

        }
        var gameModeData = rModeData.GameModeDataPar;
        if (gameModeData != null)
        {
            var title = rModeData.GameModeDataPar.Title;
            if (gameModeData.ModelRewardS != null && gameModeData.ModelRewardS.Count > 0)
            {
                // Takes the first milestone whose wave is not below the effective wave, so
                // ModelRewardS should be in ascending wave order. E.g. current wave 3, best 12,
                // milestones 5/10/15: 15 is chosen and the label reads [3/15]. If none matches,
                // the task label keeps its old text.
                foreach (var modelReward in gameModeData.ModelRewardS)
                {
                    if (wave <= modelReward.wave)
                    {
                        singleTask.text = string.Format("{0}[{1}/{2}]", title, GameControl.wave, modelReward.wave);
                        // The reward type's enum value indexes both modelRewardImages and
                        // modelRewardTexts; every image is hidden first so only this milestone's
                        // rewards show.
                        foreach (var image in modelRewardImages)
                        {
                            image.gameObject.SetActive(false);
                        }
                        for (int i = 0; i < modelReward.rewardTypes.Length; i++)
                        {
                            modelRewardImages[(int)modelReward.rewardTypes[i]].gameObject.SetActive(true);
                            modelRewardTexts[(int)modelReward.rewardTypes[i]].text = modelReward.rewardNumbers[i].ToString();

                        }
                        if (modelReward.rewardTypes.Length != 0)
                        {
                            // This class only calls OpenImage with true, swapping the text for the
                            // reward image.
                            OpenImage(true);
                        }
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点击暂停
    /// </summary>
    public void ClickButton()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Resuming always sets speed 1, not any earlier multiplier.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            image.sprite = spriteB;
        }
        else
        {
            Time.timeScale = 0;
            image.sprite = spriteA;
        }
    }

    public void OpenImage(bool isOpen)
    {
        textLing.gameObject.SetActive(!isOpen);
        rewardImage.gameObject.SetActive(isOpen);
    }

    /// <summary>
    ///点击加速
    /// </summary>
    public void ClickTimeButton()
    {
        var time = Time.timeScale;
        // Cycles 0.5 → 1 → 2 → 4 → 8 → 0.5. Exact comparisons match the values this class writes;
        // any other value, such as 0 while paused, leaves the speed unchanged.
        if (0.5f.Equals(time))
        {
            Time.timeScale = 1;
            textTime.text = "X1";
        }
        else if (1.0f.Equals(time))
        {
            Time.timeScale = 2;
            textTime.text = "X2";
        }
        else if (2.0f.Equals(time))
        {
            Time.timeScale = 4;
            textTime.text = "X4";
        }
        else if (4.0f.Equals(time))
        {
            Time.timeScale = 8;
            textTime.text = "X8";
        }
        else if (8.0f.Equals(time))
        {
            Time.timeScale = 0.5f;
            textTime.text = "X0.5";
        }
    }
}
