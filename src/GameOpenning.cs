using UnityEngine;

/// <summary>
/// The opening of a run: the chosen role runs down the start road while the start camera follows.
/// </summary>
public class GameOpenning : MonoBehaviour
{
    public static GameOpenning instance;

    void Awake()
    {
        instance = this;
    }

    public void StartCG()
    {
        StartRoad.instance.OnStart();
    }
}
