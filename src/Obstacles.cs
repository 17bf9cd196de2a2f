using UnityEngine;

/// <summary>
/// On a road: its obstacle plans (obstacle[i], one shown at a time by the road's triggers).
/// </summary>
public class Obstacles : MonoBehaviour
{
    public GameObject[] obstacle = new GameObject[0];

    /// <summary>The name of the plan shown, or "" when none is.</summary>
    public string GetObstacleName()
    {
        foreach (GameObject plan in obstacle)
        {
            if (plan != null && plan.activeSelf)
                return plan.name;
        }
        return "";
    }
}
