using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the road: the start road's ground first, then road segments from AssetManager's pools, each
/// placed at the end of the one before. When a runner passes the end of the current ground, that
/// ground goes back to its pool and the next one is laid. One object, reached as instance or
/// Instance.
/// </summary>
public class GroundManager : MonoBehaviour
{
    public static GroundManager instance;
    public static GroundManager Instance
    {
        get { return instance; }
    }

    [HideInInspector]
    public Ground curGround;
    [HideInInspector]
    public int levelID;
    [HideInInspector]
    public bool isReverse = false;
    /// <summary>The map theme the level's roads come from, and how many sub-roads it has.</summary>
    public int theme = 1;
    public int subRoadCount = 5;
    public MapRandom.MapRandomConfig mapRandom = new MapRandom.MapRandomConfig();

    private Ground startGround;

    void Awake()
    {
        instance = this;
    }

    public void InitLevelModel(int levelID)
    {
        this.levelID = levelID;
    }

    /// <summary>For each theme the level runs on, how many sub-roads it draws from.</summary>
    public Dictionary<int, int> GetMapRandomDict()
    {
        return new Dictionary<int, int> { { theme, subRoadCount } };
    }

    /// <summary>Starts on the start road's ground with the first road laid after it.</summary>
    public void Initialize(bool isTutorial)
    {
        startGround = StartRoad.instance.ground;
        curGround = startGround;
        curGround.Reset(curGround.roadID);
        curGround.nextGround = LayNext(curGround);
    }

    /// <summary>Puts every laid road back in its pool and starts again from the start road.</summary>
    public void Reset()
    {
        for (Ground g = curGround; g != null; g = g.nextGround)
        {
            if (g != startGround)
                PutAway(g);
        }
        Initialize(false);
    }

    private void PutAway(Ground ground)
    {
        ground.ClearItems();
        AssetManager.instance.addObject(ground.gameObject, false);
    }

    private Ground LayNext(Ground before)
    {
        GameObject road = AssetManager.instance.GetRoad(theme, AssetManager.instance.GetNextMapId(theme));
        Spline path = before.trackNodes[before.curRoadID - 1];
        road.transform.position = path.GetPointAtDistance(path.lengthTotal).position;
        road.transform.rotation = Quaternion.LookRotation(path.GetForward(path.lengthTotal, path.lengthTotal), Vector3.up);
        road.SetActive(true);
        Ground ground = road.GetComponent<Ground>();
        ground.nextGround = null;
        ground.Reset(ground.roadID);
        ground.SpawnItems();
        return ground;
    }

    /// <summary>
    /// The runner has passed the end of the current ground: the next ground becomes current, the
    /// passed one is put away and the one after is laid.
    /// </summary>
    public void ChangeCurGroundFromSpline(CharacterControl ctrl)
    {
        Ground passed = curGround;
        curGround = passed.nextGround;
        if (passed == startGround)
            StartRoad.instance.DestroyRoad();
        else
            PutAway(passed);
        curGround.nextGround = LayNext(curGround);
        ctrl.splineRun.Reset(curGround.trackNodes[curGround.curRoadID - 1]);
    }

    /// <summary>The player goes on along the current path from its waypoint waypointIndex.</summary>
    public void ChangeCharaterState(int waypointIndex)
    {
        Spline path = curGround.trackNodes[curGround.curRoadID - 1];
        PlayerControl player = PlayerControl.Instance;
        player.splineRun.Reset(path);
        player.splineRun.curDistance = path.GetDistanceAtPoint(curGround.trackNode[waypointIndex].position);
        player.characterState = player.splineRun;
    }

    /// <summary>
    /// Where position lies on the current path; with changeCurGround, a position past its end
    /// hands over to the next ground first.
    /// </summary>
    public TrackInfo GetMoveDirection(Vector3 position, bool changeCurGround, CharacterControl ctrl)
    {
        Spline path = curGround.trackNodes[curGround.curRoadID - 1];
        float distance = path.GetDistanceAtPoint(position);
        if (changeCurGround && distance >= path.lengthTotal && curGround.nextGround != null)
        {
            ChangeCurGroundFromSpline(ctrl);
            return GetMoveDirection(position, false, ctrl);
        }
        TrackInfo info = ctrl.running.GetTrackInfo(path, path.GetPointAtDistance(distance));
        info.start = curGround.trackNode[info.id].position;
        info.direct = path.GetForward(distance, path.lengthTotal);
        return info;
    }
}
