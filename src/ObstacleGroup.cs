using UnityEngine;

/// <summary>
/// One obstacle plan of a road: showing it brings all of its obstacles back onto the road.
/// </summary>
public class ObstacleGroup : MonoBehaviour
{
    public void ShowObstacles()
    {
        foreach (Transform child in transform)
            child.gameObject.SetActive(true);
    }
}
