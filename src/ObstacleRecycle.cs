/*
 * Component that only holds a public distance value, set in the Inspector.
 */
using UnityEngine;

public class ObstacleRecycle : MonoBehaviour
{
	public float distance;
}
