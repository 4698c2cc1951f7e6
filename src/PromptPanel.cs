/*
 * Shows a one-button dialog with title, content and button text, and keeps a callback for it.
 * Click runs the callback and then hides the dialog, while ClosePanel only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptPanel : MonoBehaviour
{
    public Text title;
    public Text content;
    public Text btnText;
    public System.Action action;
    public void OpenPanel(string title, string content, string btnText, System.Action action, FontStyle fontStyle = FontStyle.Normal, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        gameObject.SetActive(true);
        this.title.text = title;
        this.content.text = content;
        this.content.fontStyle = fontStyle;
        this.content.alignment = textAnchor;
        this.btnText.text = btnText;
        this.action = action;
    }
    //关闭界面
    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    public void Click()
    {
        // action is invoked directly, so OpenPanel must have set it before Click runs.
        action();
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
}
