/*
 * GameObject helpers. RemoveAllChildren destroys every child object under the given object's
 * transform (at the end of the frame, as Object.Destroy does).
 */
using UnityEngine;

namespace H2
{
    public static class GameObjectEx
    {
        public static void RemoveAllChildren(GameObject go)
        {
            for (int i = go.transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(go.transform.GetChild(i).gameObject);
            }
        }
    }
}
