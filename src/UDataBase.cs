using System.Collections.Generic;

/// <summary>
/// 配置表数据的基类：每条数据都有唯一 ID，InitValues 将字段以字符串形式登记，供按字段查找
/// </summary>
public class UDataBase
{
    /// 属性名： 物品ID
    public const string id_物品ID = "id";

    /// 物品ID
    private int _id;

    /// @return 物品ID
    public int id { get => _id; set => _id = value; }

    private Dictionary<string, string> values;

    /// <summary>
    /// 子类登记自己的字段
    /// </summary>
    public virtual void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
    }

    protected void AddValue(string key, string value)
    {
        values[key] = value;
    }

    /// <summary>
    /// 字段 field 的值是否等于 value
    /// </summary>
    public bool CheckProperty(string field, string value)
    {
        values = new Dictionary<string, string>();
        InitValues();
        string v;
        return values.TryGetValue(field, out v) && v == value;
    }
}
