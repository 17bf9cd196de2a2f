/*
 * Stores points with times in insertion order and evaluates a cubic Hermite curve between the pair
 * whose times bracket the query, with Catmull-Rom tangents from neighbouring points. Times are
 * expected to increase; Reset clears both lists before a new path is added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Hermite (Catmull-Rom) curve through timed points: GetHermiteAtTime gives the point at a time.
/// </summary>
public class SplineInterpolator : MonoBehaviour
{
    private List<Vector3> points = new List<Vector3>();
    private List<float> times = new List<float>();

    public void Reset()
    {
        points.Clear();
        times.Clear();
    }

    public void AddPoint(Vector3 position, float time)
    {
        points.Add(position);
        times.Add(time);
    }

    public Vector3 GetHermiteAtTime(float time)
    {
        if (points.Count == 0)
            return transform.position;
        if (time <= times[0])
            return points[0];
        int i = 0;
        while (i < points.Count - 2 && times[i + 1] < time)
            i++;
        if (i >= points.Count - 1 || time >= times[points.Count - 1])
            return points[points.Count - 1];
        float t = (time - times[i]) / (times[i + 1] - times[i]);
        Vector3 p0 = points[i], p1 = points[i + 1];
        // At the ends the missing neighbour is clamped to the segment's own point, so the first
        // tangent is half the first chord, e.g. (p1 - p0) * 0.5.
        Vector3 m0 = (p1 - points[Mathf.Max(0, i - 1)]) * 0.5f;
        Vector3 m1 = (points[Mathf.Min(points.Count - 1, i + 2)] - p0) * 0.5f;
        float t2 = t * t, t3 = t2 * t;
        return (2 * t3 - 3 * t2 + 1) * p0 + (t3 - 2 * t2 + t) * m0 + (-2 * t3 + 3 * t2) * p1 + (t3 - t2) * m1;
    }
}
