// Stand-in for the maker's Howin helpers on game objects: sets the layer of an object and all it holds.
using UnityEngine;

public static class HowinMonoUtil
{
    public static void SetLayer(GameObject obj, int layer)
    {
        foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
            t.gameObject.layer = layer;
    }
}
