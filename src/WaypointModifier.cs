/// <summary>
/// Base for per-chunk waypoint edits tagged by a type: Modify forwards the chunk's interpolated
/// waypoints to a virtual overload, and this base changes nothing and serializes nothing.
/// </summary>
public class WaypointModifier : IDataSerializable
{
    public WaypointModifierType type = WaypointModifierType.None;

    public WaypointModifier(WaypointModifierType type)
    {
        this.type = type;
    }

    public void Modify(TrackChunk chunk)
    {
        Modify(chunk, chunk.interpolatedWaypoints);
    }

    protected virtual void Modify(TrackChunk chunk, TrackWaypoint[] waypoints)
    {

    }

    public virtual void Serialize(DataSerializer dataSerializer)
    {

    }

}
