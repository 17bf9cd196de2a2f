/*
 * Stores an integer per key and notifies listeners when a value changes. setVal and addVal both
 * write through one path that compares the old and new value, and they raise the key's handler
 * only when the two differ. A key that was never set reads as 0. Each key holds one combined
 * multicast delegate for its listeners. OnStartGame zeroes four counters through setVal, so their
 * listeners fire only where the old value was nonzero, and it also resets four DynamicData run
 * values.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 同步数据：按 GameData 中的索引存取本局的整数值，值改变时通知监听者
/// </summary>
public static class UGameDataManager
{
    private static Dictionary<int, int> values = new Dictionary<int, int>();
    private static Dictionary<int, EventHandler<UGameEvent>> listeners = new Dictionary<int, EventHandler<UGameEvent>>();

    public static int getVali(int key)
    {
        int value;
        // Because an unset key reads as 0, writing 0 to a new key raises no event.
        return values.TryGetValue(key, out value) ? value : 0;
    }

    public static void setVal(int key, int value)
    {
        int oldValue = getVali(key);
        values[key] = value;
        EventHandler<UGameEvent> handler;
        if (oldValue != value && listeners.TryGetValue(key, out handler) && handler != null)
        {
            // The sender is null, so handlers get the key and both values only from the event
            // object.
            handler(null, new UGameEvent(key, oldValue, value));
        }
    }

    public static void addVal(int key, int add)
    {
        setVal(key, getVali(key) + add);
    }

    public static void addListener(int key, EventHandler<UGameEvent> handler)
    {
        EventHandler<UGameEvent> current;
        listeners.TryGetValue(key, out current);
        // Delegate addition works when current is null, so the first handler for a key needs no
        // special case.
        listeners[key] = current + handler;
    }

    public static void removeListener(int key, EventHandler<UGameEvent> handler)
    {
        EventHandler<UGameEvent> current;
        if (listeners.TryGetValue(key, out current))
        {
            // Removing the last handler leaves a null entry, which setVal checks for before
            // invoking.
            listeners[key] = current - handler;
        }
    }

    /// <summary>
    /// 开局时清空本局的计数（拾取、击杀、复活）与本局数据
    /// </summary>
    public static void OnStartGame()
    {
        setVal(GameData.PickUp_Id, 0);
        setVal(GameData.Kill_NPC, 0);
        setVal(GameData.Collect_Item, 0);
        setVal(GameData.Resurrect_Count, 0);
        DynamicData.RunScore = 0f;
        DynamicData.RunDistance = 0f;
        DynamicData.RunTime = 0f;
        DynamicData.UsePropTime = 0f;
    }
}
