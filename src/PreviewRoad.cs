/*
 * Holds the two markers by which road pieces are chained end to end.
 */
using UnityEngine;

public class PreviewRoad : MonoBehaviour
{
    public Transform start;
    public Transform end;
}
