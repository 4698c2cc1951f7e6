/*
 * Two-choice dialog. OpenPanel shows the two gold amounts and stores one callback per button. Each
 * button plays the click sound and invokes its callback without hiding the panel, so only
 * ClosePanel hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanel : MonoBehaviour
{
    public Text goldA;
    public Text goldB;
    
    private Action actionA;
    private Action actionB;
    public void OpenPanel(int ga, int gb, Action aa, Action ab)
    {
        gameObject.SetActive(true);
        goldA.text = ga.ToString();
        goldB.text = gb.ToString();
        actionA = aa;
        actionB = ab;
    }

    // 关闭
    public void ClosePanel()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        gameObject.SetActive(false);
    }
    
    // 确定按钮
    public void ClickButtonA()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        actionA();
    }
    
    // 取消按钮
    public void ClickButtonB()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        actionB();
    }
}
