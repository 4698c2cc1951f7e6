/*
 * Step sequences for the Coroutines runner. Each one yields OnUpdate while it is still running and
 * yields OnExit as its last value. Time is counted by subtracting frame deltas, and the runner
 * takes one step per Tick.
 */
using UnityEngine;

public class CoroutineUtils
{
    public static int OnUpdate = 1;
    public static int OnEnter = 2;
    public static int OnExit = 3;

    public static System.Collections.IEnumerable Wait(float delayTime)
    {
        while (delayTime > 0)
        {
            delayTime -= RealTime.deltaTime;
            yield return OnUpdate;
        }
        yield return OnExit;
    }

    public static System.Collections.IEnumerable WaitOrJump(float delayTime, bool jump)
    {
        while (delayTime > 0)
        {
            if (jump)
            {
                yield return OnExit;
            }
            delayTime -= RealTime.deltaTime;
            yield return OnUpdate;
        }
        yield return OnExit;
    }

    public static System.Collections.IEnumerable StateMoving(GameObject go, Vector3 from, Vector3 to, float transitionTime)
    {
        Vector3 direction = to - from;
        float distance = direction.magnitude;
        if (distance > 0f)
        {
            direction /= distance;
        }

        for (float time = 0f; time < transitionTime; time += Time.deltaTime)
        {
            // Normalized time p, in the range [0,1), is mapped to (1 - cos(pi*p))/2. So p = 0, 0.5
            // and 1 give 0, 0.5 and 1, which moves slowly at both ends.
            float percentage = time / transitionTime;
            // 1 - cos curve transition
            percentage = Mathf.Cos(percentage * 3.1415927f) * 0.5f + 0.5f;
            percentage = 1f - percentage;
            go.transform.localPosition = from + direction * distance * percentage;
            yield return OnUpdate;
        }
        // The loop stops before time reaches transitionTime, so this line snaps the object exactly
        // onto the target. If transitionTime is 0 or less, this is the only move.
        go.transform.localPosition = to;
        yield return OnExit;
    }
}
