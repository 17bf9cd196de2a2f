using UnityEngine;

/// <summary>
/// An enemy on the road: its blood, lost to skills (double on a critical hit); with none left it is
/// beaten (counted in the run) and gone. Active enemies are known to EnemyManager.
/// </summary>
public class EnemyBase : MonoBehaviour
{
    public int blood = 1;

    void OnEnable()
    {
        if (EnemyManager.instance != null)
            EnemyManager.instance.enemies.Add(this);
    }

    void OnDisable()
    {
        if (EnemyManager.instance != null)
            EnemyManager.instance.enemies.Remove(this);
    }

    public void OnSkillHurt(int hurt, bool isCrit)
    {
        blood -= isCrit ? hurt * 2 : hurt;
        if (blood <= 0)
        {
            UGameDataManager.addVal(GameData.Kill_NPC, 1);
            gameObject.SetActive(false);
        }
    }
}
