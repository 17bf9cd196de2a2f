/*
 * Runs a timed list of scene events once, when an object tagged Player first enters this trigger.
 * On entry the collider is switched off and a coroutine walks executeQuene, waiting out the gaps
 * between start times. Each step switches or restores the follow camera, starts a slow-motion ramp
 * on Time.timeScale, or turns on an obstacle set held by a parent Obstacles. Init clears the fired
 * state so the trigger can fire again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ObstacleTrigger : MonoBehaviour 
{
    [HideInInspector]
    public int containerId;
    /// <summary>
    /// Latches after the first Player entry so the queue runs only once until Init clears it.
    /// </summary>
    bool isTriggered;

    /// <summary>
    /// Played in array order, so start times should rise along the array; the context-menu sort
    /// does this.
    /// </summary>
    public ExecuteConfig[] executeQuene;
    public CameraParam[] cameraParams;

    /// <summary>
    /// Counts down the slow-motion hold, then counts back up during the ramp back to normal speed.
    /// </summary>
    float slowMotionTimer;
    Collider col;
    float delyTime;
    float timePass;

    public void OnDrawGizmos()
    {
        if (Application.isPlaying)
            return;
        BoxCollider bc = GetComponent<BoxCollider>();
        Gizmos.DrawWireCube(transform.position + bc.center, bc.size);
    }

    /// <summary>
    /// Turns the collider back on, because OnTriggerEnter disables it once the trigger fires.
    /// </summary>
    public void Init()
    {
        slowMotionTimer = 0;
        isTriggered = false;
        col = GetComponent<Collider>();
        if(col != null)
            col.enabled = true;
    }

    [ContextMenu("按启动事件排序")]
    public void SortExecuteQuene()
    {
        if (executeQuene != null)
        {
            //排序  
            Array.Sort(executeQuene, delegate(ExecuteConfig p1, ExecuteConfig p2) 
            {
                return p1.startTime.CompareTo(p2.startTime);
            });  

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isTriggered)
        {
            // The coroutine is started by name.
            StartCoroutine("ExecuteQuene", executeQuene);
            isTriggered = true;
            if (col != null)
                col.enabled = false;
        }
    }

    IEnumerator ExecuteQuene(ExecuteConfig[] quene)
    {
        if (quene == null || quene.Length == 0)
            yield break;
        
        // WaitForSeconds runs on scaled time, so an active slow motion stretches these waits.
        yield return new WaitForSeconds(quene[0].startTime);
        Execute(quene[0]);
        
        for (int i = 1; i < quene.Length; i++)
        {
            // Delays are relative to the previous entry. An unsorted entry gives a negative gap,
            // and that step runs with no wait.
            delyTime = quene[i].startTime - quene[i - 1].startTime;
            if (delyTime > 0)
            {
                yield return new WaitForSeconds(delyTime);
            }
            Execute(quene[i]);
        }
        yield return null;
    }

    void Execute(ExecuteConfig cfg)
    {
        HowinLog.Log("执行:" + cfg.executeType);
        switch (cfg.executeType)
        {
            case ExecuteType.镜头切换:
                if (cameraParams != null)
                {
                    for (int i = 0; i < cameraParams.Length; i++)
                    {
                        // Every entry whose name matches is applied in turn, not just the first.
                        if (cameraParams[i].configName.Equals(cfg.cameraParamName))
                        {
                            CameraFollow.Instance.replaceCameraParam(cameraParams[i], true);
                        }
                    }
                }
                break;
            case ExecuteType.恢复上一个镜头:
                CameraFollow.Instance.replaceCameraParam(CameraFollow.Instance.tempParam, true);
                break;
            case ExecuteType.恢复初始镜头:
                CameraFollow.Instance.replaceCameraParam(CameraFollow.Instance.initParam,true);
                break;
            case ExecuteType.慢镜头:
                this.slowMotionTimer = cfg.slowMotionDuration;
                // Stopping by name first lets a new slow motion replace one that is still running,
                // with the newer duration.
                StopCoroutine("StartSlowMotion");
                StartCoroutine("StartSlowMotion", cfg.slowTimeScale);
                break;
            case ExecuteType.显示障碍方案:
                Obstacles obs = GetComponentInParent<Obstacles>();
                // The IDs are 1-based, so an ID of 3 selects obstacle[2]. An ID of 0 or one past
                // the array end is ignored.
                int showID = cfg.showObstacleID - 1;
                if (obs != null)
                {
                    if (showID >= 0 && showID < obs.obstacle.Length && obs.obstacle[showID] != null)
                    {
                        obs.obstacle[showID].SetActive(true);
                        ObstacleGroup og = obs.obstacle[showID].GetComponent<ObstacleGroup>();
                        if (og != null && PlayerControl.Instance != null && Master.GameState != GameState.LevelComplete)
                        {
                            og.ShowObstacles();
                        }
                    }
                }
                break;
            default:
                break;

        }
    }

    IEnumerator StartSlowMotion(float targetScale)
    {
        // Pausing is blocked until the time scale is back at 1.
        Master.canPause = false;
        float total = slowMotionTimer;
        float initTimeScale = Time.timeScale;
        while (slowMotionTimer > 0)
        {
            if (Master.GameState == GameState.Running)
            {
                timePass = Time.deltaTime / Time.timeScale;//特殊计算  timePass不受Time.timeScala影响 
                slowMotionTimer -= timePass;
                // The factor reaches 1 after half a second of unscaled time. With a 2-second
                // duration, 0.25 s in gives a factor of 0.5, halfway to the target.
                Time.timeScale = Mathf.Lerp(initTimeScale, targetScale, (total - slowMotionTimer) * 2);
            }
            yield return 1;
        }
        slowMotionTimer = 0;
        initTimeScale = Time.timeScale;
        // Ends within 0.05 of normal speed, since the ramp back is also clamped at 1 after half a
        // second.
        while (1 - Time.timeScale > 0.05f)
        {
            if (Master.GameState == GameState.Running)
            {
                timePass = Time.deltaTime / Time.timeScale;//特殊计算  timePass不受Time.timeScala影响 
                slowMotionTimer += timePass;
                Time.timeScale = Mathf.Lerp(initTimeScale, 1, (slowMotionTimer) * 2);
            }
            yield return 1;
        }
        Time.timeScale = 1;
        Master.canPause = true;
        yield return null;
    }
}

[Serializable]
public class ExecuteConfig
{
    public float startTime;
    public ExecuteType executeType;
    public string cameraParamName;
    public float slowMotionDuration;
    public float slowTimeScale;
    public int showObstacleID;
}
