/*
 * The clicked button's id becomes the global game mode, the room event is set to Create and the
 * mode category to Custom, and then the network connection starts.
 */
using RangerNet;
using UnityEngine;

public class SelectModePanel : MonoBehaviour
{
    public void OpenPanel()
    {
        gameObject.SetActive(true);
    }
    public void ClosePanel()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    public void ClickButton(int id)
    {
        GlobalManager.gameMode = (GameMode)id;
        GlobalManager.CustomRoomEvent = CustomRoomEvent.Create;
        GlobalManager.modeCategory = ModeCategory.Custom;
        RangerNetwork.Connect();
    }
}
