/*
 * Backs the settings screen: tab switching, music, sound and tutorial toggles, replaying the story
 * and tutorial, and logging out. OpenPanel shows the first tab and mirrors the saved user flags
 * into the three indicator images. Each toggle flips its flag between 0 and 1, updates the
 * matching image and saves the user data right away, so the choice persists. Story and tutorial
 * replays go through panels held by homePageUIController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class SettingsPanel : MonoBehaviour
{

    public HomePageUIController homePageUIController;
    /// <summary>
    /// 单选按钮
    /// </summary>
    public Sprite choice;
    /// <summary>
    /// 未单选按钮
    /// </summary>
    public Sprite notChoice;

    /// <summary>
    /// 页签集合
    /// </summary>
    public List<GameObject> plones = new List<GameObject>();
    /// <summary>
    /// 按钮集合
    /// </summary>
    public List<Image> buttons = new List<Image>();

    /// <summary>
    /// 礼包兑换码
    /// </summary>
    public InputField giftPackageCode;
    /// <summary>
    /// 版本号
    /// </summary>
    public Text Version;

    /// <summary>
    /// Indicator images are shown while the matching user setting is on, so each toggle below must
    /// change the flag and its image together.
    /// </summary>
    public Image musicImage;
    public Image soundImage;
    public Image noviceImage;

    /// <summary>
    /// 打开设置界面
    /// </summary>
    public void OpenPanel()
    {
        gameObject.SetActive(true);
        // Always opens on the first tab; SwitchInterface also plays the click sound and clears the
        // gift code field.
        SwitchInterface(0);

        Version.text = "v1.0.0.004";
        var user = GlobalManager.getUserData();
        // Any nonzero flag counts as on here, while the toggles below only ever write 0 or 1.
        if (user.IsMusic == 0)
        {
            musicImage.gameObject.SetActive(false);
        }
        else
        {
            musicImage.gameObject.SetActive(true);
        }


        if (user.IsSound == 0)
        {
            soundImage.gameObject.SetActive(false);
        }
        else
        {
            soundImage.gameObject.SetActive(true);
        }

        if (user.NoviceCouresPlay == 0)
        {
            noviceImage.gameObject.SetActive(false);
        }
        else
        {
            noviceImage.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 关闭设置界面
    /// </summary>
    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    /// <summary>
    /// 切换界面
    /// </summary>
    /// <param name="id"></param>
    public void SwitchInterface(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // buttons and plones are parallel lists indexed by tab id: every tab is reset first, then
        // only the one at id is highlighted and shown, so id must be a valid index in both lists.
        // Null entries are skipped.
        foreach (var button in buttons)
        {
            if (button != null)
                button.sprite = notChoice;
        }
        foreach (var plone in plones)
        {
            if (plone != null)
                plone.gameObject.SetActive(false);
        }
        if (buttons[id] != null)
            buttons[id].sprite = choice;
        if (plones[id] != null)
            plones[id].gameObject.SetActive(true);
        if (giftPackageCode != null)
            giftPackageCode.text = "";
    }

    /// <summary>
    /// 背景故事
    /// </summary>
    public void PlayBackgroundStory()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Activating the story panel and then calling its Click advances its page counter; from a
        // counter of 0 that shows page 1 with the back button hidden.
        homePageUIController.storyPanel.gameObject.SetActive(true);
        homePageUIController.storyPanel.Click();
    }

    /// <summary>
    /// 音乐
    /// </summary>
    public void Music()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        var user = GlobalManager.getUserData();
        if (user != null)
        {
            // Turning music off stops playback at once; turning it on restarts the start-screen
            // track. The flag is saved in both cases.
            if (user.IsMusic == 1)
            {
                AudioUIController.Instance.StopMusic();
                musicImage.gameObject.SetActive(false);
                user.IsMusic = 0;
            }
            else
            {
                user.IsMusic = 1;
                AudioUIController.Instance.PlayMusic(BackgroundMusicCategory.开始界面, 0.7f);
                musicImage.gameObject.SetActive(true);
            }
            GlobalManager.saveUserData(user);
        }
    }

    /// <summary>
    /// 音效
    /// </summary>
    public void Sound()
    {
        var user = GlobalManager.getUserData();
        if (user != null)
        {
            // Only the saved flag and indicator change here; the click sound plays after the save,
            // while the other toggles play it first.
            if (user.IsSound == 1)
            {
                soundImage.gameObject.SetActive(false);
                user.IsSound = 0;
            }
            else
            {

                soundImage.gameObject.SetActive(true);
                user.IsSound = 1;
            }
            GlobalManager.saveUserData(user);
        }

        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    /// <summary>
    /// 新手教程显示開關
    /// </summary>
    public void NoviceCouresDisplay()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        var user = GlobalManager.getUserData();
        if (user != null)
        {
            // Flips between 0 and 1; any value other than 0 is treated as on and turned off.
            if (user.NoviceCouresPlay == 0)
            {
                user.NoviceCouresPlay = 1;
                noviceImage.gameObject.SetActive(true);
            }
            else
            {
                user.NoviceCouresPlay = 0;
                noviceImage.gameObject.SetActive(false);
            }
            GlobalManager.saveUserData(user);
        }
    }

    /// <summary>
    /// 播放新手教程
    /// </summary>
    public void NoviceCouresPlay()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        homePageUIController.novicePanel.gameObject.SetActive(true);
        homePageUIController.novicePanel.Click();
    }

    /// <summary>
    /// Clears the saved ID and power to 0 and the name to empty, then returns to the sign-in scene.
    /// </summary>
    public void LogOut()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        GlobalManager.SaveUserID(0);
        GlobalManager.SaveUserName("");
        GlobalManager.SaveUserPawer(0);
        GlobalManager.loadSceneLoading("SignScene");
    }
}
