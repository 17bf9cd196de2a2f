/// <summary>
/// Table row for a local ranking entry: name, icon, score, the amplitude of its random growth and its place.
/// </summary>
public class UDataRank : UDataBase
{
    /// 属性名： 名字
    public const string name_名字 = "name";
    /// 属性名： 图标
    public const string icon_图标 = "icon";
    /// 属性名： 分数
    public const string score_分数 = "score";
    /// 属性名： 增长幅度
    public const string amplitude_增长幅度 = "amplitude";
    /// 属性名： 排名
    public const string ranking_排名 = "ranking";

    /// 名字
    private string _name;
    /// 图标
    private string _icon;
    /// 分数
    private int _score;
    /// 增长幅度
    private int _amplitude;
    /// 排名
    private int _ranking;

    /// @return 名字
    public string name { get => _name; set => _name = value; }
    /// @return 图标
    public string icon { get => _icon; set => _icon = value; }
    /// @return 分数
    public int score { get => _score; set => _score = value; }
    /// @return 增长幅度
    public int amplitude { get => _amplitude; set => _amplitude = value; }
    /// @return 排名
    public int ranking { get => _ranking; set => _ranking = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(name_名字, name);
        AddValue(icon_图标, icon);
        AddValue(score_分数, score.ToString());
        AddValue(amplitude_增长幅度, amplitude.ToString());
        AddValue(ranking_排名, ranking.ToString());
    }
}
