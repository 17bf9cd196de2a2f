/// <summary>
/// Table row for a level: its number, icon name, type, target, minimum, and the star conditions and star rewards (id_count) as comma-separated lists.
/// </summary>
public class UDataLevelConfig : UDataBase
{
    /// 属性名： 关卡
    public const string level_关卡 = "level";
    /// 属性名： 图标名字
    public const string name_图标名字 = "name";
    /// 属性名： 关卡类型
    public const string levelType_关卡类型 = "levelType";
    /// 属性名： 目标ID
    public const string levelTarget_目标ID = "levelTarget";
    /// 属性名： 最小值
    public const string minNumber_最小值 = "minNumber";
    /// 属性名： 星级条件
    public const string starCondition_星级条件 = "starCondition";
    /// 属性名： 星级奖励
    public const string starReward_星级奖励 = "starReward";

    /// 关卡
    private int _level;
    /// 图标名字
    private string _name;
    /// 关卡类型
    private int _levelType;
    /// 目标ID
    private int _levelTarget;
    /// 最小值
    private float _minNumber;
    /// 星级条件
    private string _starCondition;
    /// 星级奖励
    private string _starReward;

    /// @return 关卡
    public int level { get => _level; set => _level = value; }
    /// @return 图标名字
    public string name { get => _name; set => _name = value; }
    /// @return 关卡类型
    public int levelType { get => _levelType; set => _levelType = value; }
    /// @return 目标ID
    public int levelTarget { get => _levelTarget; set => _levelTarget = value; }
    /// @return 最小值
    public float minNumber { get => _minNumber; set => _minNumber = value; }
    /// @return 星级条件
    public string starCondition { get => _starCondition; set => _starCondition = value; }
    /// @return 星级奖励
    public string starReward { get => _starReward; set => _starReward = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(level_关卡, level.ToString());
        AddValue(name_图标名字, name);
        AddValue(levelType_关卡类型, levelType.ToString());
        AddValue(levelTarget_目标ID, levelTarget.ToString());
        AddValue(minNumber_最小值, minNumber.ToString());
        AddValue(starCondition_星级条件, starCondition);
        AddValue(starReward_星级奖励, starReward);
    }
}
