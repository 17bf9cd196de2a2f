using UnityEngine;

/// <summary>
/// A place on a ground's track nodes: the node passed (trackPoint.curIndex), the distance past it,
/// that node's position (start), the direction and length to the next node.
/// </summary>
public class EnemyTrackInfo
{
    public class TrackPoint
    {
        public int curIndex;
        public float deltaDistance;
    }

    public TrackPoint trackPoint = new TrackPoint();
    public Vector3 start;
    public Vector3 moveDir;
    public float wayPointDis;
    public Ground curGround;
    public Transform[] curGroundNodes;

    public void Clone(EnemyTrackInfo other)
    {
        trackPoint.curIndex = other.trackPoint.curIndex;
        trackPoint.deltaDistance = other.trackPoint.deltaDistance;
        start = other.start;
        moveDir = other.moveDir;
        wayPointDis = other.wayPointDis;
        curGround = other.curGround;
        curGroundNodes = other.curGroundNodes;
    }

    /// <summary>At the first node.</summary>
    public void Start()
    {
        SetNode(0, 0);
    }

    /// <summary>At the end of the last piece.</summary>
    public void End()
    {
        int last = Mathf.Max(0, curGroundNodes.Length - 2);
        SetNode(last, 0);
        trackPoint.deltaDistance = wayPointDis;
    }

    /// <summary>On the piece from node index, distance past it; start, moveDir and wayPointDis follow.</summary>
    public void SetNode(int index, float deltaDistance)
    {
        trackPoint.curIndex = index;
        trackPoint.deltaDistance = deltaDistance;
        start = curGroundNodes[index].position;
        if (index + 1 < curGroundNodes.Length)
        {
            Vector3 piece = curGroundNodes[index + 1].position - start;
            moveDir = piece.normalized;
            wayPointDis = piece.magnitude;
        }
    }

    public Vector3 GetCurrentPosition()
    {
        return start + moveDir * trackPoint.deltaDistance;
    }

    /// <summary>The distance left to the last node.</summary>
    public float GetLastDistance()
    {
        float distance = wayPointDis - trackPoint.deltaDistance;
        for (int i = trackPoint.curIndex + 1; i + 1 < curGroundNodes.Length; i++)
            distance += Vector3.Distance(curGroundNodes[i].position, curGroundNodes[i + 1].position);
        return distance;
    }

    /// <summary>The distance back to the first node.</summary>
    public float GetPreDistance()
    {
        float distance = trackPoint.deltaDistance;
        for (int i = 0; i < trackPoint.curIndex; i++)
            distance += Vector3.Distance(curGroundNodes[i].position, curGroundNodes[i + 1].position);
        return distance;
    }
}
