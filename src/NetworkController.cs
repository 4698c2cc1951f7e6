/*
 * The controller that queues the player for a match (QueueUp) and enters the battle (EnterGame).
 * NetworkController.networkController is its shared instance.
 */
using UnityEngine;

public class NetworkController : MonoBehaviour
{
    public static NetworkController networkController;

    public void QueueUp(int id)
    {
    }

    public void EnterGame()
    {
    }
}
