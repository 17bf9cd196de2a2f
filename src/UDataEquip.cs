/// <summary>
/// Table row for an equipment piece: its evolution stage, attack with per-level increment and top level.
/// </summary>
public class UDataEquip : UDataBase
{
    /// 属性名： 进化阶段
    public const string evolution_进化阶段 = "evolution";
    /// 属性名： 攻击
    public const string attack_攻击 = "attack";
    /// 属性名： 攻击成长
    public const string attackInc_攻击成长 = "attackInc";
    /// 属性名： 最大等级
    public const string levelMax_最大等级 = "levelMax";

    /// 进化阶段
    private int _evolution;
    /// 攻击
    private float _attack;
    /// 攻击成长
    private float _attackInc;
    /// 最大等级
    private int _levelMax;

    /// @return 进化阶段
    public int evolution { get => _evolution; set => _evolution = value; }
    /// @return 攻击
    public float attack { get => _attack; set => _attack = value; }
    /// @return 攻击成长
    public float attackInc { get => _attackInc; set => _attackInc = value; }
    /// @return 最大等级
    public int levelMax { get => _levelMax; set => _levelMax = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(evolution_进化阶段, evolution.ToString());
        AddValue(attack_攻击, attack.ToString());
        AddValue(attackInc_攻击成长, attackInc.ToString());
        AddValue(levelMax_最大等级, levelMax.ToString());
    }
}
