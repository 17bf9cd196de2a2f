/*
 * Finds equipment rows in a table loaded once on first use, and walks an equipment's evolution
 * chain. The owning role is the first role whose equip list contains the equipment. The next stage
 * is the entry that follows it in that list.
 */
using System.Collections.Generic;

/// <summary>
/// 装备表：每件装备属于列出它的人物，人物的装备按列表顺序逐级进化
/// </summary>
public static class DataManagerEquip
{
    private static List<UDataEquip> list = null;

    private static void init()
    {
        if (list == null)
        {
            list = UDataManager.Find<UDataEquip>();
        }
    }

    public static UDataEquip getDataByID(int id)
    {
        init();
        // A linear scan where the first matching id wins; null when no row has the id.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 同一人物装备列表中的位置，找不到时为 -1
    /// </summary>
    public static int getEquipIndex(UDataEquip equip)
    {
        // This is also -1 when no role lists the equipment, because the list is then empty.
        return getRoleEquips(equip).IndexOf(equip);
    }

    /// <summary>
    /// 同一人物装备列表中第 index 件，越界时为 null
    /// </summary>
    public static UDataEquip getEquipByIndex(UDataEquip equip, int index)
    {
        List<UDataEquip> equips = getRoleEquips(equip);
        if (index < 0 || index >= equips.Count)
        {
            return null;
        }
        return equips[index];
    }

    /// <summary>
    /// For the last equipment in a list, or one no role lists (index -1 + 1 = 0 on an empty list),
    /// this returns null.
    /// </summary>
    public static UDataEquip getEquipNext(UDataEquip equip)
    {
        return getEquipByIndex(equip, getEquipIndex(equip) + 1);
    }

    public static float getAttackByLevel(UDataEquip equip, int level)
    {
        // Example: attack 10, attackInc 2, level 3 gives 10 + 2 × 2 = 14; level 1 gives the base
        // attack.
        return equip.attack + (level - 1) * equip.attackInc;
    }

    private static List<UDataEquip> getRoleEquips(UDataEquip equip)
    {
        // Every role is scanned; if several roles list the same equipment, the first one's list is
        // used.
        List<UDataRole> roles = DataManagerRole.getDatasByCondition((role) => role.getEquips().Contains(equip));
        return roles.Count > 0 ? roles[0].getEquips() : new List<UDataEquip>();
    }
}
