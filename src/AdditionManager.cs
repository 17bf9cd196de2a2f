/// <summary>
/// The player's attack bonuses: the attack of the weapon held (weapon id i is equipment 4001 + i,
/// at its first level) and the pet's critical rate, which no table gives, so 0.
/// </summary>
public class AdditionManager
{
    public static AdditionManager instance = new AdditionManager();

    public float CalcAttack()
    {
        UDataEquip equip = DataManagerEquip.getDataByID(4001 + PlayerControl.Instance.shipsContrl.GetWeaponId());
        return equip == null ? 0 : DataManagerEquip.getAttackByLevel(equip, 1);
    }

    public float CalcCritAddResult()
    {
        return 0;
    }
}
