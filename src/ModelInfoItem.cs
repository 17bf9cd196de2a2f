using UnityEngine;

/// <summary>
/// A loaded model: the object made for an item id, or null when loading failed.
/// </summary>
public class ModelInfoItem
{
    public GameObject modelObj;
}
