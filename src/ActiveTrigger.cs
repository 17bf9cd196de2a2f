using UnityEngine;

/// <summary>
/// Marks the trigger box of an obstacle that is set off by a trigger rather than by distance.
/// </summary>
public class ActiveTrigger : MonoBehaviour
{
}
