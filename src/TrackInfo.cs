using UnityEngine;

/// <summary>
/// Where a position lies on the current track: the waypoint id it is past, how far along to the
/// next one (0 to 1), that waypoint, the point on the track and the track's direction there.
/// </summary>
public class TrackInfo
{
    public int id;
    public float percent;
    public Vector3 start;
    public Vector3 position;
    public Vector3 direct;
}
