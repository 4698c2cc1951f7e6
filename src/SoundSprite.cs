/*
 * Keeps its game object alive across scene loads by calling DontDestroyOnLoad at Awake.
 */
using UnityEngine;

public class SoundSprite : MonoBehaviour {
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
