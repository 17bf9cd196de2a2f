using UnityEngine;

/// <summary>
/// A bend of the road's look: whether it is on, how far ahead it starts, how much it bends (x, y)
/// and how long the change takes.
/// </summary>
[System.Serializable]
public class ObstacleComponentCurvedVO
{
    public bool isOpen;
    public float distance;
    public Vector2 target;
    public float duration;

    public void SetData(ObstacleComponentCurvedVO other)
    {
        isOpen = other.isOpen;
        distance = other.distance;
        target = other.target;
        duration = other.duration;
    }
}
