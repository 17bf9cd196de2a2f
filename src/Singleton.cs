/*
 * Gives each closed type T one Transform, built on the first read of Trans by
 * UTools.CreateTransform<T> and cached in a static field kept separately for each T.
 */
using UnityEngine;

/// <summary>
/// 单例构造器的基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T : Singleton<T>
{
    private static Transform mTrans = null;
    /// <summary>
    /// 单例节点
    /// </summary>
    public static Transform Trans
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = UTools.CreateTransform<T>();
            }
            return mTrans;
        }
    }
}
