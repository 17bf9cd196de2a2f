using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemies active on the road; clearing takes them all away, or those within a distance of the
/// player.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager instance;
    public List<EnemyBase> enemies = new List<EnemyBase>();

    void Awake()
    {
        instance = this;
    }

    public void ClearEnemy()
    {
        foreach (EnemyBase enemy in enemies.ToArray())
            enemy.gameObject.SetActive(false);
    }

    public void ClearEnemy(float distance)
    {
        Vector3 player = PlayerControl.Instance.trans.position;
        foreach (EnemyBase enemy in enemies.ToArray())
        {
            if (Vector3.Distance(enemy.transform.position, player) <= distance)
                enemy.gameObject.SetActive(false);
        }
    }
}
