/*
 * Steps through the background-story pages one click at a time. The page counter id starts at 0,
 * so the first Click shows page 1; the fifth click closes the panel, resets the counter, saves
 * Novice as 0 and opens the sign-in panel when the saved sign-in date is before today.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Handlers;

/// <summary>
/// 界面故事
/// </summary>
public class StoryPanel : MonoBehaviour
{

    public HomePageUIController homePageUIController;



    public Text text;
    public Image image;
    public Text textBtn;
    int id=0;

    public Text btntext;
    public GameObject btngane;

    public void Click()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        id++;
        if (id == 5)
        {
            gameObject.SetActive(false);
            id = 0;
            //获取新手教程启动状况数据
            var user = GlobalManager.getUserData();
            user.Novice = 0;
            GlobalManager.saveUserData(user);

            int today = ApiManager.AcquisitionTime();
            if (user.SignInTime < today)
            {
                homePageUIController.signInPanel.OpenPanel();
            }
        }
        else
        {
            BtnDisplay(id);
        }
    }


    /// <summary>
    /// Goes back one page; the back button is hidden on page 1, so the counter stays at 1 or above
    /// when driven from the button.
    /// </summary>
    public void CkickBtn()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        id = id - 1;
        BtnDisplay(id);
    }

    void BtnDisplay(int id)
    {
        StoryData sd = GameData.getSingleData<StoryData>(id);
        if (sd != null)
        {
            if (!string.IsNullOrEmpty(sd.Icon) && homePageUIController.story.Length != 0)
            {
                // First throws if no sprite carries the record's Icon name.
                image.sprite = homePageUIController.story.First(a => a.name == sd.Icon);
                text.text = sd.Introduce;
                textBtn.text = sd.BtnIntroduce;
            }
        }
        btntext.text = "上一页";
        btngane.gameObject.SetActive(true);
        // Page 1 has no previous page, so the back button is hidden there.
        if (id == 1)
        {
            btngane.gameObject.SetActive(false);
        }
    }
}
