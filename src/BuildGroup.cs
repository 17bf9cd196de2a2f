using UnityEngine;

/// <summary>
/// Marks the holder of a road's buildings: a building under it that serves as road says which path
/// it belongs to with BuildPathSelect.
/// </summary>
public class BuildGroup : MonoBehaviour
{
}
