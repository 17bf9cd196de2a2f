/*
 * Runs on its own GameObject and invokes the callback every tickTime seconds until time seconds
 * have passed. It then reports completion with true and destroys its object. With isLoop, the
 * elapsed time wraps to zero instead, so it ticks without end. Get creates the object and Begin
 * arms it. Pause with a positive time freezes it for that many seconds; a non-positive time
 * freezes it until Resume.
 */
using UnityEngine;

public class UTimerTick : MonoBehaviour
{
    private float time = 0;
    private float tickTime = 0;
    private bool isLoop = false;

    private bool canUpdate = false;
    private float curTickTime = 0;
    private float curTime = 0;
    private int loopTimes = 0;
    private float pauseTime = 0;
    private event OnTimeTick mCallback;

    public static UTimerTick Get(string name)
    {
        GameObject obj = new GameObject(name);
        return obj.AddComponent<UTimerTick>();
    }
    public void Begin(float time, float tickTime, bool isLoop, OnTimeTick callback)
    {
        this.time = time;
        this.isLoop = isLoop;
        this.tickTime = tickTime;
        this.mCallback = callback;
        curTickTime = tickTime;
        canUpdate = true;
    }

    public void Pause(float time)
    {
        pauseTime = time;
        if (time <= 0)
        {
            canUpdate = false;
        }
    }
    public void Resume()
    {
        pauseTime = 0;
        canUpdate = true;
    }
    void Update()
    {
        if (pauseTime > 0)
        {
            pauseTime -= Time.deltaTime;
            return;
        }
        if (!canUpdate) return;
        curTime += Time.deltaTime;
        // In loop mode, reaching time only resets curTime, so the final callback with true never
        // fires and the timer runs until Exit is called.
        if (curTime >= time)
        {
			if(isLoop){
				curTime = 0;
            }else{
                if (mCallback != null)
                {
                    mCallback(loopTimes, true);
                }
                Exit();
                return;
			}
        }

        if (curTickTime > 0)
        {
            curTickTime -= Time.deltaTime;
        }
        else
        {
            canUpdate = false;
            // loopTimes counts the ticks so far and is passed to every tick callback.
            loopTimes++;
            if (mCallback != null)
            {
                mCallback(loopTimes, false);
            }
            curTickTime = tickTime;
            canUpdate = true;
        }

        return;
    }
    public void Exit()
    {
        canUpdate = false;
        Destroy(gameObject);
    }
}
