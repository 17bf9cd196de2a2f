/// <summary>
/// Table row for a mount: base stats with per-level increments, the feed needed per level of each stat and the top level.
/// </summary>
public class UDataMountConfig : UDataBase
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
    /// 属性名： 油量
    public const string gasoline_油量 = "gasoline";
    /// 属性名： 油量成长
    public const string gasolineInc_油量成长 = "gasolineInc";
    /// 属性名： 生命升级经验
    public const string hpEXP_生命升级经验 = "hpEXP";
    /// 属性名： 攻击升级经验
    public const string atkEXP_攻击升级经验 = "atkEXP";
    /// 属性名： 防御升级经验
    public const string defEXP_防御升级经验 = "defEXP";
    /// 属性名： 最大等级
    public const string levelMax_最大等级 = "levelMax";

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
    /// 油量
    private int _gasoline;
    /// 油量成长
    private int _gasolineInc;
    /// 生命升级经验
    private int _hpEXP;
    /// 攻击升级经验
    private int _atkEXP;
    /// 防御升级经验
    private int _defEXP;
    /// 最大等级
    private int _levelMax;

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
    /// @return 油量
    public int gasoline { get => _gasoline; set => _gasoline = value; }
    /// @return 油量成长
    public int gasolineInc { get => _gasolineInc; set => _gasolineInc = value; }
    /// @return 生命升级经验
    public int hpEXP { get => _hpEXP; set => _hpEXP = value; }
    /// @return 攻击升级经验
    public int atkEXP { get => _atkEXP; set => _atkEXP = value; }
    /// @return 防御升级经验
    public int defEXP { get => _defEXP; set => _defEXP = value; }
    /// @return 最大等级
    public int levelMax { get => _levelMax; set => _levelMax = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(hp_生命, hp.ToString());
        AddValue(hpInc_生命成长, hpInc.ToString());
        AddValue(attack_攻击, attack.ToString());
        AddValue(attackInc_攻击成长, attackInc.ToString());
        AddValue(deftend_防御, deftend.ToString());
        AddValue(deftendInc_防御成长, deftendInc.ToString());
        AddValue(gasoline_油量, gasoline.ToString());
        AddValue(gasolineInc_油量成长, gasolineInc.ToString());
        AddValue(hpEXP_生命升级经验, hpEXP.ToString());
        AddValue(atkEXP_攻击升级经验, atkEXP.ToString());
        AddValue(defEXP_防御升级经验, defEXP.ToString());
        AddValue(levelMax_最大等级, levelMax.ToString());
    }
}
