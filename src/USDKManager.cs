/*
 * A singleton created on first use. Once Initialize runs, it owns an SDKCallbackImpl and listens
 * to the UAldenia server reward event. Each reward payload is split into entries, and malformed
 * entries and low types are dropped. The surviving GRewardItem list goes to the callback together
 * with the raw string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SDK 管理：持有游戏的 SDK 回调，服务器奖励到达时交给它；渠道 SDK 的退出；低端设备判断
/// </summary>
public class USDKManager
{
    private static USDKManager instance;

    public static USDKManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new USDKManager();
            }
            return instance;
        }
    }

    private SDKCallback callback;

    /// <summary>
    /// 内存不足 2G 的设备
    /// </summary>
    public bool lowDevice
    {
        // systemMemorySize is in megabytes, so 2048 means 2 GB and a 1536 MB device counts as low.
        get { return SystemInfo.systemMemorySize < 2048; }
    }

    /// <summary>
    /// 当前渠道的 SDK
    /// </summary>
    public USDKManager sdkInstance
    {
        get { return this; }
    }

    public void Initialize()
    {
        // This guard makes a second Initialize call return early, so the event handler is added
        // only once.
        if (callback != null)
            return;
        callback = new SDKCallbackImpl();
        UAldenia.OnGotServerRewardData += OnGotServerRewardData;
    }

    /// <summary>
    /// 渠道退出：PC 上没有渠道界面
    /// </summary>
    public void ExitGame()
    {
        HowinLog.Log("ExitGame");
    }

    /// <summary>
    /// 奖励为 "类型_ID_数值" 的列表。类型 1 物品、2 升级、3 关卡已由 UAldenia 发放，其余类型交给游戏的回调
    /// </summary>
    private void OnGotServerRewardData(string data)
    {
        List<GRewardItem> items = new List<GRewardItem>();
        Dictionary<string, object> json = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
        List<object> rewards = json != null && json.ContainsKey("data") ? json["data"] as List<object> : null;
        // Accepts either a JSON object whose data field is a list, or a plain comma-separated
        // string such as 4_10_5,5_3_1.
        string[] entries = rewards != null ? rewards.ConvertAll((reward) => reward + "").ToArray() : data.Split(',');
        foreach (string entry in entries)
        {
            string[] values = entry.Split('_');
            int type, itemId, count;
            if (values.Length < 3 || !int.TryParse(values[0], out type) || !int.TryParse(values[1], out itemId) || !int.TryParse(values[2], out count))
                continue;
            // Entries whose type is at or below GRewardType_Level are skipped, after entries with
            // fewer than three parts or with non-integer parts were already skipped.
            if (type <= (int)GRewardType.GRewardType_Level)
                continue;
            GRewardItem item = new GRewardItem();
            item.type = (GRewardType)type;
            item.itemId = itemId;
            item.count = count;
            items.Add(item);
        }
        // The callback also gets the raw data, and it is called even when no entry passes the
        // filters.
        callback.OnGotServerData(data, items);
    }
}
