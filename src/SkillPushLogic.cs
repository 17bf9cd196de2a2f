/*
 * Pushes a skill object along the player's lane for a set distance, then hands control back to the
 * player. Init stores distance, speed and direction and must run before Start, which reads
 * isRunAfterLevel. Start copies the player's track, places the object at the start offset, and
 * either aims it along the flattened camera forward or walks it along track segments; when a
 * segment runs out, three lanes are probed by raycast and one is chosen. Logic advances the object
 * by speed times Time.deltaTime on each call and returns true once it finishes. Camera mode adds
 * an input delay, a close camera and invincibility, and DoAttack applies hits.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
/// <summary>
/// 技能推出逻辑
/// </summary>
public class SkillPushLogic : SkillLogicBase
{
    /// <summary>
    /// 开始距离，为正值在人物向前startDistance，为负值在后
    /// </summary>
    public float startDistance;
    /// <summary>
    /// Working copy of the player's track, replaced when the object moves onto another segment;
    /// null means the object travels straight off-road from then on.
    /// </summary>
    private EnemyTrackInfo trackInfo;
    /// <summary>
    /// Total travel length; Logic finishes when curDistance reaches it.
    /// </summary>
    private float distance;
    /// <summary>
    /// 检测路面的射线距离,可配置
    /// </summary>
    public float rayDistance = 3;
    public float interval = 0.2f;
    /// <summary>
    /// 0中间路，1左，-1右
    /// </summary>
    private int trackId;
    /// <summary>
    /// 现在前进的距离
    /// </summary>
    private float curDistance;
    /// <summary>
    /// Straight-line distance still to travel off-road after InitPrePosition found no lane behind;
    /// when it runs out, Logic snaps back onto trackInfo.
    /// </summary>
    private float backOutRoadDis;
    /// <summary>
    /// Distance left on the current segment in the travel direction; when it drops to zero, Logic
    /// fetches the next segment.
    /// </summary>
    private float lastTrackDis;
    /// <summary>
    /// Reverses the push: the model turns 180 degrees, startDistance is negated, and movement uses
    /// MoveBack and -forward.
    /// </summary>
    private bool isRunAfterLevel;
    /// <summary>
    /// 技能对象,根据pushShowIndex显示
    /// </summary>
    public GameObject[] skillObjs;

    /// <summary>
    /// Seconds after movement starts before a single camera shake fires, only if useShakeScreen is
    /// set.
    /// </summary>
    public float startShakeTime;
    private float startShakeTimer;

    /// <summary>
    /// When true, tracks are ignored and the object moves straight along the camera's horizontal
    /// forward.
    /// </summary>
    private bool isSkillPush;//是否角色自身使用技能推

    public bool useCameraMode;
    public GameObject camObj;
    /// <summary>
    /// Logic waits this long before moving, and only in camera mode; during the wait player input
    /// is set to isEnInputDelay, then restored to true.
    /// </summary>
    public float moveDelayTime;
    public bool isEnInputDelay;
    private float moveDelayTimer;
    /// <summary>
    /// Seconds before the close camera shuts while the push continues; 0 keeps it open until the
    /// push ends.
    /// </summary>
    public float closeCameraTime;
    private float closeCameraTimer;
    /// <summary>
    /// Recreated empty on every Start.
    /// </summary>
    public List<Collider> attackedList;

    public void Init(float distance, float speed)
    {
        this.distance = distance;
        this.speed = speed;
        startShakeTimer = 0;
        // If no LevelModelManager exists, isRunAfterLevel keeps its value from the previous cast.
        if (LevelModelManager.Instance != null)
            isRunAfterLevel = LevelModelManager.Instance.IsRunAfterLevel();
        // Example: moveDelayTime 0.5 with useCameraMode false gives 0, so input is left untouched
        // and movement starts at once.
        moveDelayTimer = useCameraMode ? moveDelayTime : 0;
        if (moveDelayTimer > 0)
            PlayerControl.Instance.EnableInput = isEnInputDelay;
        // The first child is treated as the visible model; only it is rotated, so Self keeps its
        // own facing.
        Transform model = Self.transform.GetChild(0);
        if (isRunAfterLevel)
            model.localEulerAngles = new Vector3(0, 180, 0);
        else
            model.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 初始化起始点
    /// </summary>
    private void InitStartPoint()
    {
        // Example: startDistance 2 in a reversed level gives -2, which takes the backward branch.
        float dis = isRunAfterLevel ? -startDistance : startDistance;
        if (dis > 0)
        {
            float lastDis = trackInfo.GetLastDistance();
            // Example: dis 5 with 3 left on the segment moves 3 here, then InitNextPosition finds
            // a new segment for the remaining 2.
            if (lastDis >= dis)
            {
                Self.position += skill.MoveForward(trackInfo, dis, false);
                Self.rotation = skill.GetQuaternionLerp(trackInfo);
            }
            else
            {
                //当前路面剩余距离不足以移动
                Self.position += skill.MoveForward(trackInfo, lastDis, false);
                Self.rotation = skill.GetQuaternionLerp(trackInfo);
                InitNextPosition(dis - lastDis);
            }
        }
        else if (dis < 0)
        {
            float preDis = trackInfo.GetPreDistance();
            // preDis is how far the segment extends behind; the same split applies as in the
            // forward case.
            if (-dis <= preDis)
            {
                Self.position -= skill.MoveBack(trackInfo, -dis, false);
                Self.rotation = skill.GetQuaternionLerp(trackInfo);
            }
            else
            {
                //当前路面剩余距离不足以移动
                Self.position -= skill.MoveBack(trackInfo, preDis, false);
                Self.rotation = skill.GetQuaternionLerp(trackInfo);
                InitPrePosition(-dis - preDis);
            }
        }

        //进入近镜头模式
        if (useCameraMode)
        {
            // The close-camera setup is skipped entirely, so the player is neither made invincible
            // nor stopped.
            if (m_player.isDefendEnemyStop) //无敌状态下无视掉此close模式
            {
                camObj.SetActive(false);
                return;
            }
            // The player stays invincible until Logic ends the push, hits water or the close timer
            // expires.
            m_player.character.isInvicinble = true;
            if (!m_player.isStopRun)
            {
                m_player.StopRun();
            }
            camObj.SetActive(true);
            closeCameraTimer = closeCameraTime;
        }
    }

    /// <summary>
    /// 当前路面剩余距离不足以移动，缺少的距离找后方路面
    /// </summary>
    private void InitNextPosition(float distance)
    {
        // Probes one unit ahead with the current road width; trackId+1 maps lane -1, 0, 1 onto
        // slots 0, 1, 2 of the returned array. This reads this.trackInfo, so it must not be null
        // here.
        EnemyTrackInfo[] trackInfo = GetStartTrackInfo(Self.position + Self.forward, Self.rotation, this.trackInfo.curGround.roadWidth, true);
        if (trackInfo[trackId + 1] != null)
        {
            //当前路线不为空则继续当前路线
            this.trackInfo = trackInfo[trackId + 1];
            Self.position += skill.MoveForward(this.trackInfo, distance, false);
            Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
        }
        else
        {
            // From the middle lane the side lanes are the fallback; with both present, each has an
            // even chance.
            if (trackId == 0)
            {
                if (trackInfo[0] == null && trackInfo[2] == null)
                {
                    //左右路为空，往直线前进
                    this.trackInfo = null;
                    // With trackInfo null, Logic moves straight every frame until the push ends
                    // and never rejoins a track.
                    Self.position += Self.forward * distance;
                }
                else if (trackInfo[0] != null && trackInfo[2] != null)
                {
                    //如左右皆不为空则随机选一条路
                    this.trackInfo = trackInfo[Random.Range(0, 2) == 0 ? 0 : 2];
                    Self.position += skill.MoveForward(this.trackInfo, distance, false);
                    Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
                }
                else
                {
                    //左右路有其中一个不为空则进不为空路线
                    bool isLeft = trackInfo[0] != null;
                    this.trackInfo = trackInfo[isLeft ? 0 : 2];
                    Self.position += skill.MoveForward(this.trackInfo, distance, false);
                    Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
                }
            }
            else
            {
                //目前在右路或左路
                if (trackInfo[1] == null)
                {
                    //中路为空，往直线前进
                    this.trackInfo = null;
                    Self.position += Self.forward * distance;
                }
                else
                {
                    //进入中路
                    this.trackInfo = trackInfo[1];
                    Self.position += skill.MoveForward(this.trackInfo, distance, false);
                    Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
                }
            }
        }
    }

    /// <summary>
    /// 当前路面剩余距离不足以移动，缺少的距离找前方路面
    /// </summary>
    private void InitPrePosition(float distance)
    {
        // Mirrors InitNextPosition backward: probes one unit behind, and the found tracks start at
        // their end nodes because isNext is false.
        EnemyTrackInfo[] trackInfo = GetStartTrackInfo(Self.position - Self.forward, Self.rotation, this.trackInfo.curGround.roadWidth, false);
        if (trackInfo[trackId + 1] != null)
        {
            //当前路线不为空则继续当前路线
            this.trackInfo = trackInfo[trackId + 1];
            Self.position -= skill.MoveBack(this.trackInfo, distance, false);
            Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
        }
        else
        {
            if (trackId == 0)
            {
                if (trackInfo[0] == null && trackInfo[2] == null)
                {
                    //左右路为空，往直线前进
                    backOutRoadDis = distance;
                    Self.position -= Self.forward * distance;
                }
                else if (trackInfo[0] != null && trackInfo[2] != null)
                {
                    //如左右皆不为空则随机选一条路
                    this.trackInfo = trackInfo[Random.Range(0, 2) == 0 ? 0 : 2];
                    Self.position -= skill.MoveBack(this.trackInfo, distance, false);
                    Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
                }
                else
                {
                    //左右路有其中一个不为空则进不为空路线
                    bool isLeft = trackInfo[0] != null;
                    this.trackInfo = trackInfo[isLeft ? 0 : 2];
                    Self.position -= skill.MoveBack(this.trackInfo, distance, false);
                    Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
                }
            }
            else if (trackId == -1)
            {
                //目前在右路
                if (trackInfo[1] == null || trackInfo[2] == null)
                {
                    //中路为空，往直线前进
                    backOutRoadDis = distance;
                    Self.position -= Self.forward * distance;
                }
                else
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        if (trackInfo[i] != null)
                        {
                            this.trackInfo = trackInfo[i];
                            Self.position -= skill.MoveBack(this.trackInfo, distance, false);
                            Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
                        }
                    }
                }
            }
            else
            {
                //目前在左路
                if (trackInfo[0] == null || trackInfo[1] == null)
                {
                    //中路为空，往直线前进
                    backOutRoadDis = distance;
                    Self.position -= Self.forward * distance;
                }
                else
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        if (trackInfo[i] != null)
                        {
                            this.trackInfo = trackInfo[i];
                            Self.position -= skill.MoveBack(this.trackInfo, distance, false);
                            Self.rotation = skill.GetQuaternionLerp(this.trackInfo);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取当前及左右三条路track信息
    /// </summary>
    private EnemyTrackInfo[] GetStartTrackInfo(Vector3 position, Quaternion rotation, float roadWidth, bool isNext)
    {
        // Up and right come from the given rotation, so the three rays follow the road's tilt and
        // heading.
        Vector3 up = rotation * Vector3.up;
        Vector3 right = rotation * Vector3.right;
        EnemyTrackInfo[] trackInfos = new EnemyTrackInfo[3];
        // Each ray starts one unit above the point, offset by (i-1) times roadWidth sideways, and
        // is cast down up to rayDistance on groundLayer. Example: roadWidth 2 gives offsets -2, 0
        // and 2.
        for (int i = 0; i <= 2; i++)
        {
            RaycastHit hitInfo;
            if (UnityEngine.Physics.Raycast(position + up + right * (i - 1) * roadWidth, -up, out hitInfo, rayDistance, 1 << groundLayer))
            {
                int pathId = GetPathId(hitInfo.collider);
                // A slot stays null on a miss or a path id of zero or below, which the callers
                // treat as no lane.
                if (pathId > 0)
                {
                    //0是代表无路线
                    trackInfos[i] = new EnemyTrackInfo();
                    trackInfos[i].curGround = hitInfo.collider.GetComponentInParent<Ground>();
                    // Path ids are 1-based, so id 1 reads trackNodes[0].
                    trackInfos[i].curGroundNodes = trackInfos[i].curGround.trackNodes[pathId - 1].nodes;
                    // Forward search starts at the first node, backward search at the last.
                    if (isNext)
                    {
                        trackInfos[i].Start();
                    }
                    else
                    {
                        trackInfos[i].End();
                    }
                    skill.RefreshGroundNode(trackInfos[i]);
                }
            }
        }
        return trackInfos;
    }

    public int GetPathId(Collider collider)
    {
        // A BuildPathSelect with pathId 0 falls back to the current ground's roadID.
        BuildPathSelect bps = collider.GetComponent<BuildPathSelect>();
        if (bps != null)
        {
            if (bps.pathId != 0)
                return bps.pathId;
            else
                return GroundManager.instance.curGround.roadID;
        }
        //id对路线在对应关系,mesh为Collider时，没有coord:uv
        if (collider.GetComponent<MeshFilter>().mesh.uv.Length == 0 ||
            collider.GetComponentInParent<ObstacleComponent>() != null)
            return -1;
        // The id comes from the grandparent's name with "track" removed, e.g. "track2" gives 2;
        // int.Parse throws if anything else remains.
        return int.Parse(collider.transform.parent.parent.name.Replace("track", ""));
    }

    public override void Start(float ang = 180)
    {
        // Besides the global flag, a reversed level with the player stopped also pushes straight
        // along the camera.
        isSkillPush = GameControl.instance.isSkillPush || (isRunAfterLevel && m_player.isStopRun);
        curDistance = 0;
        // The instance is reused across casts and overwritten by Clone each time.
        if (trackInfo == null)
            trackInfo = new EnemyTrackInfo();
        trackInfo.Clone(m_player.playerTrackInfo);
        // Places the object at the player's point on the current segment before any start offset.
        Self.position = trackInfo.start + trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
        if (isSkillPush)
        {
            Vector3 camForward = CameraFollow.Instance.tr.forward;
            // Flattening y keeps the push level even when the camera looks down.
            camForward.y = 0;
            Self.forward = camForward.normalized;
        }
        else
        {
            Self.rotation = skill.GetQuaternionLerp(trackInfo);
            trackId = m_player.character.trackId;
            backOutRoadDis = 0;
            InitStartPoint();
            // InitStartPoint may leave trackInfo null when no lane was found.
            if (trackInfo != null)
            {
                lastTrackDis = LevelModelManager.Instance && LevelModelManager.Instance.IsRunAfterLevel() ? trackInfo.GetPreDistance() : trackInfo.GetLastDistance();
            }
        }
        attackedList = new List<Collider>();
    }

    public override bool Logic()
    {
        // During the delay the object does not move and Logic reports not finished.
        if (moveDelayTimer > 0)
        {
            moveDelayTimer -= Time.deltaTime;
            if (moveDelayTimer <= 0)
            {
                moveDelayTimer = 0;
                PlayerControl.Instance.EnableInput = true;
            }
            return false;
        }

        if (curDistance < distance)
        {
            // A water hit within 3 units in the travel direction ends the push early: enemies are
            // cleared, the player is restored and true is returned.
            if (useCameraMode && camObj.activeSelf)
            {
                RaycastHit hit;
                if (Physics.Raycast(Self.position, 
                    isRunAfterLevel ? -Self.forward : Self.forward, out hit, 3, 1 << LayerMask.NameToLayer("Water")))
                {
                    EnemyManager.instance.ClearEnemy();
                    m_player.character.isInvicinble = false;
                    if (m_player.isStopRun && !m_player.isDefendEnemyStop)
                    {
                        m_player.RestRun();
                        if (!LevelModelManager.Instance.IsRunAfterLevel())
                        {
                            m_player.OnAnimatorPlay(m_player, AnimatorEventType.Stand);
                            m_player.characterModelCtrl.aniControl.SetBool("isStand", false);
                        }
                    }
                    camObj.SetActive(false);
                    return true;
                }
                // Expiry only closes the camera and clears enemies; movement continues until the
                // distance is covered.
                if (closeCameraTime != 0)
                {
                    closeCameraTimer -= Time.deltaTime;
                    if (closeCameraTimer <= 0)
                    {
                        EnemyManager.instance.ClearEnemy();
                        m_player.character.isInvicinble = false;
                        if (m_player.isStopRun && !m_player.isDefendEnemyStop)
                        {
                            m_player.RestRun();
                            if (!LevelModelManager.Instance.IsRunAfterLevel())
                            {
                                m_player.OnAnimatorPlay(m_player, AnimatorEventType.Stand);
                                m_player.characterModelCtrl.aniControl.SetBool("isStand", false);
                            }
                        }
                        camObj.SetActive(false);
                    }
                }
            }
            // Example: speed 10 at 0.02 s per frame adds 0.2 per call in every movement mode.
            curDistance += speed * Time.deltaTime;
            if (isSkillPush)
            {
                Self.position += Self.forward * speed * Time.deltaTime;
            }
            else if (trackInfo == null)
            {
                //当前路线为null
                Self.position += (isRunAfterLevel ? -Self.forward : Self.forward) * speed * Time.deltaTime;
            }
            else if (backOutRoadDis > 0)//出路外
            {
                backOutRoadDis -= speed * Time.deltaTime;
                Self.position += (isRunAfterLevel ? -Self.forward : Self.forward) * speed * Time.deltaTime;
                if (backOutRoadDis <= 0)
                {
                    Self.position = trackInfo.GetCurrentPosition();
                    Self.rotation = skill.GetQuaternionLerp(trackInfo);
                }
            }
            else
            {
                //在路内
                if (lastTrackDis >= 0)
                {
                    lastTrackDis -= speed * Time.deltaTime;
                    if (isRunAfterLevel)
                    {
                        Self.position -= skill.MoveBack(trackInfo, speed * Time.deltaTime, false);
                    }
                    else
                    {
                        Self.position += skill.MoveForward(trackInfo, speed * Time.deltaTime, false);
                    }
                    Self.rotation = skill.GetQuaternionLerp(trackInfo);
                    if (lastTrackDis <= 0)
                    {
                        if (isRunAfterLevel)
                        {
                            // Passing 0 only selects the next segment without moving; the new
                            // segment's full length then becomes lastTrackDis.
                            InitPrePosition(0);
                            if (trackInfo != null)
                            {
                                lastTrackDis = trackInfo.GetPreDistance();
                            }
                        }
                        else
                        {
                            InitNextPosition(0);
                            if (trackInfo != null)
                            {
                                lastTrackDis = trackInfo.GetLastDistance();
                            }
                        }
                    }
                }
            }
            // Finishing restores the player in the same way as the water exit, but clears enemies
            // only if the close camera is still open.
            if (curDistance >= distance)
            {
                if (useCameraMode && camObj.activeSelf)
                {
                    EnemyManager.instance.ClearEnemy();
                    camObj.SetActive(false);
                }
                m_player.character.isInvicinble = false;
                if (m_player.isStopRun && !m_player.isDefendEnemyStop)
                {
                    m_player.RestRun();
                    if (!LevelModelManager.Instance.IsRunAfterLevel())
                    {
                        m_player.OnAnimatorPlay(m_player, AnimatorEventType.Stand);
                        m_player.characterModelCtrl.aniControl.SetBool("isStand", false);
                    }
                }
                return true;
            }
            // The timer stops counting once it passes startShakeTime, so the shake fires at most
            // once per Start.
            if (startShakeTimer < startShakeTime)
            {
                startShakeTimer += Time.deltaTime;
                if (startShakeTimer >= startShakeTime && useShakeScreen)
                {
                    CameraFollow.Instance.ShakeCamera(shakeIntensity, shakeTime);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Activates only the object at pushShowIndex and hides the rest; an index outside the array
    /// hides them all.
    /// </summary>
    public void ShowSkillObjs(int pushShowIndex)
    {
        if (skillObjs != null)
        {
            for (int i = 0; i < skillObjs.Length; i++)
            {
                if (i == pushShowIndex)
                {
                    skillObjs[i].SetActive(true);
                }
                else
                {
                    skillObjs[i].SetActive(false);
                }
            }
        }
    }

    public void DoAttack(Collider col)
    {
        // Obstacles are knocked along the travel direction and count toward a destroy-obstacle
        // target when their id matches.
        if (col.CompareTag("Obstacle"))//障碍
        {
            ObstacleComponent obstacle = col.GetComponentInParent<ObstacleComponent>();
            if (obstacle != null && obstacle.CanUseSkill())
            {
                obstacle.OnHitFly(isRunAfterLevel ? -Self.forward : Self.forward, Self.up);
                if (LevelModelManager.Instance.CompareTarget(LevelType.LevelTargetDestoryObstacle, obstacle.obstacleID))
                {
                    LevelModelManager.Instance.AddLevelTargetProgress(1);
                }
            }
        }
        else if (col.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
            if (enemy != null)
            {
                // attackPoint is truncated to int; the second argument is random with even odds.
                enemy.OnSkillHurt((int)attackPoint, Random.Range(0, 2) == 0);
            }
            else
            {
                // Enemy-layer colliders without an EnemyBase get an OnHurt message, and no error
                // is raised if nothing handles it.
                col.gameObject.SendMessage("OnHurt", (int)attackPoint, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
