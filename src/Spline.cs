using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A road laid along points (the nodes, or else this object's children in order), measured by
/// distance from its first point.
/// </summary>
public class Spline : MonoBehaviour
{
    public Transform[] nodes = new Transform[0];

    [HideInInspector]
    public float lengthTotal;

    private List<Vector3> points = new List<Vector3>();
    private List<float> distances = new List<float>();

    public void Init()
    {
        points.Clear();
        distances.Clear();
        if (nodes.Length > 0)
        {
            foreach (Transform node in nodes)
                points.Add(node.position);
        }
        else
        {
            foreach (Transform child in transform)
                points.Add(child.position);
        }
        lengthTotal = 0;
        for (int i = 0; i < points.Count; i++)
        {
            if (i > 0)
                lengthTotal += Vector3.Distance(points[i - 1], points[i]);
            distances.Add(lengthTotal);
        }
    }

    /// <summary>
    /// The point at distance along the road, with the waypoint passed and the distance beyond it;
    /// distances past either end stay at that end.
    /// </summary>
    public SplineTrackInfo GetPointAtDistance(float distance)
    {
        SplineTrackInfo info = new SplineTrackInfo();
        if (points.Count == 0)
            return info;
        distance = Mathf.Clamp(distance, 0, lengthTotal);
        int i = 0;
        while (i < points.Count - 2 && distances[i + 1] < distance)
            i++;
        info.wayPointIndex = i;
        info.deltaDistance = distance - distances[i];
        if (points.Count == 1)
        {
            info.position = points[0];
            return info;
        }
        float length = distances[i + 1] - distances[i];
        info.position = length > 0 ? Vector3.Lerp(points[i], points[i + 1], info.deltaDistance / length) : points[i];
        return info;
    }

    /// <summary>
    /// The distance along the road of the road point nearest to position.
    /// </summary>
    public float GetDistanceAtPoint(Vector3 position)
    {
        float best = 0, bestSqr = float.MaxValue;
        for (int i = 0; i + 1 < points.Count; i++)
        {
            Vector3 piece = points[i + 1] - points[i];
            float t = piece.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(position - points[i], piece) / piece.sqrMagnitude) : 0;
            float sqr = (points[i] + piece * t - position).sqrMagnitude;
            if (sqr < bestSqr)
            {
                bestSqr = sqr;
                best = distances[i] + piece.magnitude * t;
            }
        }
        return best;
    }

    /// <summary>
    /// The road's direction at distance; at the far end (distance reaching total), the last piece's.
    /// </summary>
    public Vector3 GetForward(float distance, float total)
    {
        if (points.Count < 2)
            return transform.forward;
        SplineTrackInfo info = GetPointAtDistance(Mathf.Min(distance, total));
        return (points[info.wayPointIndex + 1] - points[info.wayPointIndex]).normalized;
    }

    public Quaternion GetQuaternionAtDistance(float distance)
    {
        return Quaternion.LookRotation(GetForward(distance, lengthTotal), Vector3.up);
    }
}
