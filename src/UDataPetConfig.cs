/// <summary>
/// Table row for a pet: its evolution stage in its chain, stats with per-level increments and top level.
/// </summary>
public class UDataPetConfig : UDataBase
{
    /// 属性名： 进化阶段
    public const string evolution_进化阶段 = "evolution";
    /// 属性名： 攻击
    public const string attack_攻击 = "attack";
    /// 属性名： 攻击成长
    public const string attackInc_攻击成长 = "attackInc";
    /// 属性名： 防御
    public const string defence_防御 = "defence";
    /// 属性名： 防御成长
    public const string defenceInc_防御成长 = "defenceInc";
    /// 属性名： 最大等级
    public const string levelMax_最大等级 = "levelMax";

    /// 进化阶段
    private int _evolution;
    /// 攻击
    private int _attack;
    /// 攻击成长
    private int _attackInc;
    /// 防御
    private int _defence;
    /// 防御成长
    private int _defenceInc;
    /// 最大等级
    private int _levelMax;

    /// @return 进化阶段
    public int evolution { get => _evolution; set => _evolution = value; }
    /// @return 攻击
    public int attack { get => _attack; set => _attack = value; }
    /// @return 攻击成长
    public int attackInc { get => _attackInc; set => _attackInc = value; }
    /// @return 防御
    public int defence { get => _defence; set => _defence = value; }
    /// @return 防御成长
    public int defenceInc { get => _defenceInc; set => _defenceInc = value; }
    /// @return 最大等级
    public int levelMax { get => _levelMax; set => _levelMax = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(evolution_进化阶段, evolution.ToString());
        AddValue(attack_攻击, attack.ToString());
        AddValue(attackInc_攻击成长, attackInc.ToString());
        AddValue(defence_防御, defence.ToString());
        AddValue(defenceInc_防御成长, defenceInc.ToString());
        AddValue(levelMax_最大等级, levelMax.ToString());
    }
}
