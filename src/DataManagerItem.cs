/*
 * Finds item rows by id in the item table, which is loaded once on the first lookup. Each lookup
 * scans the rows in order and returns the first match, or null for an unknown id.
 */
using System.Collections.Generic;

/// <summary>
/// 物品表：游戏中每个物品ID（货币、道具、人物、宠物、装备、翅膀、坐骑）的名字、图标与初始数量
/// </summary>
public static class DataManagerItem
{
    private static List<UDataItem> list = null;

    private static void init()
    {
        if (list == null)
        {
            list = UDataManager.Find<UDataItem>();
        }
    }

    public static UDataItem getDataByID(int id)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }
}
