/// <summary>
/// Table row for a role: its wings, mount and equipment ids, and its stats with their per-level increments.
/// </summary>
public class UDataRole : UDataBase
{
    /// 属性名： 翅膀ID
    public const string wings_翅膀ID = "wings";
    /// 属性名： 坐骑ID
    public const string mount_坐骑ID = "mount";
    /// 属性名： 装备ID列表
    public const string equipment_装备ID列表 = "equipment";
    /// 属性名： 生命
    public const string hp_生命 = "hp";
    /// 属性名： 生命成长
    public const string hpInc_生命成长 = "hpInc";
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

    /// 翅膀ID
    private int _wings;
    /// 坐骑ID
    private int _mount;
    /// 装备ID列表
    private string _equipment;
    /// 生命
    private int _hp;
    /// 生命成长
    private int _hpInc;
    /// 攻击
    private float _attack;
    /// 攻击成长
    private float _attackInc;
    /// 防御
    private float _defence;
    /// 防御成长
    private float _defenceInc;
    /// 最大等级
    private int _levelMax;

    /// @return 翅膀ID
    public int wings { get => _wings; set => _wings = value; }
    /// @return 坐骑ID
    public int mount { get => _mount; set => _mount = value; }
    /// @return 装备ID列表
    public string equipment { get => _equipment; set => _equipment = value; }
    /// @return 生命
    public int hp { get => _hp; set => _hp = value; }
    /// @return 生命成长
    public int hpInc { get => _hpInc; set => _hpInc = value; }
    /// @return 攻击
    public float attack { get => _attack; set => _attack = value; }
    /// @return 攻击成长
    public float attackInc { get => _attackInc; set => _attackInc = value; }
    /// @return 防御
    public float defence { get => _defence; set => _defence = value; }
    /// @return 防御成长
    public float defenceInc { get => _defenceInc; set => _defenceInc = value; }
    /// @return 最大等级
    public int levelMax { get => _levelMax; set => _levelMax = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(wings_翅膀ID, wings.ToString());
        AddValue(mount_坐骑ID, mount.ToString());
        AddValue(equipment_装备ID列表, equipment);
        AddValue(hp_生命, hp.ToString());
        AddValue(hpInc_生命成长, hpInc.ToString());
        AddValue(attack_攻击, attack.ToString());
        AddValue(attackInc_攻击成长, attackInc.ToString());
        AddValue(defence_防御, defence.ToString());
        AddValue(defenceInc_防御成长, defenceInc.ToString());
        AddValue(levelMax_最大等级, levelMax.ToString());
    }
}
