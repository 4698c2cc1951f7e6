/*
 * Pages through a five-page tutorial, where Click moves forward, CkickBtn moves back and
 * BtnDisplay updates the image and buttons for the current page. The last page closes the tutorial
 * and lets the user toggle a saved flag, and noviceImage is shown exactly when that flag is 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NovicePanel :MonoBehaviour
{
    public List<Sprite> sprites = new List<Sprite>();

    public Image image;
    public Text textBtn;
    public Image noviceImage;
    public  GameObject button;
    /// <summary>
    /// Current page: 0 before the first Click and 1 to 5 while pages show. Because sprites[id - 1]
    /// is the page image, the list needs at least five sprites.
    /// </summary>
    private int id;
    public Text  btntext;
    public GameObject btngane;
    public void Click()
    {
       
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // On page 5 the button reads "Close", so this click sets the global completion flag, hides
        // the panel and resets id to 0, which makes the next Click show page 1 again.
        if (id == 5)
        {
            GlobalManager.NoviceCourse = true;
            gameObject.SetActive(false);
            id = 0;
        }
        else
        {
            id = id + 1;
            BtnDisplay(id);
        }
        
    }
    public void CkickBtn()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        id = id - 1;
        BtnDisplay(id);
    }
    private void BtnDisplay(int id)
    {
        button.gameObject.SetActive(false);
        image.sprite = sprites[id - 1];  
        btntext.text = "上一页";
        textBtn.text = "下一页";
        btngane.gameObject.SetActive(true);
        // The back button is hidden on page 1, so CkickBtn cannot take id below 1.
        if (id==1)
        {
            btngane.gameObject.SetActive(false);
        }
        if (id == 5)
        {
            textBtn.text = "关闭";
            button.gameObject.SetActive(true);
             UserData userData = GlobalManager.getUserData();
                if (userData!=null)
                {
                    if (userData.NoviceCouresPlay==0)
                    {
                        noviceImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        noviceImage.gameObject.SetActive(false);
                    }
                }
        }
    }
    //入门教程点击事件
    public void NoviceCouresDisplay()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // Each press flips NoviceCouresPlay between 0 and 1 and saves it, showing noviceImage only
        // for 0; with no user data nothing changes.
        UserData userData=GlobalManager.getUserData();
        if (userData != null)
        {
            if (userData.NoviceCouresPlay == 0)
            {
                userData.NoviceCouresPlay = 1;
                noviceImage.gameObject.SetActive(false);
            }
            else
            {
                userData.NoviceCouresPlay = 0;
                noviceImage.gameObject.SetActive(true);
            }
            GlobalManager.saveUserData(userData);
        }
        
    }
}
