/*
 * Confirms or cancels a surrender during a match; confirming notifies the other players in 大乱斗
 * mode, leaves the network room and calls GameFailure.
 */
using UnityEngine;

/// <summary>
/// 投降面板
/// </summary>
public class SurrenderPanel : MonoBehaviour
{

    public GameControl gameControl;

    /// <summary>
    /// 投降确定
    /// </summary>
    public void DetermineSurrender()
    {
        if (GlobalManager.gameMode == GameMode.大乱斗 && RangerNet.RangerNetwork.player != null)
        {
            // Sent before LeaveRoom so it goes out while this player is still in the room; it
            // carries this player's ID.
            RangerNet.RangerNetwork.SendGlobalRPC("FailSend", RangerNet.CustomTarget.Othter, RangerNet.RangerNetwork.player.ID);
        }
        RangerNet.RangerNetwork.LeaveRoom();
        gameControl.GameFailure(false);
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// 取消投降
    /// </summary>
    public void CancelSurrender()
    {
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
}
