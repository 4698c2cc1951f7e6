/*
 * Holds a message and a callback: OpenPanel stores both and shows the panel, and each Click runs
 * the stored action without closing the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyPanel : MonoBehaviour
{
    public Text text;
    public System.Action action;
    public void OpenPanel(string mes, System.Action action)
    {
        text.text = mes;
        this.action = action;
        gameObject.SetActive(true);
    }
    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    public void Click()
    {
        action();
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
}
