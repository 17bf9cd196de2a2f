/*
 * Drives a skill object that runs ahead along the player's track after a win or endless-over,
 * dropping rows of coins and hitting the obstacles and enemies it touches. Init sets distance and
 * speed and must come before Start, because Start reads the run-after-level flag that Init
 * records. Start places the object from the player's track; in run-after-level mode it also swaps
 * to the skill camera, hides enemies and stops the player. Logic is then called each frame to
 * advance the object and snap it to ground through CheckSlope, whose ray hits set where coins
 * spawn. It returns true once finished, restoring the cameras and the player.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SkillCoinLogic : SkillLogicBase
{
    /// <summary>
    /// Coin rows begin once moveDistance reaches coinMinDistance and repeat every
    /// coinDeltaDistance; for example, 5 and 2 give rows at 5, 7, 9 and so on.
    /// </summary>
    public float coinMinDistance;
    public float coinDeltaDistance;
    public float targetDistance;
    /// <summary>
    /// Number of coin rows spawned so far, which scales the next row threshold.
    /// </summary>
    int row = 0;
    public float moveSpeed;
    public float startDistance;

    /// <summary>
    /// Distance travelled since Init, compared with targetDistance to end the skill.
    /// </summary>
    protected float moveDistance;
    /// <summary>
    /// Ground hit points from the latest CheckSlope, one slot per lane; coins spawn at these.
    /// </summary>
    protected Vector3[] hitpoints;
    /// <summary>
    /// Lane offset in road widths, applied sideways when the object is placed.
    /// </summary>
    protected int trackId;
    public Camera camera;
    private Camera UICamera;
    public float cameraShowTime;
    private float cameraShowTimer;
    private bool isRunAfterLevel;
    /// <summary>
    /// True when the player was already stopped at Start, so Logic does not restart a run it did
    /// not stop.
    /// </summary>
    private bool isDefending;

    protected EnemyTrackInfo trackInfo = new EnemyTrackInfo();

    //initial distance, speed
    public void Init(float distance, float speed)
    {
        // Resets progress so a reused instance starts a new run, and caches the run-after-level
        // mode that Start, Logic and DoAttack read.
        targetDistance = distance;
        moveSpeed = speed;
        row = 0;
        moveDistance = 0;
        if (LevelModelManager.Instance != null)
            isRunAfterLevel = LevelModelManager.Instance.IsRunAfterLevel();
    }

    protected void Initalization()
    {
        if (trackInfo == null)
            trackInfo = new EnemyTrackInfo();
        // Seeds the skill's track info from the player's, then shifts it by startDistance: forward
        // if positive, otherwise back by its magnitude.
        trackInfo.Clone(m_player.playerTrackInfo);
        if (startDistance > 0)
            skill.MoveForward(trackInfo, startDistance);
        else
            skill.MoveBack(trackInfo, -startDistance);
        Self.position = trackInfo.start + (trackInfo.moveDir * trackInfo.trackPoint.deltaDistance);
        Self.rotation = skill.GetQuaternionLerp(trackInfo);
        var _dir = Self.rotation * Vector3.up;

        // Moves along the up axis to the player's height on that axis, then sideways by trackId
        // road widths; for example, trackId -1 with roadWidth 2 shifts it 2 units to the left.
        Self.position += _dir * Vector3.Dot(_dir, this.m_player.trans.position - Self.position) + Self.right * trackId * trackInfo.curGround.roadWidth;
    }

    public override void Start(float ang = 180f)
    {
        Initalization();
        attackedList = new List<Collider>();
        if (isRunAfterLevel)
        {
            cameraShowTimer = cameraShowTime;
            // Removes the Enemy layer bit from the main camera; Logic adds it back once, when the
            // skill camera is turned off.
            Camera.main.cullingMask -= (1 << LayerMask.NameToLayer("Enemy"));
            camera.enabled = true;
            GameObject go = GameObject.Find("UICamera");
            if (go != null)
                UICamera = go.GetComponent<Camera>();
            else
                UICamera = null;
            if (UICamera != null)
                UICamera.enabled = false;
            m_player.character.isInvicinble = true;
            // Stops the run only if it is still going, and remembers which case held so Logic
            // restarts only what it stopped.
            if (!m_player.isStopRun)
            {
                m_player.StopRun();
                isDefending = false;
            }
            else
                isDefending = true;
        }
        else
        {
            if (camera != null)
                camera.enabled = false;
        }
    }

    public override bool Logic()
    {
        // The skill acts only after a solo win or an endless game over; in other states it does
        // nothing and returns false.
        if ((Master.GameState == GameState.SoloWin) || (Master.GameState == GameState.EndlessOver))
        {
            // camera.enabled also marks that the camera swap is still active, so this restore and
            // the one below run at most once.
            if (camera != null && camera.enabled)
            {
                cameraShowTimer -= Time.deltaTime;
                if (cameraShowTimer <= 0)
                {
                    EnemyManager.instance.ClearEnemy();
                    m_player.character.isInvicinble = false;
                    if (m_player.isStopRun && !isDefending && !m_player.isDefendEnemyStop)
                        m_player.RestRun();
                    camera.enabled = false;
                    if (UICamera != null)
                        UICamera.enabled = true;
                    Camera.main.cullingMask += (1 << LayerMask.NameToLayer("Enemy"));
                }
            }

            if (moveDistance < targetDistance)
            {
                Self.position += skill.MoveForward(trackInfo, Time.deltaTime * moveSpeed);
                moveDistance += Time.deltaTime * moveSpeed;
                Self.rotation = skill.GetQuaternionLerp(trackInfo);
                // CheckSlope runs only while ground exists, and it refreshes hitpoints for the
                // coin spawn below.
                if(trackInfo.curGround != null)
                    CheckSlope(trackInfo.curGround.roadWidth);
            }

            // Finishes when the target distance is reached or the track runs out of ground.
            if (moveDistance >= targetDistance || trackInfo.curGround == null)
            {
                if (isRunAfterLevel && (camera != null && camera.enabled))
                {
                    EnemyManager.instance.ClearEnemy();
                    m_player.character.isInvicinble = false;
                    if (m_player.isStopRun && !isDefending && !m_player.isDefendEnemyStop)
                        m_player.RestRun();
                    camera.enabled = false;
                    if (UICamera != null)
                        UICamera.enabled = true;
                    Camera.main.cullingMask += (1 << LayerMask.NameToLayer("Enemy"));
                }
                return true;
            }

            // Reaching here means CheckSlope ran this frame, so hitpoints holds three lane slots.
            // At most one row spawns per frame, even if the distance passes several thresholds.
            if (moveDistance >= coinMinDistance + coinDeltaDistance * row)
            {
                row++;
                int count = hitpoints.Length;
                for (int i = 0; i < count; i++)
                {
                    GameObject coin = UResourceManager.Spawn(PrefabGroupNameConfig.PickupName, "1");
                    coin.transform.rotation = Self.rotation;
                    coin.transform.position = hitpoints[i] + Self.up * 0.5f;
                    coin.SetActive(true);
                    PickupSpawn coinspawn = coin.GetComponent<PickupSpawn>();
                    coinspawn.Init(true);
                    coinspawn.isSkill = true;
                    if (m_player.isDefendEnemyStop)
                        coinspawn.SetNeedAutoToPlayer(0.5f);
                }
            }
        }
        return false;
    }

    private void CheckSlope(float roadWidth)
    {
        float _y = 0;
        bool first = true;
        // Casts from 10 units above, down as far as 100, at the centre and one road width to each
        // side, against the Ground layer only.
        Vector3 _dir = Self.rotation * Vector3.up;
        Vector3 _left = Self.rotation * Vector3.right;
        hitpoints = new Vector3[3];
        for (int i = -1; i <= 1; i ++ )
        {
            RaycastHit _hit;
            if (Physics.Raycast(Self.position + _dir * 10 + _left * i * roadWidth, -_dir, out _hit, 100, 1 << LayerMask.NameToLayer("Ground")))
            {
                if (first)
                {
                    first = false;
                    _y = Vector3.Dot(_dir, _hit.point - Self.position);
                }
                else
                {
                    // Keeps the largest height along up among the hits; for example, hits at -0.2,
                    // 0.3 and 0.1 move the object up by 0.3.
                    _y = Mathf.Max(_y, Vector3.Dot(_dir, _hit.point - Self.position));
                }
                hitpoints[i + 1] = _hit.point;
            }
        }

        // With no hit at all the position is left unchanged.
        if (!first)
            Self.position += _dir * _y;
    }

    public List<Collider> attackedList;

    public void DoAttack(Collider col)
    {
        if (col.CompareTag("Obstacle"))
        {
            ObstacleComponent _obstacle = col.GetComponentInParent<ObstacleComponent>();
            if (_obstacle != null && _obstacle.CanUseSkill())
            {
                // Obstacles are thrown backward in run-after-level mode and forward otherwise; a
                // hit matching the level's obstacle target counts as progress.
                _obstacle.OnHitFly(isRunAfterLevel ? -Self.forward : Self.forward, Self.up);
                if (LevelModelManager.Instance.CompareTarget(LevelType.Obstacle, _obstacle.obstacleID))
                    LevelModelManager.Instance.AddLevelTargetProgress(1);
            }
        }
        else if (col.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
            if (enemy != null)
            {
                // Random.Range(0, 2) returns 0 or 1, so the second argument is true for about half
                // of the hits.
                enemy.OnSkillHurt((int)attackPoint, UnityEngine.Random.Range(0, 2) == 0);
            }
            else
            {
                // Enemy-layer colliders without an EnemyBase get an OnHurt message instead, with
                // no error if nothing receives it.
                col.gameObject.SendMessage("OnHurt", (int)attackPoint, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
