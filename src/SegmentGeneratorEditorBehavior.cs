using UnityEngine;

/// <summary>
/// A road segment kept in a scene object as base-64 encoded segment data.
/// </summary>
public class SegmentGeneratorEditorBehavior : MonoBehaviour
{
    public string encodedData = "";
}
