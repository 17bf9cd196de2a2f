/// <summary>
/// Stored type numbers of the waypoint modifiers.
/// </summary>
public enum WaypointModifierType
{
    None = 0,
    CaveLighting = 1,
}
