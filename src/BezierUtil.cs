using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Bezier curve over a row of points, sampled every step of its parameter into a polyline, and
/// walked along by distance. When a walk passes the end, the finish callback gets the distance left
/// over, once.
/// </summary>
public class BezierUtil
{
    private List<Vector3> points = new List<Vector3>();
    private float walked;
    private bool finished;
    private Action<float> onFinished;

    public void Init(Transform[] controls, float step)
    {
        points.Clear();
        walked = 0;
        finished = false;
        if (controls.Length == 0)
            return;
        Vector3[] positions = Array.ConvertAll(controls, (t) => t.position);
        for (float t = 0; t < 1f; t += step)
        {
            points.Add(Evaluate(positions, t));
        }
        points.Add(positions[positions.Length - 1]);
    }

    /// <summary>
    /// The point of the Bezier curve at parameter t (0 to 1), by de Casteljau's construction.
    /// </summary>
    public static Vector3 Evaluate(Vector3[] controls, float t)
    {
        Vector3[] work = (Vector3[])controls.Clone();
        for (int n = work.Length - 1; n > 0; n--)
        {
            for (int i = 0; i < n; i++)
            {
                work[i] = Vector3.Lerp(work[i], work[i + 1], t);
            }
        }
        return work[0];
    }

    public void OnFinished(Action<float> callback)
    {
        onFinished = callback;
    }

    /// <summary>
    /// Moves distance further along the curve and returns the point reached.
    /// </summary>
    public Vector3 GetPointAtDistance(float distance)
    {
        if (points.Count == 0)
            return Vector3.zero;
        walked += distance;
        float rest = walked;
        for (int i = 1; i < points.Count; i++)
        {
            float length = Vector3.Distance(points[i - 1], points[i]);
            if (rest <= length)
            {
                return length > 0 ? Vector3.Lerp(points[i - 1], points[i], rest / length) : points[i];
            }
            rest -= length;
        }
        if (!finished)
        {
            finished = true;
            if (onFinished != null)
                onFinished(rest);
        }
        return points[points.Count - 1];
    }

    public void OnDrawGizmos(Transform[] controls, Color color)
    {
        Init(controls, 0.1f);
        Gizmos.color = color;
        for (int i = 1; i < points.Count; i++)
        {
            Gizmos.DrawLine(points[i - 1], points[i]);
        }
    }
}
