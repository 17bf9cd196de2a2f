using UnityEngine;

/// <summary>
/// Where the runner is on a spline road: the waypoint passed, the distance past it and the point.
/// </summary>
public class SplineTrackInfo
{
    public int wayPointIndex;
    public float deltaDistance;
    public Vector3 position;
}
