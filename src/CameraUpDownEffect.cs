using System;
using UnityEngine;

/// <summary>
/// A gentle up and down bob of a camera part: the target's local height swings by amplitude around
/// where it started, frequency times a second. An amplitude of 0 leaves it still.
/// </summary>
[Serializable]
public class CameraUpDownEffect
{
    public Transform target;
    public float amplitude = 0f;
    public float frequency = 1f;

    private bool started;
    private float baseHeight;
    private float time;

    public void Update()
    {
        if (target == null || amplitude == 0f)
            return;
        if (!started)
        {
            started = true;
            baseHeight = target.localPosition.y;
        }
        time += Time.deltaTime;
        Vector3 p = target.localPosition;
        p.y = baseHeight + Mathf.Sin(time * frequency * 2f * Mathf.PI) * amplitude;
        target.localPosition = p;
    }
}
