/// <summary>
/// Table row for a skill: per-level values as comma-separated lists, level 1 first.
/// </summary>
public class UDataSkill : UDataBase
{
    /// 属性名： 冷却
    public const string cd_冷却 = "cd";
    /// 属性名： 持续时间
    public const string durationStr_持续时间 = "durationStr";
    /// 属性名： 数量
    public const string countStr_数量 = "countStr";
    /// 属性名： 距离
    public const string distanceStr_距离 = "distanceStr";
    /// 属性名： 伤害
    public const string hurtStr_伤害 = "hurtStr";

    /// 冷却
    private string _cd;
    /// 持续时间
    private string _durationStr;
    /// 数量
    private string _countStr;
    /// 距离
    private string _distanceStr;
    /// 伤害
    private string _hurtStr;

    /// @return 冷却
    public string cd { get => _cd; set => _cd = value; }
    /// @return 持续时间
    public string durationStr { get => _durationStr; set => _durationStr = value; }
    /// @return 数量
    public string countStr { get => _countStr; set => _countStr = value; }
    /// @return 距离
    public string distanceStr { get => _distanceStr; set => _distanceStr = value; }
    /// @return 伤害
    public string hurtStr { get => _hurtStr; set => _hurtStr = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(cd_冷却, cd);
        AddValue(durationStr_持续时间, durationStr);
        AddValue(countStr_数量, countStr);
        AddValue(distanceStr_距离, distanceStr);
        AddValue(hurtStr_伤害, hurtStr);
    }
}
