/*
 * Keeps each wing's current HP, attack and defense in player storage under a key prefix plus the
 * wing id, and reads them back with the config values as defaults. Levels are not stored; they are
 * worked out from how far the stored value has risen above the base value, counted in steps of the
 * per-level increment. The set, get and add helpers all funnel into setProperty and getProperty. A
 * list built once on first use pairs each wing config with a role, and every lookup here runs init
 * before reading it.
 */
using System;
using System.Collections.Generic;
public static class DataManagerWing
{
    public enum TypeProperty
    {
        HP,
        HPLevel,
        Attack,
        AttackLevel,
        Defense,
        DefenseLevel,
    }
    /// <summary>
    /// These prefixes are joined with the wing id, so each wing has its own stored value per stat.
    /// </summary>
    public const string c_keyAttack = "DataManagerA";
    public const string c_keyDefense = "DataManagerD";
    public const string c_keyHP = "DataManagerH";
    /// <summary>
    /// Built by init in the same order UDataManager returns the wing configs.
    /// </summary>
    static List<DataWingConfig> list;
    class DataWingConfig 
    {
        public UDataWingsConfig wing;
        public  UDataRole role;
        public DataWingConfig(UDataWingsConfig wing)
        {
            this.wing = wing;
        }
    }
    /// <summary>
    /// Only the three raw stats can be stored; passing a level type throws.
    /// </summary>
    public static void setProperty(this UDataWingsConfig data, TypeProperty type, int value)
    {
        string key = null;
        switch (type)
        {
            case TypeProperty.HP:key = c_keyHP + data.id;break;
            case TypeProperty.Attack: key = c_keyAttack + data.id; break;
            case TypeProperty.Defense: key = c_keyDefense+data.id; break;
            default: throw new Exception("level 不能设置");
        }
        UPlayerUtils.Save(key,value);
    }
    public static int getProperty(this UDataWingsConfig data, TypeProperty type)
    {
        switch (type)
        {
            case TypeProperty.HP: return UPlayerUtils.GetInt(c_keyHP+data.id, data.hp);
            case TypeProperty.Defense: return UPlayerUtils.GetInt((c_keyDefense + data.id), data.deftend);
            case TypeProperty.Attack: return UPlayerUtils.GetInt((c_keyAttack + data.id), data.attack);
            // For example, with base attack 10, attackInc 5 and a stored attack of 25, the level
            // is (25 - 10) / 5 = 3. Integer division drops any remainder, and a zero increment
            // throws.
            case TypeProperty.AttackLevel: return (UPlayerUtils.GetInt(c_keyAttack + data.id, data.attack) - data.attack) / data.attackInc;
            case TypeProperty.DefenseLevel: return (UPlayerUtils.GetInt((c_keyDefense + data.id), data.deftend) - data.deftend) / data.deftendInc;
            case TypeProperty.HPLevel:  return (UPlayerUtils.GetInt(c_keyHP + data.id, data.hp) - data.hp)/data.hpInc;
            default: throw new Exception("type错误");
        }
    }
    /// <summary>
    /// Reads the current value, falling back to the config default, then writes the sum back; a
    /// level type reaches setProperty and throws.
    /// </summary>
    public static void addProperty(this UDataWingsConfig data, TypeProperty type,int addValue) 
    {
        data.setProperty(type, data.getProperty(type) + addValue);
    }

    public static void setAttack(this UDataWingsConfig data,int attack)
    {
        data.setProperty(TypeProperty.Attack, attack);
    }
    public static int getAttack(this UDataWingsConfig data)
    {
        return data.getProperty(TypeProperty.Attack);
    }
    public static void setDefense(this UDataWingsConfig data, int defense)
    {
        data.setProperty(TypeProperty.Defense,defense);
    }
    public static int getDefense(this UDataWingsConfig data)
    {
        return data.getProperty(TypeProperty.Defense );
    }
    public static int getHP(this UDataWingsConfig data)
    {
        return data.getProperty(TypeProperty.HP);
    }
    public static void setHP(this UDataWingsConfig data, int  hp )
    {
        data.setProperty(TypeProperty.HP, hp);
    }
    public static void addHP(this UDataWingsConfig data,int hp )
    {
        data.addProperty(TypeProperty.HP, hp);
    }
    public static void addAttack(this UDataWingsConfig data, int attack)
    {
        data.addProperty(TypeProperty.Attack, attack);
    }
    public static void addDefense(this UDataWingsConfig data, int defense)
    {
        data.addProperty(TypeProperty.Defense, defense);
    }
    /// <summary>
    /// Each wing is paired with the first role whose wings field equals the wing's id; if no role
    /// matches, role stays null.
    /// </summary>
    static void init() 
    {
        if (list == null)
        {
            list = new List<DataWingConfig>();
            List<UDataWingsConfig> wings = UDataManager.Find<UDataWingsConfig>();
            List<UDataRole> roles = UDataManager.Find<UDataRole>();
            for (int i = 0; i < wings.Count; i++) 
            {
                DataWingConfig temp = new DataWingConfig(wings[i]);
                for (int j = 0; j < roles.Count; j++)
                {
                    if (roles[j].wings == temp.wing.id)
                    {
                        temp.role = roles[j];
                        break;
                    }
                }
                list.Add(temp);
            }
        }
    }
    /// <summary>
    /// Throws on an empty config list, because it reads the first element.
    /// </summary>
    public static int getIDStart() 
    {
        init();
        return list[0].wing.id;
    }
    public static int getCount() 
    {
        init();
        return list.Count;
    }
    /// <summary>
    /// Matches by reference, so it finds only the exact config objects held in the cached list.
    /// </summary>
    public static UDataRole getRole(this UDataWingsConfig wing) 
    {
        init();
        for (int i = 0; i < list.Count; i++) 
        {
            if (list[i].wing == wing) 
            {
                return list[i].role;
            }
        }
        return null;
    }
    public static List<UDataWingsConfig> getDataByCondition(Func<UDataWingsConfig, bool> iter) 
    {
        init ();
        List<UDataWingsConfig> temp = new List<UDataWingsConfig>();
        for (int i = 0; i < list.Count; i++) 
        {
            if (iter(list[i].wing)) 
            {
                temp.Add (list[i].wing);
            }
        }
        return temp;
    }
    public static UDataWingsConfig getDataByID (int id) 
    {
        init ();
        for (int i = 0; i < list.Count; i++) 
        {
            if (list[i].wing.id == id) 
            {
                return list[i].wing;
            }
        }
        return null;
    }
    /// <summary>
    /// Splits the describe text on '/' into separate description lines.
    /// </summary>
    public static string[] getDescription(this UDataWingsConfig wing) 
    {
        return wing.describe.Split('/');
    }
}
