/*
 * Reads level rows from a table loaded once on first use. It maps level numbers onto ids by their
 * offset from the first row's id, and parses star thresholds and star rewards from comma-separated
 * text.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡表：星级条件与星级奖励从逗号分隔的列表中读出
/// </summary>
public static class DataManagerLevel
{
    private static List<UDataLevelConfig> list = null;

    private static void init()
    {
        if (list == null)
        {
            list = UDataManager.Find<UDataLevelConfig>();
        }
    }

    public static int getIDStart()
    {
        init();
        // The first row's id is the base for level numbering; an empty table throws here.
        return list[0].id;
    }

    public static UDataLevelConfig getDataByID(int id)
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

    /// <summary>
    /// The row of level number level (from 1), or null past the last level.
    /// </summary>
    public static UDataLevelConfig getDataByLevel(int level)
    {
        // Example: with a first id of 1001, level 3 maps to 3 - 1 + 1001 = 1003. This relies on
        // level ids being consecutive.
        return getDataByID(level - 1 + getIDStart());
    }

    /// <summary>
    /// 达成一星、二星、三星所需的数值
    /// </summary>
    public static List<int> getStarCondition(UDataLevelConfig level)
    {
        List<int> conditions = new List<int>();
        foreach (string part in level.starCondition.Split(','))
        {
            // "10,20,30" gives [10, 20, 30]; a blank or non-numeric part makes int.Parse throw.
            conditions.Add(int.Parse(part));
        }
        return conditions;
    }

    /// <summary>
    /// 每颗星的奖励："物品ID_数量"，id 为物品ID，value 为数量
    /// </summary>
    public static List<UDataItem> getStarReward(UDataLevelConfig level)
    {
        List<UDataItem> rewards = new List<UDataItem>();
        foreach (string part in level.starReward.Split(','))
        {
            string[] idCount = part.Split('_');
            // A fresh UDataItem is built instead of the table row, so only id and value are set:
            // "5_100" gives id 5 and value 100. A part without an underscore throws on idCount[1].
            UDataItem reward = new UDataItem();
            reward.id = int.Parse(idCount[0]);
            reward.value = int.Parse(idCount[1]);
            rewards.Add(reward);
        }
        return rewards;
    }
}
