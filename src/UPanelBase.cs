/*
 * Base class for panels that uses the recurring generic parameter, so each panel type gets its own
 * static Instance. Unity's lifecycle methods do bookkeeping and then forward to virtual hooks.
 * Enabling registers the back handler with UPanelManager and disabling removes it.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面基类：静态 Instance 为最近唤醒的界面；子类重写 _Awake/_OnEnable/_OnDisable；
/// 界面显示时返回键调用 specialBackFunction
/// </summary>
public class UPanelBase<T> : MonoBehaviour where T : UPanelBase<T>
{
    public static T Instance;

    /// <summary>
    /// 返回键的处理
    /// </summary>
    public Action specialBackFunction = () => { };

    void Awake()
    {
        // Each new awake overwrites Instance, so the last created copy wins.
        Instance = (T)this;
        _Awake();
    }

    void OnEnable()
    {
        // The lambda reads specialBackFunction when it is called, so a later reassignment still
        // takes effect.
        USingletonMono<UPanelManager>.Instance.AddOpened(this, () => specialBackFunction());
        _OnEnable();
    }

    void OnDisable()
    {
        USingletonMono<UPanelManager>.Instance.RemoveOpened(this);
        _OnDisable();
    }

    void OnDestroy()
    {
        // Instance is cleared only if it still points here, so destroying an older copy keeps the
        // newer one.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public virtual void _Awake()
    {
    }

    public virtual void _OnEnable()
    {
    }

    public virtual void _OnDisable()
    {
    }

    /// <summary>
    /// 隐藏自己，destroy 为 true 时销毁
    /// </summary>
    public void HidePanelSelf(bool destroy = false)
    {
        USingletonMono<UPanelManager>.Instance.HidePanel(name, destroy);
    }
}
