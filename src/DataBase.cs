/// <summary>
/// 礼包中的一项："物品ID_等级"，等级省略时为 1
/// </summary>
public class DataBase
{
    public UDataItem data;
    public int level = 1;

    public DataBase(string item)
    {
        // Trim, then split on underscore: "12_3" gives item 12 at level 3, and "12" keeps level 1.
        string[] parts = item.Trim().Split('_');
        data = DataManagerItem.getDataByID(int.Parse(parts[0]));
        if (parts.Length > 1)
        {
            level = int.Parse(parts[1]);
        }
    }
}
