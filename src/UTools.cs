/*
 * Runs subscribed callbacks once per frame through a hidden MonoBehaviour that survives scene
 * loads, and makes named GameObjects that also survive them. Adding to UpdateList or calling
 * CreateTransform first makes sure the updater object exists; removing a callback never creates
 * it.
 */
using System;
using UnityEngine;

/// <summary>
/// 工具类：创建跨场景保留的单例节点，并在每帧调用 UpdateList 中的方法
/// </summary>
public static class UTools
{
    private static event Action updateList;
    private static UToolsUpdater updater;

    /// <summary>
    /// 每帧调用一次的方法列表
    /// </summary>
    public static event Action UpdateList
    {
        add { CheckUpdater(); updateList += value; }
        remove { updateList -= value; }
    }

    /// <summary>
    /// 创建以 T 命名、跨场景保留的节点
    /// </summary>
    public static Transform CreateTransform<T>()
    {
        CheckUpdater();
        GameObject obj = new GameObject(typeof(T).Name);
        GameObject.DontDestroyOnLoad(obj);
        return obj.transform;
    }

    private static void CheckUpdater()
    {
        // Unity's null check also catches an updater that was destroyed, so a new one is made in
        // that case.
        if (updater == null)
        {
            GameObject obj = new GameObject("UTools");
            GameObject.DontDestroyOnLoad(obj);
            updater = obj.AddComponent<UToolsUpdater>();
        }
    }

    private class UToolsUpdater : MonoBehaviour
    {
        void Update()
        {
            // Callbacks run in the order they were added; one that throws stops the rest for that
            // frame.
            if (updateList != null)
                updateList();
        }
    }
}
