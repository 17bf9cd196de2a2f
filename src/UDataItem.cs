/// <summary>
/// Table row for an item: its name, icon and value (the count it starts with, or a reward count).
/// </summary>
public class UDataItem : UDataBase
{
    /// 属性名： 名字
    public const string name_名字 = "name";
    /// 属性名： 图标
    public const string icon_图标 = "icon";
    /// 属性名： 数值
    public const string value_数值 = "value";

    /// 名字
    private string _name;
    /// 图标
    private string _icon;
    /// 数值
    private int _value;

    /// @return 名字
    public string name { get => _name; set => _name = value; }
    /// @return 图标
    public string icon { get => _icon; set => _icon = value; }
    /// @return 数值
    public int value { get => _value; set => _value = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(name_名字, name);
        AddValue(icon_图标, icon);
        AddValue(value_数值, value.ToString());
    }
}
