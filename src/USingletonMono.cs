/*
 * Gives each component type T one shared instance. The first read of Instance looks for an
 * existing T in the loaded scenes and, failing that, builds a GameObject named after T that
 * survives scene loads and holds a new T.
 */
using UnityEngine;

/// <summary>
/// 组件单例：第一次使用时查找场景中的实例，没有则创建一个跨场景保留的节点
/// </summary>
public class USingletonMono<T> : MonoBehaviour where T : USingletonMono<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Unity's == also treats a destroyed component as null, so a destroyed instance is
            // searched for or rebuilt on the next read.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
