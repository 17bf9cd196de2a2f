/*
 * Persistent singleton that indexes inspector-set enemy HP configs by level id when it wakes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestEnemyHP : MonoBehaviour
{
    public static TestEnemyHP instance;
   
    public TestEnemyHPConfig[] testEnemyHPCfgs;
    public Dictionary<int, TestEnemyHPConfig> testEnemyHPDict;

    void Awake()
    {
        // A later instance overwrites this reference.
        instance = this;
        DontDestroyOnLoad(gameObject);

        testEnemyHPDict = new Dictionary<int, TestEnemyHPConfig>();
        for (var i = 0; i < testEnemyHPCfgs.Length; i++)
        {
            // Add throws if two configs share a levelId.
            testEnemyHPDict.Add(testEnemyHPCfgs[i].levelId, testEnemyHPCfgs[i]);
        }
    }
}

[System.Serializable]
public class TestEnemyHPConfig
{
    public int levelId;

    public float HP;

    public float[] EnemyHPScale;

    public bool UseTest;
}
