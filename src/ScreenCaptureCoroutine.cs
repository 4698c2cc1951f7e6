/*
 * Component whose Start method does nothing.
 */
using UnityEngine;

public class ScreenCaptureCoroutine : MonoBehaviour
{
    void Start()
    {
  
    }
    
}
