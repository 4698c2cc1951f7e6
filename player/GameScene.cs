/*
 * What the battle scene's file would hold (the host's part, not Unity's code).
 */
using UnityEngine;

public static class GameScene
{
    public static void Build(SceneBuilder b, Transform ui)
    {
    }
}
