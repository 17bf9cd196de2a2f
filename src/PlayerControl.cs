/*
 * Drives the player character each frame while the game is running or a level is complete. Update
 * takes input, moves the character through characterState, rebuilds playerTrackInfo from the
 * current ground's track nodes, applies the run type and speed of each track chunk, and adds to
 * the run time, distance and score totals in DynamicData. The mount's blood is kept in a private
 * HealthyDriver struct that is drained over time, by slides and by hits; the mount is hidden when
 * the blood reaches zero. Damage is routed through GetHurt and OnHurtAll to either the mount or
 * the character. Death starts a timer in IfDeath, and GameOver then either revives through
 * Resurrection, which moves the player to a ground point found by raycast, or hands the failure to
 * LevelModelManager.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : CharacterControl
{
    /// <summary>
    /// Set in Awake; the Instance getter also fills it on first use by finding a scene object named
    /// "Player".
    /// </summary>
    private static PlayerControl instance = null;

    #region Pipe & Destroy PropEffect

    /// <summary>
    /// Created by LoadResource as an inactive child of this object; UpdatePlayerRunning switches it
    /// on only while pipe-running on the ground.
    /// </summary>
    [HideInInspector]
    public GameObject pipeEffect;
    [HowinInspectorLabel("钢管火花特效名称")]
    public string pipeEffectName = "huohua";

    [HowinInspectorLabel("人物撞毁障碍物时的特效预制体")]
    public GameObject destroyObsEffectPrefab;

    #endregion

    #region Curve Trace Skill

    /// <summary>
    /// Stays null until the third step of LoadResource has run; RelayCoroutine and Resurrection
    /// spawn it as a two-second child effect.
    /// </summary>
    private GameObject deathGoonEffectPrefab;
    [HowinInspectorLabel("人物复活时的特效预制体名称")]
    public string deathGoonEffectPrefabName = "zhangaiwu";
    public float respondTime = 0.5f;
    [HowinInspectorLabel("曲线追踪技能发射点")]
    public Transform curveTraceSkillFirePoint;

    #endregion

    #region Equipment

    /// <summary>
    /// Read from shipsContrl.GetWeaponId; SetRunType uses equipId + 1 as the animator runType on
    /// default chunks, so equipId 0 gives runType 1.
    /// </summary>
    [HideInInspector]
    public int equipId;
    
    #endregion

    #region Shotgun Equip
    [HowinInspectorLabel("子弹发射点")]
    public Transform sendShotTrans;
    #endregion
    
    /// <summary>
    /// One-shot callback: Resurrection calls it once with clearObstacleDistance and then sets it to
    /// null, so each registration fires for one revival only.
    /// </summary>
    public PlayerResurrectClearObstacle resurrectClearObstcleEvent = null;
    [HowinInspectorLabel("复活时清除障碍物的范围")]
    public float clearObstacleDistance = 100;

    #region Track
    
    /// <summary>
    /// Created on first use and rewritten every frame by UpdatePlayerTrackInfo; UpdatePlayerRunning
    /// reads its node index to trigger track chunks.
    /// </summary>
    public EnemyTrackInfo playerTrackInfo;
    [HideInInspector]
    public bool isRoadSpline = false;
    private bool isPetGoOn;

    #endregion

    #region RunParticle
    [HowinInspectorLabel("人物脚下的特效")]
    public GameObject runSmoke;
    #endregion

    #region Mount

    /// <summary>
    /// Mount blood lost per second; Update multiplies it by Time.deltaTime before passing it to
    /// UpdateDriver, so 2 at a 0.02 s frame costs 0.04 per frame.
    /// </summary>
    [HowinInspectorLabel("坐骑流失油量速度")]
    public float speedGasoline;
    /// <summary>
    /// Flat amount taken from the mount's blood on each UpdateDriverRoll call, whatever the frame
    /// time.
    /// </summary>
    [HowinInspectorLabel("坐骑下滑时流失油量")]
    [HowinInspectorBoxEnd]
    public float speedGasolineRoll;
    /// <summary>
    /// Mount blood removed by one hit in OnHurtAll while a mount is present.
    /// </summary>
    [HowinInspectorTag("坐骑油量属性")]
    [HowinInspectorBoxStart(false)]
    [HowinInspectorLabel("坐骑碰撞-受伤值")]
    public int hurtDriver = 1;

    public bool isDefendEnemyStop = false;

    #endregion

    /// <summary>
    /// Cleared by Resurrection and set again by Update once the Resurrection animation state has
    /// ended, or by Reset; while false, Update skips input handling.
    /// </summary>
    [HideInInspector]
    public bool EnableInput = true;
    [HideInInspector]
    public bool isPushCameraPlaying = false;

    [HideInInspector]
    public PlayerModelHelper curPlayerModelHelper;
    /// <summary>
    /// Screen-space touch position with z fixed at 20, reused each frame to avoid allocation before
    /// ScreenToWorldPoint.
    /// </summary>
    private Vector3 touchTargetPos;
    private Camera Cam;

    #region Health & Dead
    private HealthyDriver healthDriver;
    #endregion

    #region Movement
    bool isinit = false;
    #endregion

    #region OutRoad
    /// <summary>
    /// Seconds the character has stayed off the ground in a row; fixOutRoad kills the player when
    /// it reaches 10.
    /// </summary>
    private float outRoadTime;
    #endregion
    /// <summary>
    /// Last frame's position; UpdateRunTime compares against it to decide whether any distance is
    /// counted this frame.
    /// </summary>
    private Vector3 prePosition;
    private Transform[] trackNodes;

    #region RunTime

    private float runDis = 0;

    #endregion

    private SplineTrackInfo splineTrackInfo;
    private TrackInfo trackInfo;

    #region NewParticle
    /// <summary>
    /// True while the current track chunk is a PipeRun chunk; isPrePipeRun keeps last frame's value
    /// so that entering and leaving a pipe can be told apart.
    /// </summary>
    private bool isPipeRun;
    private bool isPrePipeRun;
    private Ground tempCurGround;
    private TrackChunkInfo[] tempCurChunkInfo;
    #endregion

    /// <summary>
    /// Mount health. Because it is a struct held in a non-readonly field, calls such as
    /// healthDriver.GetHurt change the field itself; a new struct starts with blood 0 until
    /// initHealthDriver runs.
    /// </summary>
    private struct HealthyDriver
    {
        /// <summary>
        /// 载具血量
        /// </summary>
        private float blood;

        public void init(float blood) {
            this.blood = blood;
        }

        /// <summary>
        /// Returns whether the mount still has blood after the hit, clamping at zero: blood 3 and h
        /// 1 leave 2 and return true; blood 1 and h 2 leave 0 and return false. Once blood is 0 it
        /// returns false without changing anything.
        /// </summary>
        public bool GetHurt(float h) {
            if (blood > 0)
            {
                blood = Mathf.Max(0, blood - h);
                return blood > 0;
            }
            return false;
        }

        public void ShowMountUI() {
            if (GameHelper.isGame) {
                UPanelBase<GameRunUI>.Instance.ShowMountUI();
            }
        }
    }

    /// <summary>
    /// Sets the mount's starting blood; until this runs GetHurt always reports the mount as broken.
    /// </summary>
    public void initHealthDriver(int blood)
    {
        healthDriver.init(blood);
    }

    /// <summary>
    /// 显示坐骑UI
    /// </summary>
    public void ShowMountUI() {
        healthDriver.ShowMountUI();
    }
    #region 死亡相关

    [HowinInspectorHide]
    public bool IfDie;
    /// <summary>
    /// Seconds since death, counted by IfDeath; above 2.5 s with the game not paused, GameOver
    /// runs. Reset and Resurrection set it back to 0.
    /// </summary>
    private float DieTime;
    private bool isAutoResurrect;
    private bool isGameOver;
    private bool isResurrectAnimPlaying;
    private bool isRestoreLayer;

    #endregion

    #region 机关死亡重载复活

    /// <summary>
    /// Set by either SetResurrectDistance overload and consumed by resurrectResetPosition, which
    /// then revives at resurrectPosition instead of 30 units ahead.
    /// </summary>
    private bool isDeadTrigger;
    private Vector3 resurrectPosition;
    private DeadCameraChanger deadCameraChanger;

    #endregion

    #region  Awake 
    
    public void Awake()
    {
       
        // The base Awake runs first so that inherited references exist before the load coroutine
        // starts using shipsContrl.
        base.Awake();

        InitPrefab();

        instance = this;

        // Replaces any earlier mount state with blood 0; initHealthDriver must be called before
        // mount damage means anything.
        healthDriver = new HealthyDriver();
    }

    public void OnDestroy()
    {

    }

    public void InitPrefab()
    {
        StartCoroutine("LoadResource");
    }

    /// <summary>
    /// Spreads the loads over frames by yielding between them: the pipe spark effect (kept
    /// inactive), the shadow object on shipsContrl (kept active) and the revival effect prefab,
    /// then starts the coroutine named LoadResoucesCommon. Each prefab step is skipped if
    /// Resources.Load finds nothing.
    /// </summary>
    IEnumerator LoadResource()
    {
        yield return 1;
        GameObject go = Resources.Load<GameObject>("Prefab/" + pipeEffectName);
        if (go)
        {
            pipeEffect = Object.Instantiate(go);
            pipeEffect.transform.parent = transform;
            pipeEffect.transform.localPosition = Vector3.zero;
            pipeEffect.transform.localRotation = Quaternion.identity;
            pipeEffect.transform.localScale = Vector3.one;
            pipeEffect.SetActive(false);
        }
        yield return 1;
        go = Resources.Load<GameObject>("Prefab/" + shipsContrl.shadowObjName);
        if (go)
        {
            shipsContrl.shadowObj = Object.Instantiate(go);
            shipsContrl.shadowObj.transform.parent = transform;
            shipsContrl.shadowObj.transform.localPosition = Vector3.zero;
            shipsContrl.shadowObj.transform.localRotation = Quaternion.identity;
            shipsContrl.shadowObj.transform.localScale = Vector3.one;
            shipsContrl.shadowObj.SetActive(true);
        }
        yield return 1;

        deathGoonEffectPrefab = Resources.Load("Prefab/" + deathGoonEffectPrefabName) as GameObject;

        StartCoroutine("LoadResoucesCommon");
    }

    #endregion

    /// <summary>
    /// A null chunk or a Default chunk uses equipId + 1 as runType and unlocks jumping; any other
    /// chunk writes its own runType value, and jumping is locked only when that value is -1. The
    /// mount effect level is updated only when a mount is present and the character is not
    /// bouncing, climbing or accelerating.
    /// </summary>
    private void SetRunType(TrackChunkInfo info=null)
    {
        if (info == null || info.runType == TrackChunk.TypeRun.Default)
        {
            characterModelCtrl.aniControl.SetInteger("runType", equipId + 1);
            character.isJumpLock = false;
        }
        else
        {
            characterModelCtrl.aniControl.SetInteger("runType", (int)info.runType);
            character.isJumpLock = (int)info.runType == -1;
        }
        
        if (shipsContrl.isHaveDriver && !character.isBounce && !character.isClimp&&!character.isAcc)
        {
            shipsContrl.driverModelCtrl.ShowEffectLevel(info==null||info.runType==TrackChunk.TypeRun.Default);
        }
    }

    /// <summary>
    /// Only in game: resynchronises equipment, wing and health with the new weapon and returns to
    /// the default run type. The Run animation restarts unless the animator is standing or in the
    /// DeadWait state, so a dead or idle player is not set running.
    /// </summary>
    private void OnPickUpEquipmentEvent(object sender, UGameEvent evt)
    {
        if (GameHelper.isGame)
        {
            equipId = shipsContrl.GetWeaponId();
            characterModelCtrl.PutOnEquipInGame(true);

            characterModelCtrl.ShowWing(DataController.s_isShowWing);

            character.healthy.Init();
            SetRunType(null);

            if (!characterModelCtrl.aniControl.animator.GetBool("isStand") && !characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName("DeadWait"))
            {
                OnAnimatorPlay(this, AnimatorEventType.Run, 0);
            }
        }
    }

    private void OnPetLevelEvent(object sender, UGameEvent evt)
    {
        // Ids of 50 or more are shifted down by 50 before the pet is created, so 53 becomes 3 and
        // 12 stays 12.
        shipsContrl.petId = UGameDataManager.getVali(GameData.Pet_Id);

        if (shipsContrl.petId >= (int)ItemIDCustom.Pet)
            shipsContrl.petId -= (int)ItemIDCustom.Pet;

        shipsContrl.createPet();
        shipsContrl.InitSkillPrefab();
    }

    private void OnMountChangeEvent(object sender, UGameEvent evt)
    {
        // Ids of 8001 or more are shifted down by 8001, so 8003 becomes 2; the mount UI is shown
        // only if createDriver actually produced a mount.
        shipsContrl.driverId = UGameDataManager.getVali(GameData.Driver_Id);
        if (shipsContrl.driverId >= (int)ItemIDCustom.Mount)
            shipsContrl.driverId -= (int)ItemIDCustom.Mount;
        shipsContrl.createDriver();
        shipsContrl.InitSkillPrefab();
        if (Instance.shipsContrl.isHaveDriver)
        {
            Instance.ShowMountUI();
        }
        LevelModelManager.Instance.AdjustCameraAuto(true);
    }
    #region  Start
   

    public override void Init()
    {
        base.Init();
       

        // Seeds prePosition so that the first UpdateRunTime compares against the spawn point.
        prePosition = trans.position;

        // Falls back to this object's transform so that shot spawning always has a point to use.
        if (sendShotTrans == null)
        {
            sendShotTrans = this.transform;
        }
    }
    #endregion
    public static PlayerControl Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not run yet; returns null if no object
            // named "Player" exists.
            if (instance == null)
            {
                if (GameObject.Find("Player"))
                    instance = GameObject.Find("Player").GetComponent<PlayerControl>();
            }
            return instance;
        }
    }
    void OnDrawGizmos()
    {
        // Draws the fall-check ray in the editor, starting 1.5 units behind and 1 unit above the
        // character and pointing down for fallDis.
        Vector3 tempStart = transform.position - transform.forward * 1.5f + transform.up;
        Gizmos.color = Color.red;
        Gizmos.DrawRay(tempStart, -transform.up * fallDis);
    }

    void OnEnable()
    {
        // Paired with the removeListener in OnDisable so that weapon changes re-dress the model
        // only while this component is enabled.
        UGameDataManager.addListener(GameData.Weapon_Id, OnUpgradeEquip);
        UGameDataManager.addListener(GameData.Pet_Id, OnPetLevelEvent);
        UGameDataManager.addListener(GameData.Driver_Id, OnMountChangeEvent);
    }

    void OnDisable()
    {
        UGameDataManager.removeListener(GameData.Weapon_Id, OnUpgradeEquip);
        UGameDataManager.removeListener(GameData.Pet_Id, OnPetLevelEvent);
        UGameDataManager.removeListener(GameData.Driver_Id, OnMountChangeEvent);
        // Disabling also stops the speed particle and releases every resource held by
        // UResourceManager.
        StopSpeedParticle();

        UResourceManager.ReleaseAll();
    }

    private void OnUpgradeEquip(object sender, UGameEvent evt)
    {
        equipId = shipsContrl.GetWeaponId();
        characterModelCtrl.PutOnEquipInGame(true);
    }

    /// <summary>
    /// Returns whether a relay is allowed right now: the runner must be able to jump and must not
    /// be in the Resurrection state. With flag false this only checks; with true it swaps to the
    /// current role and plays the relay effect.
    /// </summary>
    public bool PlayerRelay(bool flag)
    {
        if (running.canJump() && !characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName("Resurrection"))
        {
            if (flag)
            {
                shipsContrl.Relay(UGameDataManager.getVali(GameData.Role_Id));
                StartCoroutine("RelayCoroutine");
            }
            return true;
        }
        else
            return false;
    }

    private IEnumerator RelayCoroutine()
    {
        // Waits one frame so that shipsContrl.Relay has taken effect before the Resurrection
        // animation and the effect start.
        yield return 1;
        OnAnimatorPlay(this, AnimatorEventType.Resurrection, 0);

        GameObject go = Instantiate(deathGoonEffectPrefab);
        go.transform.parent = trans;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = new Vector3(90, -180, 0);
        Destroy(go, 2f);
    }
    #region UpdateLate
    /// <summary>
    /// Only in Running or LevelComplete. While the mouse is held, the model turns toward the touch
    /// point projected 20 units in front of the main camera. During a tutorial with input enabled,
    /// speed eases toward zero with a factor of 5 * deltaTime, about 0.083 per frame at 60 fps.
    /// </summary>
    public override void UpdateLate()
    {
        if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
        {
            if (isMouseDown)
            {
                if (curPlayerModelHelper != null)
                {
                    touchTargetPos.x = Input.mousePosition.x;
                    touchTargetPos.y = Input.mousePosition.y;
                    touchTargetPos.z = 20;
                    if (Cam == null) Cam = Camera.main;
                    curPlayerModelHelper.UpdateModelRot(Cam.ScreenToWorldPoint(touchTargetPos));
                }
            }

            if (tutorialManager.isTutorial && tutorialManager.isEnableInput)
            {
                currentSpeed = Mathf.Lerp(currentSpeed, 0, 5 * Time.deltaTime);
            }

            if (characterState != null)
            {
                characterState.UpdateLate();
            }

        }
    }

    public override void changeTargetTrackId(int trackId)
    {
        character.trackId = trackId;
    }
    
    /// <summary>
    /// Same-lane requests are ignored; otherwise the lane id changes at once and shiftSpeed is
    /// raised to turnSpeed for 0.2 seconds so the sideways move is quicker.
    /// </summary>
    public override void MoveToTargetTrack(int targetTrackId,float turnSpeed=15)
    {
        HowinLog.Log("MoveToTargetTrack:" + targetTrackId + ", " + character.trackId);
        if (targetTrackId == character.trackId)
            return;

        character.trackId = targetTrackId;

        StartCoroutine("doMoveToTargetTrack", turnSpeed);
    }

    private bool isTurning;
    private float shiftSpeedBeforeTurn;

    private IEnumerator doMoveToTargetTrack(float turnSpeed)
    {
        // Saves the shift speed from before the turn so it can be put back after the 0.2 second
        // wait; a turn that starts while another is on keeps the speed the first one saved.
        if (!isTurning)
            shiftSpeedBeforeTurn = characterState.shiftSpeed;
        isTurning = true;
        characterState.shiftSpeed = turnSpeed;
        yield return new WaitForSeconds(0.2f);
        characterState.shiftSpeed = shiftSpeedBeforeTurn;
        isTurning = false;
    }
    #endregion

    /// <summary>
    /// Drains the mount only outside tutorials and only while a mount exists; when GetHurt reports
    /// zero blood the mount is hidden.
    /// </summary>
    public void UpdateDriver(float blood)
    {
        if (shipsContrl.isHaveDriver
            && !tutorialManager.isTutorial)
        {
            if (healthDriver.GetHurt(blood))
            {
            }
            else
            {
                //载具损坏
                shipsContrl.HideDriver();
            }
        }
    }

    public void UpdateDriverRoll()
    {
        UpdateDriver(speedGasolineRoll);
    }

    #region update
    void Update()
    {

        // All per-frame play logic runs only in Running or LevelComplete; any other state goes to
        // the death and pause branch below.
        if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
        {
            if (!isinit)
            {
                initPlayer();
            }
            //复活无敌状态处理
            if (character.isResurrect)
            {
                // Works in two phases because isResurrect is set before the animator enters
                // Resurrection: first wait for the state to start, then wait for it to end before
                // giving control back.
                if (!isResurrectAnimPlaying)
                {
                    if (characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName("Resurrection"))
                    {
                        isResurrectAnimPlaying = true;
                    }
                }
                else
                {
                    if (!characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName("Resurrection"))
                    {
                        //移到路上的时候重新设置run状态
                        RestRun();
                        //角色复活动画播放完了
                        character.isResurrect = false;
                        shipsContrl.healthy.HasHit(2f);
                        EnableInput = true;
                    }
                }
            }

            // Input is read only when every gate allows it and the character is not on a road
            // spline; the editor uses the debug keys instead of touch controls.
            if (EnableInput
                && !isRoadSpline
                && characterState.canControl
                && character.isCanControl)
            {
                if (Application.isEditor)
                {
                    HandleDebugControls();
                }
                else
                {
                    HandleControls();
                }
            }

            // Movement and track tracking are skipped on road splines, but run time, character
            // data and smoke still update every frame.
            if (characterState != null && !isRoadSpline)
            {
                characterState.Move();
                UpdatePlayerTrackInfo();

                UpdatePlayerRunning();
            }
            UpdateRunTime();
            UpdateCharacterData();

            if (!isRoadSpline)
            {
                fixOutRoad();
            }

            SetVisibleRunSmoke(true);
            UpdateDriver(Time.deltaTime * speedGasoline);

            // The model animation speeds up by playerSpeedMultiple only while the speed-up is
            // active and the current state is tagged Run; otherwise it plays at normal speed.
            characterModelCtrl.SetSpeed((character.isSpeedUp && characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsTag("Run"))?skillControl.playerSpeedMultiple:1);
        }
        else
        {
            // Outside play, a dead player keeps falling, IfDeath counts toward GameOver and the
            // foot smoke is hidden.
            if (Master.GameState == GameState.Die)
            {
                if (characterState != null && !isRoadSpline)
                {
                    characterState.DeadFall();
                }
            }

            IfDeath(IfDie);
            SetVisibleRunSmoke(false);

            // Editor shortcut: Escape revives a dead player while paused, but only outside real
            // game mode.
            if (Application.isEditor && Master.GameState == GameState.Pause)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (!GameHelper.isGame && IfDie)
                        Resurrection(true, true);
                }
            }
        }
    }

    /// <summary>
    /// Smoke shows only when grounded and moving: not jumping, bouncing, falling or auto-moving,
    /// and with a nonzero current speed.
    /// </summary>
    private void SetVisibleRunSmoke(bool isVisible)
    {
        if(runSmoke)
        {
            runSmoke.SetActive(isVisible && !character.isJump && !character.isBounce && !character.isFall && !character.IsAutoMove && currentSpeed != 0);
        }
    }
    #endregion

    #region 暂停动画
    /// <summary>
    /// 暂停播放动画
    /// </summary>
    public void PauseAnimator() {
        // Freezes character, pet and mount animation only in Pause, and not while the YiJiBiSha
        // skill runs or the player is dead, so those animations keep playing.
        if (Master.GameState == GameState.Pause && !GameControl.instance.skillInf.IsYiJiBiSha()&&IfDie!=true)
        {
            if (characterModelCtrl != null && characterModelCtrl.aniControl != null)
            {
                characterModelCtrl.aniControl.Speed = 0;
            }
            if (shipsContrl.petModelCtrl != null && shipsContrl.petModelCtrl.aniControl != null)
            {
                shipsContrl.petModelCtrl.aniControl.Speed = 0;
            }
            if (shipsContrl.driverModelCtrl != null && shipsContrl.driverModelCtrl.aniControl != null)
            {
                shipsContrl.driverModelCtrl.aniControl.Speed = 0;
            }
        }
    }

    /// <summary>
    /// 还原动画播放速度
    /// </summary>
	public void ResumeAnimator() {
        // Restores normal speed on all three animators, but only once the state has left Pause.
        if (Master.GameState != GameState.Pause)
        {
            if (characterModelCtrl != null && characterModelCtrl.aniControl != null)
            {
                characterModelCtrl.aniControl.Speed = 1;
            }
            if (shipsContrl.petModelCtrl != null && shipsContrl.petModelCtrl.aniControl != null)
            {
                shipsContrl.petModelCtrl.aniControl.Speed = 1;
            }
            if (shipsContrl.driverModelCtrl != null && shipsContrl.driverModelCtrl.aniControl != null)
            {
                shipsContrl.driverModelCtrl.aniControl.Speed = 1;
            }
        }
	}
    #endregion

    /// <summary>
    /// Returns early without a current ground. The node index and distance into the segment come
    /// from the spline runner or from the straight runner, and the move direction and segment
    /// length are taken to a neighbouring node. Forward runs use index + 1; reverse runs use index
    /// - 1 on straight runs and the index + 1 node with a flipped direction on splines, so those
    /// neighbouring nodes must exist.
    /// </summary>
    void UpdatePlayerTrackInfo()
    {
        if (GroundManager.instance.curGround == null) return;

        trackNodes = GroundManager.instance.curGround.trackNode;

        if (playerTrackInfo == null)
            playerTrackInfo = new EnemyTrackInfo();

        if (IsSplineRun())
        {
            splineTrackInfo = splineRun.trackInfo;
            playerTrackInfo.trackPoint.curIndex = splineTrackInfo.wayPointIndex;
            playerTrackInfo.trackPoint.deltaDistance = splineTrackInfo.deltaDistance;
        }
        else
        {
            trackInfo = running.curTrackInfo;
            playerTrackInfo.trackPoint.curIndex = trackInfo.id;
            // Distance into the segment is the segment length times the fraction travelled: a 10
            // unit segment at percent 0.3 gives 3.
            playerTrackInfo.trackPoint.deltaDistance = running.GetGroundDistance(trackNodes, trackInfo.id) * trackInfo.percent;
        }

        playerTrackInfo.curGround = GroundManager.instance.curGround;
        playerTrackInfo.curGroundNodes = trackNodes;

        playerTrackInfo.start = playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex].position;
        if (GroundManager.Instance.isReverse)
        {
            if (IsSplineRun())
            {
                playerTrackInfo.moveDir = (playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex].position
                    - playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex + 1].position).normalized;
                playerTrackInfo.wayPointDis
                    = Vector3.Distance(playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex].position,
                    playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex + 1].position);
            }
            else
            {
                playerTrackInfo.moveDir = (playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex - 1].position
                    - playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex].position).normalized;
                playerTrackInfo.wayPointDis
                    = Vector3.Distance(playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex].position,
                    playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex - 1].position);
            }
        }
        else
        {
            playerTrackInfo.moveDir = (playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex + 1].position
                - playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex].position).normalized;
            playerTrackInfo.wayPointDis
                = Vector3.Distance(playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex].position,
                playerTrackInfo.curGroundNodes[playerTrackInfo.trackPoint.curIndex + 1].position);
        }
    }

    /// <summary>
    /// Always 1, so RunScore grows by the same amount as RunDistance.
    /// </summary>
    public float GetRunScoreMultiple()
    {
        return 1f;
    }

    public bool HasScoreMultiple()
    {
        // True while pipe-running, accelerating or bouncing.
        return (isPipeRun || character.isAcc)
            || character.isBounce;
    }

    
    /// <summary>
    /// Chunk lists are indexed by curRoadID - 1, so road ids start at 1. Each chunk fires once, the
    /// first frame the player's node index reaches its id; isUsed marks it. If several fire in one
    /// pass, the last one sets the run type and speed.
    /// </summary>
    void UpdatePlayerRunning()
    {
        // 切换track间隔类型
        tempCurGround = GroundManager.instance.curGround;
        if (tempCurGround != null && tempCurGround.trackChunks != null)
        {
            //间隔间进行的切换
            isPrePipeRun = isPipeRun;

            tempCurChunkInfo = tempCurGround.trackChunks[tempCurGround.curRoadID - 1];
            for (int i = 0; i < tempCurChunkInfo.Length; i++)
            {
                if (playerTrackInfo.trackPoint.curIndex >= tempCurChunkInfo[i].id && !tempCurChunkInfo[i].isUsed)
                {
                    tempCurChunkInfo[i].isUsed = true;

                    isPipeRun = tempCurChunkInfo[i].runType == TrackChunk.TypeRun.PipeRun;
                    SetRunType(tempCurChunkInfo[i]);
                    // Pipe chunks use the ground's pipeMoveSpeed and every other chunk uses
                    // moveSpeed.
                    SetMoveSpeed(tempCurChunkInfo[i].runType == TrackChunk.TypeRun.PipeRun ? tempCurGround.pipeMoveSpeed : tempCurGround.moveSpeed);
                }
            }
            //自动加速过程中切换技能时判定无用解决方法------------------------------------------------
            if (!isPrePipeRun && isPipeRun)
            {
                isPipeRun = false;
                // The large wing effect plays on the frame a pipe run starts, and the normal
                // effect on the frame it ends.
                characterModelCtrl.ShowWingBigEffect();
                isPipeRun = true;
            }
            else if (isPrePipeRun && !isPipeRun)
            {
                characterModelCtrl.ShowWingNormalEffect();
            }
        }

        #region 设置钢管粒子
        if (pipeEffect != null)
        {
            // Sparks show only during a pipe run with feet on the pipe and no mount; SetActive is
            // called only when the wanted state differs from the current one.
            bool b = isPipeRun 
                && !character.isJump
                && !character.isFall 
                && !character.isFly 
                && !character.isBounce 
                && !character.isShiftMove 
                && !character.isClimp
                && !shipsContrl.isHaveDriver
                ;
            if (pipeEffect.activeSelf != b)
                pipeEffect.SetActive(b);
        }
        // The camera's acceleration particle follows pipe running or the isDriverTiger flag, and
        // is left alone while GameControl shows the skill acceleration effect.
        bool _isAcc = isPipeRun || character.isDriverTiger;
        if (CameraFollow.Instance.AccParticle.activeSelf != _isAcc && !GameControl.instance.isShowSkillAccEffect)
            CameraFollow.Instance.AccParticle.SetActive(_isAcc);
        #endregion
    }

    /// <summary>
    /// Only on non-spline runs: 10 seconds off the ground in a row, outside flight, climbing or
    /// auto-move, counts as a fall death and fails the level. Touching ground resets the timer.
    /// </summary>
    void fixOutRoad()
    {
        if(!IsSplineRun() && character.characterController != null)
        {
            if(!character.characterController.isGrounded && !character.isFly && !character.isClimp && !character.IsAutoMove)
            {
                outRoadTime += Time.deltaTime;
                if(outRoadTime >= 10)
                {
                    outRoadTime = 0;
                    OnDead(DeathType.掉落死亡);
                    if (LevelModelManager.Instance != null)
                    {
                        LevelModelManager.Instance.OnLevelFail();
                    }
                }
            }else 
                outRoadTime = 0;
        }
    }
    void UpdateCharacterData()
    {
        if (characterData != null)
            characterData.updateInfo();
    }

    void initPlayer()
    {
        isinit = true;
    }

    /// <summary>
    /// On the first dead frame, marks the game as over and clears the automatic revive flag, then
    /// adds frame time to DieTime. Because the 2.5 s check needs an unpaused state, GameOver waits
    /// while the game is paused.
    /// </summary>
    void IfDeath(bool enabled)
    {
        if (enabled)
        {
            if (!isGameOver)
            {
                isGameOver = true;
                isAutoResurrect = false;
            }
            DieTime += Time.deltaTime;

            if (DieTime > 2.5f && Master.GameState != GameState.Pause)
            {
                this.GameOver();
            }
        }
    }

    public bool IsPetFollowPlayer()
    {
        return shipsContrl.Pet != null;
    }

    /// <summary>
    /// 重置死亡和动画状态，轨道切换状态
    /// </summary>
    public void Reset()
    {
        // Puts the character back in the centre lane with a clean death timer, full blood, ended
        // props and a restarted runner, ready for a fresh run.
        character.Reset();

        IfDie = false;
        isGameOver = false;

        EnableInput = true;
        DieTime = 0;
        skillControl.EndAllProps();
        character.trackId = 0;
        character.healthy.ResetFlash();
        character.healthy.Init();
        running.Restart();
        RestRun();
    }

    /// <summary>
    /// 角色复活
    /// </summary>
    [ContextMenu("Resurrection")]
    public void Resurrection(bool isAddResurrectCount = true, bool isPlayer = true)
    {
        // Restores the death camera and moves the player first, so the obstacle-clearing callback
        // and the revival effect act at the new spot.
        ResumeDieCamera();
        resurrectResetPosition();
        
        if (resurrectClearObstcleEvent != null)
        {
            resurrectClearObstcleEvent(clearObstacleDistance);
            resurrectClearObstcleEvent = null;
        }

        #region 复活动画+音频
        //召唤特效
        if (deathGoonEffectPrefab != null)
        {
            GameObject go = Instantiate(deathGoonEffectPrefab);
            go.transform.parent = trans;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = new Vector3(90, -180, 0);
            Destroy(go,2f);
        }

        // The revive counter goes up only for the player's own revival; pet revivals use
        // PetResurrection and are not counted.
        if (isPlayer)
        {
            UGameDataManager.addVal(GameData.Resurrect_Count, 1);
        }
        character.healthy.gameObject.SetActive(true);

        if (isPlayer)
        {
            character.healthy.Resurrection();
        }
        else {
            character.healthy.PetResurrection();
        }
        // With a mount, the Resurrection animation is not started here.
        if (!shipsContrl.isHaveDriver)
        {
            OnResurrect();
        }
        character.isCanShift = true;
        characterState.canControl = true;
        character.isResurrect = true;
        #endregion

        shipsContrl.healthy.ResetFlash();
        isResurrectAnimPlaying = false;
        character.isRide = false;

        IfDie = false;
        isGameOver = false;
        // Input stays off until Update sees the Resurrection animation finish.
        EnableInput = false;
        DieTime = 0;

        Master.GameState = GameState.Running;

        if (MusicManager.instance != null)
            MusicManager.instance.PlayRoleAudioUI(RoleAudioClip.ResurrectedBtn);

        //角色复活时清除敌人信息
        EnemyManager.instance.ClearEnemy();

        if (shipsContrl.Pet != null)
            shipsContrl.Pet.SetActive(true);
        // The revived player starts from standstill, and enemies and the pet are reset so the
        // restart is not punished at once.
        StopRun();
        speed = 0;
    }
    /// <summary>
    /// 复活时重置位置
    /// </summary>
    private void resurrectResetPosition()
    {
        HowinLog.Log(deathType);
        // Only fall deaths and trap deaths move the player; any other death revives in place.
        if (deathType == DeathType.掉落死亡 || isDeadTrigger)
        {
            #region  更新角色的空间位置和前进方向
            TrackInfo preTrackInfo = character.GetMoveDirection(trans.position);

            Vector3 direction = Vector3.zero;
            if (preTrackInfo.direct != Vector3.zero)
            {
                direction = preTrackInfo.direct.normalized;
            }

            Vector3 currPosition = trans.position;
            Vector3 startPosition = preTrackInfo.start;
            // Projects the player onto the track line: with start (0,0,0), direction (0,0,1) and
            // position (2,5,7), v is (0,0,7) and firstPos is (0,0,7). This point is kept if the
            // raycast below misses.
            Vector3 v = Vector3.Dot((currPosition - startPosition), direction) * direction;
            Vector3 firstPos = startPosition + v;

            Vector3 targetPos = firstPos;
            if (isDeadTrigger)
            {
                //机关死亡后通过重新定义复活点复活 
                isDeadTrigger = false;
                RaycastHit hit;
                // Casts down from 100 units above the stored revival point, up to 1000 units,
                // against the ground layer only, and places the player 3 units above the hit.
                if (Physics.Raycast(resurrectPosition + Vector3.up * 100, -Vector3.up, out hit, 1000, 1 << GameControl.instance.groundLayer))
                {
                    targetPos = hit.point + Vector3.up * 3;
                }
            }
            else
            {
                //掉落山崖后角色复活 在前方30米处向下发射线来决定复活点
                RaycastHit hit;

                // For falls, the same downward probe is taken 30 units ahead along the track, so
                // the player comes back past the gap.
                if (Physics.Raycast(trans.position + direction * 30 + Vector3.up * 100, -Vector3.up, out hit, 1000, 1 << GameControl.instance.groundLayer))
                {
                    targetPos = hit.point + Vector3.up * 3;
                }
            }

            HowinLog.Log("targetPos:" + targetPos);
            #region 移动角色
            trans.position = targetPos;
            #endregion
            #endregion
            #region 如果为非变化战斗则进行轨道位置调整
            if (LevelModelManager.Instance.IsEnemyLevel() == false)
            {
                float offset = trans.position.x - trans.InverseTransformPoint(preTrackInfo.start).x;
                Vector3 d = trans.position - preTrackInfo.start;
                Vector3 n = new Vector3(preTrackInfo.direct.x, 0, preTrackInfo.direct.z);

                d.y = 0;
                float clockwise = Vector3.Cross(d, preTrackInfo.direct).y > 0 ? -1 : 1;
                // Signed sideways distance from the track line: |d| times the sine of the angle to
                // the track direction, negative when the cross product points up. A point 3 units
                // to the side with roadWidth 4 gives 3 / 2 = 1.5, truncated to lane 1; results are
                // clamped to lanes -1..1.
                offset = d.magnitude * Mathf.Sin(Vector3.Angle(d, n) * Mathf.Deg2Rad) * clockwise;

                var tid = (int)(offset / (roadWidth * 0.5f));
                character.trackId = Mathf.Clamp(tid, -1, 1);
            }
            #endregion
            // the run goes on along the road from the revive point, not from where the player died
            ResetRunning();
        }

    }

    /// <summary>
    /// Arms a trap-death revival at the position the trigger supplies.
    /// </summary>
    public void SetResurrectDistance(DeadTrigger trigger)
    {
        isDeadTrigger = true;
        resurrectPosition = trigger.GetResurrectPosition();
    }

    public void SetResurrectDistance(Transform trans)
    {
        
        // A null transform leaves any earlier revival point and flag unchanged.
        if(trans != null)
        {
            isDeadTrigger=true;
            resurrectPosition = trans.position;
        }
    }

    private bool isCanGoOn()
    {
		return characterData.isCanGoOnWhenDied ();
    }
    /// <summary>
    /// Tried in order: automatic revive, a character allowed to go on after death, then a tutorial
    /// (both count nothing). Otherwise the game pauses and LevelModelManager handles the death.
    /// </summary>
    void GameOver()
    {
        HowinLog.Log("GameOver");

        if (isAutoResurrect)
        {
            Resurrection(true);
        }
        else if (isCanGoOn())
        {
            Resurrection(false);
        }
        else if (TutorialManager.instance != null && TutorialManager.instance.isTutorial)
        {
            Resurrection(false);
        }
        else
        {
            Master.GameState = GameState.Pause;
            LevelModelManager.Instance.OnPlayerDie();
        }
    }

    void UpdateRunTime()
    {
        //如果为教学关卡 则Runtime不计
        if (TutorialManager.instance != null)
        {
            if (TutorialManager.instance.isTutorial)
                return;
        }

        //主角游戏时间
        DynamicData.RunTime += Time.deltaTime;

        //修改距离的计算方式
        if ((trans.position - prePosition).sqrMagnitude > 0.001f)
        {
            // Distance is speed times frame time truncated to two decimals: speed 12.3 at 0.016 s
            // gives 0.1968, which becomes 19 / 100 = 0.19.
            runDis = (int)(Time.deltaTime * speed*100)/100.0f;
        }
        else
        {
            runDis = 0;
        }

        //主角跑过的距离
        DynamicData.RunDistance += runDis;
        //主角赛跑的总分
        DynamicData.RunScore += runDis * GetRunScoreMultiple();

        prePosition = trans.position;
    }

    public void ResetPosition(Vector3 pos)
    {
        // Setting prePosition as well means the teleport itself is not seen as movement on the
        // next frame.
        prePosition = trans.position = pos;
    }

    #region 动画队列
    override public void OnJump()
    {
        // Jump, roll and turns are ignored while flying or falling, so no sound or animation is
        // queued then.
        if (character.isFly || character.isFall)
            return;
        //播放跳音效
        if (MusicManager.instance != null)
        {
            MusicManager.instance.PlayJump();
        }
        OnAnimatorPlay(this, AnimatorEventType.Jump, 0);
    }

    override public void OnRoll()
    {
        if (character.isFly || character.isFall)
            return;
        //播放滑音效
        if (MusicManager.instance != null)
            MusicManager.instance.PlaySlide();
        OnAnimatorPlay(this, AnimatorEventType.Roll, 0);
    }

    public override void OnTurnLeft(bool isTurnBack)
    {
        if (character.isFly || character.isFall)
            return;
        //播放转向声音
        if (MusicManager.instance != null)
            MusicManager.instance.PlayShift();
        // Animation parameter 1 marks a turn back and 0 a normal turn; OnTurnRight uses the same
        // rule.
        OnAnimatorPlay(this, AnimatorEventType.Turn_Left, isTurnBack ? 1 : 0);
    }

    public override void OnTurnRight(bool isTurnBack)
    {
        if (character.isFly || character.isFall)
            return;
        //播放转向声音
        if (MusicManager.instance != null)
            MusicManager.instance.PlayShift();
        OnAnimatorPlay(this, AnimatorEventType.Turn_Right, isTurnBack ? 1 : 0);
    }

    public override void OnBounceJump(int id)
    {
        OnAnimatorPlay(this, AnimatorEventType.HighJump,id);
    }

    public override void OnJumpSpecial(int id)
    {
        OnAnimatorPlay(this, AnimatorEventType.JumpSpecail,id);
    }

    public override void ClearEnemyAndObstacle(ref float distanceClear)
    {
        // A radius of zero or less does nothing. After one clear the caller's value is set to -1
        // through the ref, so the same request cannot clear twice.
        if (distanceClear <= 0)
            return;
        Collider[] hitColliders = Physics.OverlapSphere(trans.position, distanceClear,1<<GameControl.instance.obstaceLayer);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            var c = hitColliders[i].GetComponentInParent<ObstacleComponent>();
            if (c != null)
            {
                // Obstacles are knocked away from the player: backward in run-after levels,
                // forward otherwise.
                c.OnHitFly(LevelModelManager.Instance.IsRunAfterLevel() ? (-trans.forward) : (trans.forward), trans.up);
            }
        }
        EnemyManager.instance.ClearEnemy(distanceClear);
        distanceClear = -1;
    }

    override public void OnGround()
    {
        Instance.OnAnimatorPlay(this, AnimatorEventType.Fall_To_Ground, 0);
    }

    override public void OnHurt()
    {
        //播放受伤害音效
        if (MusicManager.instance != null)
            MusicManager.instance.PlayHurt();
        //滚动时播放是为了防止滚动过程中播放受伤动画
        if (character.isRollLoop)
            return;
        Instance.OnAnimatorPlay(this, AnimatorEventType.Hurt, 0);
    }

    override public void OnFall()
    {
        // Parameter 1 tells the animators the character was already falling.
        Instance.OnAnimatorPlay(this, AnimatorEventType.Fall, character.isFall ? 1 : 0);
    }

    override public void OnDead(DeathType _deathType = DeathType.普通陆地死亡)
    {
        // The death type is stored even when mounted, so a later revival places the player by it.
        // With a mount, the death animation does not play.
        deathType = _deathType;

        if (shipsContrl.isHaveDriver)
        {
            return;
        }

        playerDead();
    }

    private void playerDead()
    {
        TutorialManager.instance.hideCurTutorialTip();

        // The float is truncated to an int, so the death animation variant is almost always 0 or
        // 1.
        Instance.OnAnimatorPlay(this, AnimatorEventType.Dead, (int)Random.Range(0f, 2f));

        if (shipsContrl.Pet != null)
            shipsContrl.Pet.SetActive(false);
    }

    override public void OnResurrect()
    {
        base.OnResurrect();
        HowinLog.Warning("OnResurrect");
        // Passes the current health value as the animation parameter.
        OnAnimatorPlay(this, AnimatorEventType.Resurrection, Healthy.instance.HealthyValue);
    }

    override public void OnDestroyObstacle(bool isHurt,bool isEffect, int trackId)
    {
        // Only obstacles broken without taking damage count toward the combo.
        if (!isHurt)
        {
            characterData.onGotComboObj(ComboType.DestroyProp);
        }

        // On low quality the combo still counts but no effect is spawned.
        if (QualityManager.isLow)
            return;

        //休闲是毁坏障碍物的特效显示
        if (destroyObsEffectPrefab != null && isEffect)
        {
            GameObject go = Instantiate(destroyObsEffectPrefab);
            go.transform.parent = CameraFollow.Instance.cam.transform;
            // The effect is placed in camera space and moved 0.5 units sideways per lane, so lane
            // -1 sits at about x -0.476 and lane 1 at about 0.524; it is removed after 0.7 s.
            go.transform.localPosition = new Vector3(0.02371121f + 0.5f * trackId, -0.2133656f, 2.079678f);
            Destroy(go, 0.7f);
        }
    }
    #endregion

    /// <summary>
    /// 开始死亡摄像机震动 在角色死亡后调用
    /// </summary>
    public void StartDieCamera()
    {
        // The DeadCameraChanger lookup is cached after the first call; without one, the mask is
        // unchanged and only the acceleration particle is turned off.
        if (deadCameraChanger == null)
            deadCameraChanger = GetComponent<DeadCameraChanger>();

        if (deadCameraChanger != null)
        {
            // Removes the enemy layer from the camera's culling mask by subtracting its bit, so
            // enemies are hidden during the death camera.
            CameraFollow.Instance.cam.cullingMask -= 1 << GameControl.instance.enemyLayer;
            deadCameraChanger.ChangeCamera();
        }
		CameraFollow.Instance.AccParticle.SetActive(false);
    }

    /// <summary>
    /// 结束死亡摄像机震动 在复活阶段调用
    /// </summary>
    public void ResumeDieCamera()
    {
        // Adds the enemy layer bit back and restores the camera; nothing changes if StartDieCamera
        // never found a DeadCameraChanger.
        if (deadCameraChanger != null)
        {
            CameraFollow.Instance.cam.cullingMask += 1 << GameControl.instance.enemyLayer;
            isRestoreLayer = true;
            deadCameraChanger.RestoreCameraParam();
        }
    }
    
    /// <summary>
    /// 角色受伤
    /// </summary>
    /// <param name="damage"></param>
    public void GetHurt(int damage)
    {
        // Damage is ignored when health is already gone or during revival. Invincibility or
        // speed-up absorbs it with no effect, and a shield is used up instead of health. Otherwise
        // OnHurtAll runs only when shipsContrl's HasHit(2f) returns true.
        if (character.healthy.HealthyValue <= 0 || character.isResurrect)
        {
            return;
        }

        if (character.isInvicinble || character.isSpeedUp)
        {

        }
        else
        {
            if (character.isShield)
            {
                skillControl.EndProp(TypeProp.护盾);
                character.healthy.HasHit(1.5f);
            }
            else if (character.healthy.HasHit(2f))
            {
                OnHurtAll(damage);
            }
        }
    }

    /// <summary>
    /// With a mount, one hit takes hurtDriver from the mount and plays the hurt animation, or hides
    /// the mount if that empties it; the character loses no blood. Without a mount, the character
    /// loses damage and is hurt or killed by the remaining health. Both paths end with the
    /// destroy-obstacle effect in lane 0.
    /// </summary>
    public void OnHurtAll(int damage)
    {
        
        if (shipsContrl.isHaveDriver)
        {
            if (healthDriver.GetHurt(hurtDriver))
            {
                //载具不损坏
                OnHurt();
            }
            else
            {
                //载具损坏
                shipsContrl.HideDriver();
            }
        }
        else
        {
            //角色血量改变
            character.healthy.LostBlood(damage);
            if (character.healthy.HealthyValue > 0)
                OnHurt();
            else
                OnDead(DeathType.普通陆地死亡);
        }
        //产生大量的毁坏障碍物
        OnDestroyObstacle(false, true, 0);
    }

    /// <summary>
    /// Sends one animation event to the character and, when they exist, the mount and pet, so all
    /// three stay in step.
    /// </summary>
    public void OnAnimatorPlay(object obj, AnimatorEventType eventType, int param = 0)
    {
        //角色动画
        characterModelCtrl.OnAnimatorPlay(obj, eventType, param);
        // 坐骑动画
        if(shipsContrl.driverModelCtrl != null)
        {
            shipsContrl.driverModelCtrl.OnAnimatorPlay(obj, eventType, param);
        }
        // 宠物动画
        if (shipsContrl.petModelCtrl != null)
        {
            shipsContrl.petModelCtrl.OnAnimatorPlay(obj, eventType, param);
        }
    }

    protected override void driverAttack()
    {
        // Builds a skill with gameSkillID 0 for the mount attack and plays the mount's Jump
        // animation only; the character's animator is not told.
        SkillV2 skill = new SkillV2();
        skill.gameSkillID = 0;
        
        GameControl.instance.skillInf.UseDriveAttack(skill);
        shipsContrl.driverModelCtrl.OnAnimatorPlay(this, AnimatorEventType.Jump, 0);
    }
}
