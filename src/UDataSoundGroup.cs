using UnityEngine;
/// <summary>
/// Table row describing a sound group: channel count and a resource path prefix for its sounds.
/// </summary>
public class UDataSoundGroup : UDataBase
{
    /// 属性名： 名字
    public const string name_名字 = "name";
    /// 属性名： 数量
    public const string count_数量 = "count";
    /// 属性名： 路径
    public const string path_路径 = "path";
    /// 属性名： 说明
    public const string info_说明 = "info";
    
    
    /// 名字
    private string _name;
    /// 数量
    private int _count;
    /// 路径
    private string _path;
    /// 说明
    private string _info;
    
    /// @return 名字
    public string name { get => _name; set => _name = value; }
    /// @return 数量
    public int count { get => _count; set => _count = value; }
    /// @return 路径
    public string path { get => _path; set => _path = value; }
    /// @return 说明
    public string info { get => _info; set => _info = value; }
    
    /// <summary>
    /// Exposes the fields as name/value strings under the constant keys above.
    /// </summary>
    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(name_名字, name);
        AddValue(count_数量, count.ToString());
        AddValue(path_路径, path);
        AddValue(info_说明, info);
    }
}
