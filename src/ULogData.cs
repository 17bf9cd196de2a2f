/*
 * Holds the context logged with a purchase or spend: reason type, target item, count or level, and
 * source page. IsNullOrEmpty reports data whose type or forItemId is not positive.
 */
using UnityEngine;

public class ULogData {
    internal int pageName;
    public int type;
    public int forItemId;
    public int itemCountOrLevel;
    private ULogData() {
    }

    /// <summary>
    /// A pageName of zero or below, including the default -1, is replaced by the current top page
    /// id from ULogPageManager.
    /// </summary>
    public static ULogData Get(UPayReason type,int forItemId,int count, int pageName = -1) {
        return new ULogData() {
            type = (int)type,
            forItemId = forItemId,
            itemCountOrLevel = count,
            pageName = pageName > 0 ? pageName : ULogPageManager.Instance.TopPageId
        };
    }

    public static bool IsNullOrEmpty(ULogData data) {
        if(data == null) {
            HowinLog.Log("日志数据为空");
            return true;
        }
        bool result = false;
        if(data.type <= 0) {
            HowinLog.Log("没有设置类型");
            result = true;
        }
        if(data.forItemId <= 0) {
            HowinLog.Log("没有设置消费/计费是为了什么物品");
            result = true;
        }
        return result;
    }

}
