/// <summary>
/// A point of a track: its distance from the track's start and the colours of the track and its
/// side walls there.
/// </summary>
public class TrackWaypoint
{
    public float trackDistanceAbsolute;
    public UnityEngine.Color32 trackColor = UnityEngine.Color.white;
    public UnityEngine.Color32 sidewallColor = UnityEngine.Color.white;
}
