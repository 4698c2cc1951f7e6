/*
 * Exposes Unity's unscaled clock and frame delta as static properties, so callers keep counting
 * while Time.timeScale is changed or zero.
 */
using UnityEngine;

public class RealTime : MonoBehaviour
{
    public static float time => Time.unscaledTime;

    public static float deltaTime => Time.unscaledDeltaTime;
}
