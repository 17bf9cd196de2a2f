/*
 * Ends a timed endless run. While the game is running, each frame compares DynamicData.RunTime
 * with totalTime. When the limit is reached it latches isGameOver, stops the player once, and
 * exposes the result through IsGameOver.
 */
using UnityEngine;

public class EndlessLevelManager : MonoBehaviour
{
	public float totalTime;
    public static EndlessLevelManager instance;
    bool isGameOver = false;
    float lastTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (GameHelper.isGame && Master.GameState == GameState.Running)
        {
            if (!isGameOver)
            {
                if (DynamicData.RunTime >= totalTime)
                { 
                    isGameOver = true;
                    // Clamping makes lastTime exactly 0 on the final frame, e.g. a RunTime of
                    // 60.02 with totalTime 60 becomes 60.
                    DynamicData.RunTime = totalTime;
                    PlayerControl.Instance.StopRun();
                }
                lastTime = totalTime - DynamicData.RunTime;
            }
            else
            { 

            }
        }
    }

    public bool IsGameOver()
    {
        return isGameOver;
    }
}
