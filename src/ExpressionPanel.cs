/*
 * Opens and closes an expression picker and broadcasts the chosen expression. ClickButton hides
 * the picker, shows the expression locally through the player panel, then sends its ID to the
 * other players by RPC. GetExpressions maps an ID string to the expression sprite with that name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using RangerNet;

public class ExpressionPanel : MonoBehaviour
{
    public GameUIController gameUIController;
    public void OpenPanel()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        gameObject.SetActive(true);
    }
    public void ClosePanel()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        gameObject.SetActive(false);
    }
    public void ClickButton(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        gameObject.SetActive(false);
        gameUIController.playerPanel.ClickButton(id);
        // The local display happens first; the RPC targets other players only, so the sender does
        // not receive its own expression.
        RangerNetwork.SendGlobalRPC("SendExpressionPack", CustomTarget.Othter, id);
    }

    /// <summary>
    /// Returns null for an empty ID, a missing controller or icon array, or no sprite with that
    /// name; FirstOrDefault returns null instead of throwing.
    /// </summary>
    public Sprite GetExpressions(string id)
    {
        if (!string.IsNullOrEmpty(id) && gameUIController != null && gameUIController.expressionIcons != null && gameUIController.expressionIcons.Length > 0)
        {
            Sprite sprite = gameUIController.expressionIcons.FirstOrDefault(a => a.name == id);
            if (sprite != null)
            {
                return sprite;
            }
        }
        return null;
    }
}
