/*
 * Logs the name of every SkinnedMeshRenderer under this object, each followed by its shared mesh's
 * blend shape names, indented, as one warning at Start.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    void Start()
    {
        Debug.LogWarning("hello");

        var meshNames = "";
        var skins = GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (var item in skins)
        {
            meshNames += $"{item.name}\n";
            for (int i = 0; i < item.sharedMesh.blendShapeCount; i++)
            {
                meshNames += $"    {item.sharedMesh.GetBlendShapeName(i)}\n";
            }
        }
        Debug.LogWarning(meshNames);
    }

}
