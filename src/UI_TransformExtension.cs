/*
 * Extension helpers for Unity transforms and game objects. They clear children, change active
 * state only when it differs, add or reparent children with a reset local pose, apply a layer to a
 * whole hierarchy and change a single local position axis.
 */
using UnityEngine;
using MiniJSON;



public static class UI_TransformExtension
{
    public static void UIDeleteAllChild(this Transform t)
    {
        // Destroy is deferred to the end of the frame, so the children keep their indices during
        // the loop and every one is reached.
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject.Destroy(t.GetChild(i).gameObject);
        }
    }

    public static void UIResetActive(this GameObject g, bool objectActive)
    {
        if (g.activeSelf != objectActive)
        {
            g.SetActive(objectActive);
        }
    }

    public static GameObject AddChild(this Transform t, GameObject prefab, float scale = 1)
    {
        var g = GameObject.Instantiate(prefab);
        // SetParent keeps the world position by default, so the local position, rotation and scale
        // are reset afterwards.
        g.transform.SetParent(t);
        g.transform.localPosition = Vector3.zero;
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale  = Vector3.one * scale;
        return g;
    }

    public static void SetParentAndInit(this Transform t, Transform pare)
    {
        t.parent = pare;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public static void SetRecursivelyLayer(this GameObject go, int layer)
    {
        go.layer = layer;
        // Recurses into each child, so every descendant ends on the same layer.
        if (go.transform.childCount != 0)
        {
            foreach (Transform t in go.transform)
            {
                SetRecursivelyLayer(t.gameObject, layer);
            }
        }
    }

    public static void setLocalX(this Transform trans, float x)
    {
        trans.localPosition = new Vector3(x, trans.localPosition.y, trans.localPosition.z);
    }

    public static void setLocalY(this Transform trans, float y)
    {
        trans.localPosition = new Vector3(trans.localPosition.x, y, trans.localPosition.z);
    }

    public static void setLocalZ(this Transform trans, float z)
    {
        trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y,  z);
    }


    public static void ResetTransform(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }


}
