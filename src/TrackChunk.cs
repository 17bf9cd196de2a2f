using UnityEngine;

/// <summary>
/// A piece of track: how it is run and its points, spaced along it.
/// </summary>
public class TrackChunk : MonoBehaviour
{
    public enum TypeRun
    {
        Default,
        PipeRun,
    }

    public TypeRun runType = TypeRun.Default;
    public TrackWaypoint[] interpolatedWaypoints = new TrackWaypoint[0];
}
