/*
 * Holds only a public GameControl reference and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour
{

    public GameControl gc;

}
