/*
 * Shared declarations for item and payment code: an IManager contract with a read-only IPayData
 * list plus a settable current ID and ID list, a plain Item record, a cache pairing a sprite with
 * its name, and callback delegate signatures. Nothing here runs logic, so implementers decide how
 * the single ID relates to the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public interface IManager {
    List<IPayData> IData {
        get;
    }
    int ICurrentID
    {
        get;
        set;
    }
    List<int> ICurrentIDs {
        get;
        set;
    }
}
public delegate void CallBack_Void_I(int i);
/// <summary>
/// 当前升级 状态
/// </summary>
public enum DealReason {
    /// <summary>
    /// 解锁
    /// </summary>
    Unlock,
    /// <summary>
    /// 升级
    /// </summary>
    Upgrade,
    /// <summary>
    /// 快速升级
    /// </summary>
    QuickUpgrade,
    /// <summary>
    /// 快速重生
    /// </summary>
    QuickReborn,
    /// <summary>
    /// 其他
    /// </summary>
    Other,
}
/// <summary>
/// Field-only record with no validation, so Count and Level accept any int, negatives included.
/// </summary>
public class Item {
    public int itemId;
    public int Count;
    public int Level;
    public string spriteName;
    public string description;
    public string name;
    public string tag;
}
public interface IItemData {
    Item Iitem {
        get;
    }
}
/// <summary>
/// Internal, so only code in the same assembly can use it.
/// </summary>
internal class __ImageCache {
    public Sprite sprite;
    public string spriteName;
}
public delegate IPayData Callback_IPayData_V();
public delegate bool Callback_B_IPayData(IPayData data);
public delegate void CallBack_Void_B(bool isOk);
public delegate void CallBack_Void();
public delegate GameObject Callback_GameObject_V();
/// <summary>
/// 传入List<String>
/// 返回选择中的下标 -1 为 没有选择成功
/// </summary>
public delegate int Callback_I_ListString(List<string> ls);

public delegate void Callback_V_III(int itemID, int oldLevel, int newLevel);
[System.Serializable]
public delegate bool CallBack_Bool_V();

public delegate void Callback_Void_II(int finished, int Counted);
