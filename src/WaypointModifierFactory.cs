/*
 * Maps a numeric modifier type to a new WaypointModifier instance and back, through one static
 * instance. It also lists display names for the known types, and numbers it does not know yield a
 * plain None modifier.
 */
using System.Collections.Generic;

public class WaypointModifierFactory : IDataSerializableFactory
{
    private static WaypointModifierFactory factory = new WaypointModifierFactory();
    public static WaypointModifierFactory Instance
    {
        get { return factory; }
    }
    public WaypointModifier GetModifier(WaypointModifierType type)
    {
        switch(type)
        {
            case WaypointModifierType.CaveLighting:
                return new WaypointModifierCaveLighting();
            default:
                // A type number with no case, including None, gets a base modifier whose type is
                // None, so the number passed in is not kept.
                return new WaypointModifier(WaypointModifierType.None);
        }
    }

    public int GetSerializableType(IDataSerializable data)
    {
        // data must be a WaypointModifier: any other type throws InvalidCastException, and null
        // throws NullReferenceException.
        return (int)((WaypointModifier)data).type;
    }

    public IDataSerializable GetInstance(int type)
    {
        return GetModifier((WaypointModifierType)type);
    }

    /// <summary>
    /// Display names keyed by type number; a new modifier type needs an entry here and a case in
    /// GetModifier.
    /// </summary>
    public Dictionary<int, string> GetTypes()
    {
        Dictionary<int, string> dict = new Dictionary<int, string>();
        dict[(int)WaypointModifierType.None] = "无";
        dict[(int)WaypointModifierType.CaveLighting] = "CaveLightning";
        return dict;
    }
}
