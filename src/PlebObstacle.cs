using UnityEngine;

/// <summary>
/// A pleb the runner can ride: its data and its ride points (children in order), laid over the
/// ride's time from the runner into the pleb (InitSpline) or from the pleb itself (InitSplineSelf).
/// </summary>
public class PlebObstacle : MonoBehaviour
{
    public PlebData plebData = new PlebData();
    public Transform[] ridePoints = new Transform[0];

    public void InitSpline(SplineInterpolator spline)
    {
        spline.Reset();
        spline.AddPoint(spline.transform.position, 0);
        AddRidePoints(spline, 1);
    }

    public void InitSplineSelf(SplineInterpolator spline)
    {
        spline.Reset();
        spline.AddPoint(transform.position, 0);
        AddRidePoints(spline, 1);
    }

    private void AddRidePoints(SplineInterpolator spline, int start)
    {
        int count = ridePoints.Length + start;
        for (int i = 0; i < ridePoints.Length; i++)
            spline.AddPoint(ridePoints[i].position, plebData.splineTime * (i + start) / Mathf.Max(1, count - 1));
    }
}
