/*
 * Parses one JSON resource on the first call of either lookup, building a list of raw price rows
 * and a dictionary of charges keyed by chargeId. GetPayConfigItem scans the rows in order and
 * takes the first one whose itemId and reason name match. It builds a UPayItem from that row and
 * takes the RMB price from the charge the row refers to.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 价格配置：Resources/CFG/UDatapayConfig 中 items 列出每个物品按付费原因的价格，charges 列出计费点
/// </summary>
internal static class UPaymentConfigManager
{
    private static List<Dictionary<string, object>> items;
    private static Dictionary<int, UCharge> charges;

    private static void init()
    {
        // items is created before parsing, so a missing or unreadable file is reported once and
        // later lookups find no rows instead of trying again.
        if (items != null)
            return;
        items = new List<Dictionary<string, object>>();
        charges = new Dictionary<int, UCharge>();
        TextAsset text = Resources.Load<TextAsset>("CFG/UDatapayConfig");
        Dictionary<string, object> json = text == null ? null : MiniJSON.Json.Deserialize(text.text) as Dictionary<string, object>;
        if (json == null)
        {
            HowinLog.Error("找不到价格配置 CFG/UDatapayConfig");
            return;
        }
        foreach (object item in (List<object>)json["items"])
        {
            items.Add((Dictionary<string, object>)item);
        }
        foreach (object item in (List<object>)json["charges"])
        {
            Dictionary<string, object> c = (Dictionary<string, object>)item;
            UCharge charge = new UCharge();
            charge.chargeId = int.Parse(c["chargeId"].ToString());
            charge.money = float.Parse(c["money"].ToString());
            charge.desc = c["desc"].ToString();
            charge.isGift = int.Parse(c["isGift"].ToString()) == 1;
            // A repeated chargeId overwrites the earlier charge.
            charges[charge.chargeId] = charge;
        }
    }

    /// <summary>
    /// 物品按原因付费的价格；购买与升级按 count 匹配，一键满级不看 count。没有配置时为 null
    /// </summary>
    internal static UPayItem GetPayConfigItem(int itemId, int count, UDealPayReason reason, bool isLarge)
    {
        init();
        foreach (Dictionary<string, object> item in items)
        {
            // The reason is compared by its enum name, so the row must hold text such as 升级 or
            // isMaxLevel.
            if (int.Parse(item["itemId"].ToString()) != itemId || item["reason"].ToString() != reason.ToString())
                continue;
            int itemCount = int.Parse(item["count"].ToString());
            bool toMax = reason == UDealPayReason.isMaxLevel || reason == UDealPayReason.一键满级;
            // Example: asking 升级 with count 5 skips a row with count 1. Asking 一键满级 takes the
            // first matching row whatever its count, and the result carries that row's count.
            if (!toMax && itemCount != count)
                continue;
            UPayItem payItem = new UPayItem();
            payItem.itemId = itemId;
            payItem.count = itemCount;
            payItem.reason = reason;
            payItem.priceInCoin = int.Parse(item["priceInCoin"].ToString());
            payItem.priceInDiamond = int.Parse(item["priceInDiamond"].ToString());
            payItem.chargeId = int.Parse(item["chargeId"].ToString());
            payItem.priceInRMB = payItem.chargeId > 0 ? GetCharge(payItem.chargeId).money : 0;
            return payItem;
        }
        return null;
    }

    internal static UCharge GetCharge(int chargeId)
    {
        init();
        UCharge charge;
        // For an unknown id, TryGetValue leaves charge at its default, so the method returns null.
        charges.TryGetValue(chargeId, out charge);
        return charge;
    }
}
