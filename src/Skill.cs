using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill effect object from the skill pool. Its type picks the logic that runs it: a curve trace,
/// a push along the road, a fall from above or coins laid on the road. OnStart starts the logic,
/// which then runs each frame until done, when the effect goes back to the pool; what the effect
/// runs into goes to the logic's attack. It also walks track positions along their ground's nodes
/// for the logic.
/// </summary>
public class Skill : MonoBehaviour
{
    public enum SkillType
    {
        曲线追踪,
        道路推进,
        高空坠落,
        铺金币,
    }

    public SkillType skillType;
    public int roleAniId;
    public bool useAccEffect;
    /// <summary>The effect's own reach, for a cast that gives none.</summary>
    public float distance;
    public SkillTraceLogic curveTrace = new SkillTraceLogic();
    public SkillTraceLogic fallTrace = new SkillTraceLogic();
    public SkillPushLogic pushMove = new SkillPushLogic();
    public SkillCoinLogic spreadCoin = new SkillCoinLogic();

    private SkillLogicBase logic;
    private bool isPlaying;

    private void Use(SkillLogicBase logic, float attackPoint)
    {
        this.logic = logic;
        logic.skill = this;
        logic.Self = transform;
        logic.attackPoint = attackPoint;
    }

    public void InitCurveTraceData(List<GameObject> oldList, float distance, int index, float attackPoint)
    {
        Use(curveTrace, attackPoint);
    }

    public void InitFallTraceData(List<GameObject> oldList, float distance, int index, float attackPoint)
    {
        Use(fallTrace, attackPoint);
    }

    public void InitPushData(float distance, float attackPoint)
    {
        Use(pushMove, attackPoint);
        pushMove.Init(distance > 0 ? distance : this.distance, pushMove.speed);
    }

    public void InitSpreadCoinData(float distance, float attackPoint)
    {
        Use(spreadCoin, attackPoint);
        spreadCoin.Init(distance, spreadCoin.moveSpeed);
    }

    public int GetCurveObjCount()
    {
        return curveTrace.skillObjs.Length;
    }

    public int GetPushObjCount()
    {
        return pushMove.skillObjs.Length;
    }

    public void OnStart()
    {
        if (logic == null)
            Use(new SkillLogicBase(), 0);
        isPlaying = true;
        logic.Start();
    }

    public bool IsPlaySkill()
    {
        return isPlaying;
    }

    void Update()
    {
        if (isPlaying && logic.Logic())
        {
            isPlaying = false;
            UResourceManager.ReSpawn(gameObject);
        }
    }

    /// <summary>What the effect runs into is attacked by its push or coin-laying logic.</summary>
    void OnTriggerEnter(Collider col)
    {
        if (!isPlaying)
            return;
        if (logic == pushMove)
            pushMove.DoAttack(col);
        else if (logic == spreadCoin)
            spreadCoin.DoAttack(col);
    }

    /// <summary>
    /// Moves the place distance on along its nodes (onto the next ground past the last one when
    /// isChangeGround) and gives the move made.
    /// </summary>
    public Vector3 MoveForward(EnemyTrackInfo info, float distance, bool isChangeGround = true)
    {
        Vector3 from = info.GetCurrentPosition();
        float left = info.trackPoint.deltaDistance + distance;
        while (left > info.wayPointDis)
        {
            if (info.trackPoint.curIndex + 2 < info.curGroundNodes.Length)
            {
                left -= info.wayPointDis;
                info.SetNode(info.trackPoint.curIndex + 1, 0);
            }
            else if (isChangeGround && info.curGround.nextGround != null)
            {
                left -= info.wayPointDis;
                info.curGround = info.curGround.nextGround;
                info.curGroundNodes = info.curGround.trackNode;
                info.SetNode(0, 0);
            }
            else
            {
                left = info.wayPointDis;
            }
        }
        info.trackPoint.deltaDistance = left;
        return info.GetCurrentPosition() - from;
    }

    /// <summary>Moves the place distance back along its nodes and gives the length of the move back, as a forward vector.</summary>
    public Vector3 MoveBack(EnemyTrackInfo info, float distance, bool isChangeGround = true)
    {
        Vector3 from = info.GetCurrentPosition();
        float left = info.trackPoint.deltaDistance - distance;
        while (left < 0 && info.trackPoint.curIndex > 0)
        {
            info.SetNode(info.trackPoint.curIndex - 1, 0);
            left += info.wayPointDis;
        }
        info.trackPoint.deltaDistance = Mathf.Max(0, left);
        return from - info.GetCurrentPosition();
    }

    public Quaternion GetQuaternionLerp(EnemyTrackInfo info)
    {
        return Quaternion.LookRotation(info.moveDir, Vector3.up);
    }

    /// <summary>Places a track position found by its ground and nodes on their first node.</summary>
    public void RefreshGroundNode(EnemyTrackInfo info)
    {
        info.SetNode(info.trackPoint.curIndex, info.trackPoint.deltaDistance);
    }
}
