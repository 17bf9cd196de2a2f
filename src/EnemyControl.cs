using UnityEngine;

/// <summary>
/// An enemy that comes onto the road when created, at a point or where it stands.
/// </summary>
public class EnemyControl : EnemyBase
{
    public void CreateEnemy(Transform point)
    {
        if (point != null)
            transform.position = point.position;
        gameObject.SetActive(true);
    }
}
