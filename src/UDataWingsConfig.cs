/// <summary>
/// Table row for a wing: its base stats, the amount each upgrade adds, top level and description lines.
/// </summary>
public class UDataWingsConfig : UDataBase
{
    /// 属性名： 生命
    public const string hp_生命 = "hp";
    /// 属性名： 生命成长
    public const string hpInc_生命成长 = "hpInc";
    /// 属性名： 攻击
    public const string attack_攻击 = "attack";
    /// 属性名： 攻击成长
    public const string attackInc_攻击成长 = "attackInc";
    /// 属性名： 防御
    public const string deftend_防御 = "deftend";
    /// 属性名： 防御成长
    public const string deftendInc_防御成长 = "deftendInc";
    /// 属性名： 最大等级
    public const string levelMax_最大等级 = "levelMax";
    /// 属性名： 描述
    public const string describe_描述 = "describe";

    /// 生命
    private int _hp;
    /// 生命成长
    private int _hpInc;
    /// 攻击
    private int _attack;
    /// 攻击成长
    private int _attackInc;
    /// 防御
    private int _deftend;
    /// 防御成长
    private int _deftendInc;
    /// 最大等级
    private int _levelMax;
    /// 描述
    private string _describe;

    /// @return 生命
    public int hp { get => _hp; set => _hp = value; }
    /// @return 生命成长
    public int hpInc { get => _hpInc; set => _hpInc = value; }
    /// @return 攻击
    public int attack { get => _attack; set => _attack = value; }
    /// @return 攻击成长
    public int attackInc { get => _attackInc; set => _attackInc = value; }
    /// @return 防御
    public int deftend { get => _deftend; set => _deftend = value; }
    /// @return 防御成长
    public int deftendInc { get => _deftendInc; set => _deftendInc = value; }
    /// @return 最大等级
    public int levelMax { get => _levelMax; set => _levelMax = value; }
    /// @return 描述
    public string describe { get => _describe; set => _describe = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(hp_生命, hp.ToString());
        AddValue(hpInc_生命成长, hpInc.ToString());
        AddValue(attack_攻击, attack.ToString());
        AddValue(attackInc_攻击成长, attackInc.ToString());
        AddValue(deftend_防御, deftend.ToString());
        AddValue(deftendInc_防御成长, deftendInc.ToString());
        AddValue(levelMax_最大等级, levelMax.ToString());
        AddValue(describe_描述, describe);
    }
}
