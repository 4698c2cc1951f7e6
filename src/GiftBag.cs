/*
 * Copies codeString to the system clipboard on click and plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼品代码按钮
/// </summary>
public class GiftBag : MonoBehaviour
{
    public Text code;
    public Text dim;
    public string codeString;

    public void Click()
    {
        GUIUtility.systemCopyBuffer = codeString;
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
}
