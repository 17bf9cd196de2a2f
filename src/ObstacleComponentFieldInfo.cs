using UnityEngine;

/// <summary>
/// The stored setup of a broken-line obstacle: its corner points, steps, what it carries and
/// throws or grabs, how it is set off, and where its catch point and trigger box sit.
/// </summary>
[System.Serializable]
public class ObstacleComponentFieldInfo
{
    [System.Serializable]
    public class CatchInfo
    {
        public Vector3 localPosition;
        public Vector3 localRotation;
        public Vector3 localScale = Vector3.one;
    }

    [System.Serializable]
    public class TriggerInfo
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public Vector3[] brokenLinePos = new Vector3[0];
    public BrokenLineAnimEvent[] brokenLineAnimEvent = new BrokenLineAnimEvent[0];
    public CatchInfo catchObsInfo = new CatchInfo();
    public TriggerInfo triggerTargetInfo = new TriggerInfo();
    public float activeDistance;
    public bool openDistanceMode;
    public int openType;
    public int spawnType;
    public int spawnID;
    public int catchAnimID;
    public float startSpeed;
    public float gravity;
    public ActiveType activeType;
}
