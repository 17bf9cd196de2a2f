using System.Collections.Generic;
using RoadChunkGenerator;
using UnityEngine;

/// <summary>
/// A placed road: its paths (trackNodes, one per road id from 1), the path run now (curRoadID and
/// its nodes trackNode), the run-type markers of each path (trackChunks), its width and speeds, the
/// ground that follows it, and the things on it, taken from the resource pool while it is laid.
/// </summary>
public class Ground : MonoBehaviour
{
    public Spline[] trackNodes = new Spline[0];
    [HideInInspector]
    public Transform[] trackNode = new Transform[0];
    /// <summary>The path a runner enters on.</summary>
    public int roadID = 1;
    [HideInInspector]
    public int curRoadID = 1;
    public float roadWidth = 2.5f;
    public float moveSpeed = 30f;
    public float pipeMoveSpeed = 40f;
    public PipeRoadType pipeType = PipeRoadType.Open;
    public TrackChunkInfo[][] trackChunks;
    [HideInInspector]
    public Ground nextGround;
    public SegmentItem[] items = new SegmentItem[0];
    private List<GameObject> spawned = new List<GameObject>();

    /// <summary>Puts the items on the road.</summary>
    public void SpawnItems()
    {
        foreach (SegmentItem item in items)
        {
            GameObject obj = UResourceManager.Spawn(item.group, item.key);
            if (obj == null)
                continue;
            obj.transform.parent = transform;
            obj.transform.localPosition = item.position;
            obj.transform.localRotation = Quaternion.identity;
            // a prop picked up on an earlier road is ready to be picked up again
            PropSpawn prop = obj.GetComponent<PropSpawn>();
            if (prop != null)
                prop.DeSerialize(prop.Serialize());
            spawned.Add(obj);
        }
    }

    /// <summary>Gives the items still on the road back to the pool.</summary>
    public void ClearItems()
    {
        foreach (GameObject obj in spawned)
        {
            if (obj.transform.parent == transform)
                UResourceManager.ReSpawn(obj);
        }
        spawned.Clear();
    }

    /// <summary>
    /// Runs on path pathId (from 1): its nodes become trackNode and its run-type markers are unused
    /// again.
    /// </summary>
    public void Reset(int pathId)
    {
        curRoadID = pathId;
        Spline path = trackNodes[pathId - 1];
        path.Init();
        trackNode = path.nodes;
        if (trackChunks != null)
        {
            foreach (TrackChunkInfo info in trackChunks[pathId - 1])
                info.isUsed = false;
        }
    }

    /// <summary>The waypoint of the current path that the point has passed.</summary>
    public int GetWaypointIndex(Vector3 point)
    {
        Spline path = trackNodes[curRoadID - 1];
        return path.GetPointAtDistance(path.GetDistanceAtPoint(point)).wayPointIndex;
    }

    /// <summary>
    /// Sets the player's lane from its side offset to the track at position: half a road width or
    /// more to a side is that side's lane.
    /// </summary>
    public void ResetTrackID(Vector3 position, TrackInfo trackInfo)
    {
        Vector3 right = Vector3.Cross(Vector3.up, trackInfo.direct).normalized;
        float offset = Vector3.Dot(position - trackInfo.position, right) / roadWidth;
        PlayerControl.Instance.character.trackId = Mathf.Clamp(Mathf.RoundToInt(offset), -1, 1);
    }
}
