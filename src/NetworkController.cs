/*
 * The controller that queues the player for a match (QueueUp) and enters the battle (EnterGame).
 * NetworkController.networkController is its shared instance: each scene's controller sets it
 * when it wakes. EnterGame loads GameScene through LoadingScene; GameControl takes the battle on
 * from the globals that Mode (or the match) set.
 */
using UnityEngine;

public class NetworkController : MonoBehaviour
{
    public static NetworkController networkController;

    private void Awake()
    {
        networkController = this;
    }

    public void QueueUp(int id)
    {
    }

    public void EnterGame()
    {
        GlobalManager.loadSceneLoading("GameScene");
    }
}
