using UnityEngine;

/// <summary>
/// Base of a runner: holds its parts (Character, SkillControl, ShipsControl, the running states),
/// its speeds and per-run data, reads swipes into the current state and gives the animation hooks
/// that PlayerControl fills in. Init runs from Start, once the parts have woken.
/// </summary>
public class CharacterControl : MonoBehaviour
{
    [HideInInspector]
    public Character character;
    [HideInInspector]
    public PlayerModelController characterModelCtrl;
    [HideInInspector]
    public ShipsControl shipsContrl;
    [HideInInspector]
    public SkillControl skillControl;
    [System.NonSerialized]
    public Transform trans;
    [HideInInspector]
    public TutorialManager tutorialManager;

    /// <summary>The state that moves the runner each frame; running and splineRun are the road's.</summary>
    [HideInInspector]
    public CharacterState characterState;
    [HideInInspector]
    public SplineRun running;
    [HideInInspector]
    public SplineRun splineRun;
    public PlayerDate characterData = new PlayerDate();

    /// <summary>speed is the runner's actual speed; currentSpeed the road's, 0 while stopped.</summary>
    public float speed;
    public float currentSpeed;
    public float gravity = 40f;
    public float verticalSpeed = 14f;
    public float roadWidth = 2.5f;
    public float fallDis = 3f;
    [System.NonSerialized]
    public Collider curCollider;
    /// <summary>Whether a track lookup may hand over to the next ground.</summary>
    [HideInInspector]
    public bool changeCurGround;
    [HideInInspector]
    public bool isAccUpRide;
    [HideInInspector]
    public bool isBalanceShift;
    [HideInInspector]
    public bool isBuffProp;
    [HideInInspector]
    public bool isStopRun;
    [HideInInspector]
    public DeathType deathType;
    [HideInInspector]
    public bool isMouseDown;
    /// <summary>The attack of the weapon held and the pet's critical rate (percent).</summary>
    [HideInInspector]
    public float weaponAttackForce;
    [HideInInspector]
    public float petCritRate;

    private float moveSpeed;
    private Vector3 mouseDownPos;

    public void Awake()
    {
        trans = transform;
        character = GetComponent<Character>();
        skillControl = GetComponent<SkillControl>();
        shipsContrl = GetComponent<ShipsControl>();
        splineRun = GetComponent<SplineRun>();
        running = splineRun;
        characterData.init(this);
    }

    public void Start()
    {
        Init();
    }

    public virtual void Init()
    {
        tutorialManager = TutorialManager.instance;
        splineRun.Init();
        characterState = splineRun;
    }

    public bool IsPlayer()
    {
        return this is PlayerControl;
    }

    public bool IsSplineRun()
    {
        return characterState is SplineRun;
    }

    /// <summary>
    /// Puts the runner back on the current road's path, at the distance nearest to where it stands.
    /// </summary>
    public void ResetRunning()
    {
        Ground ground = GroundManager.instance.curGround;
        Spline path = ground.trackNodes[ground.curRoadID - 1];
        float distance = path.GetDistanceAtPoint(trans.position);
        splineRun.Reset(path);
        splineRun.curDistance = distance;
        characterState = splineRun;
    }

    public void SetMoveSpeed(float moveSpeed)
    {
        this.moveSpeed = moveSpeed;
        if (!isStopRun)
            currentSpeed = moveSpeed;
    }

    /// <summary>Holds the runner still until RestRun.</summary>
    public void StopRun()
    {
        isStopRun = true;
        currentSpeed = 0;
    }

    /// <summary>Runs again at the road's speed, from the road point where the runner now stands.</summary>
    public void RestRun()
    {
        isStopRun = false;
        speed = currentSpeed = moveSpeed;
        ResetRunning();
    }

    public void SetBuffProp()
    {
        isBuffProp = true;
    }

    public void showSpeedupParticle(float time)
    {
        if (IsPlayer())
            CameraFollow.Instance.StartSpeedEffect(time);
    }

    public void StopSpeedParticle()
    {
        if (IsPlayer() && CameraFollow.Instance != null && CameraFollow.Instance.AccParticle != null)
        {
            CameraFollow.Instance.StopCoroutine("SpeedEffect");
            CameraFollow.Instance.AccParticle.SetActive(false);
        }
    }

    public void HandleSwipe(SwipeDir swipeDir)
    {
        characterState.HandleSwipe(swipeDir);
    }

    /// <summary>
    /// A touch drag of more than 20 pixels is a swipe in its main direction.
    /// </summary>
    public void HandleControls()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
            mouseDownPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            Vector3 delta = Input.mousePosition - mouseDownPos;
            if (delta.magnitude > 20)
            {
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                    HandleSwipe(delta.x > 0 ? SwipeDir.Right : SwipeDir.Left);
                else
                    HandleSwipe(delta.y > 0 ? SwipeDir.Up : SwipeDir.Down);
            }
        }
    }

    /// <summary>
    /// In the editor the arrow keys swipe too.
    /// </summary>
    public void HandleDebugControls()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow)) HandleSwipe(SwipeDir.Up);
        else if (Input.GetKeyDown(KeyCode.DownArrow)) HandleSwipe(SwipeDir.Down);
        else if (Input.GetKeyDown(KeyCode.LeftArrow)) HandleSwipe(SwipeDir.Left);
        else if (Input.GetKeyDown(KeyCode.RightArrow)) HandleSwipe(SwipeDir.Right);
        HandleControls();
    }

    /// <summary>
    /// What the runner runs into: a prop is picked up; for the player, a standing obstacle or an
    /// enemy hurts, unless a mount comes down on the obstacle, which attacks; the obstacle is knocked
    /// away.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        PropSpawn prop = other.GetComponent<PropSpawn>();
        if (prop != null)
            prop.GetProp(this);
        PlayerControl player = this as PlayerControl;
        if (player == null)
            return;
        ObstacleComponent obstacle = other.GetComponentInParent<ObstacleComponent>();
        if (obstacle != null && obstacle.CanUseSkill())
        {
            if (shipsContrl.isHaveDriver && character.isJump)
                driverAttack();
            else
                player.GetHurt(obstacle.hurt);
            obstacle.OnHitFly(trans.forward, trans.up);
        }
        else if (other.GetComponentInParent<EnemyBase>() != null)
        {
            player.GetHurt(1);
        }
    }

    public void LateUpdate()
    {
        UpdateLate();
    }

    public virtual void UpdateLate() { }
    public virtual void changeTargetTrackId(int trackId) { }
    public virtual void MoveToTargetTrack(int targetTrackId, float turnSpeed = 15) { }
    public virtual void OnJump() { }
    public virtual void OnRoll() { }
    public virtual void OnTurnLeft(bool isTurnBack) { }
    public virtual void OnTurnRight(bool isTurnBack) { }
    public virtual void OnBounceJump(int id) { }
    public virtual void OnJumpSpecial(int id) { }
    public virtual void ClearEnemyAndObstacle(ref float distanceClear) { }
    public virtual void OnGround() { }
    public virtual void OnHurt() { }
    public virtual void OnFall() { }
    public virtual void OnDead(DeathType _deathType = DeathType.普通陆地死亡) { }
    public virtual void OnDestroyObstacle(bool isHurt, bool isEffect, int trackId) { }

    public virtual void OnResurrect()
    {
        deathType = DeathType.普通陆地死亡;
    }

    protected virtual void driverAttack() { }
}
