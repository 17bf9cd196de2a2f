/*
 * Builds the start road from encoded segment data, creates one role per path and poses the start
 * camera for the current role. The camera can push between a role's start view and its view point,
 * or play a switch clip when another role is chosen. OnStart then drives the chosen role along its
 * curve each frame from a coroutine. When the camera clip ends, the camera is handed to
 * CameraFollow, and when the curve finishes, GameStart sets the running state, speeds and
 * interface. The arrays are indexed by the same role id, and Awake and Start must run before any
 * other method.
 */
using static GameHelper;
using MapRandom;
using RoadChunkGenerator;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartRoad : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance, so other code can reach the start road without a
    /// reference.
    /// </summary>
    public static StartRoad instance;

    public Camera startCamera;
    public SegmentGeneratorEditorBehavior segmentBehavior;
    /// <summary>
    /// Each path's children, in hierarchy order, are the curve points, and child 0 is also where
    /// that role is parented; roles, startViewPoints, viewPoints and playerShadows are indexed by
    /// the same id.
    /// </summary>
    public Transform[] playerBezierPaths;
    public Transform[] startViewPoints;
    public Transform[] viewPoints;
    public GameObject[] playerShadows;
    public float playerSpeed;

    [HideInInspector]
    public Ground ground;
    [HideInInspector]
    public GameObject[] roles;

    /// <summary>
    /// Holds the SwitchPlayer and PlayerNStartCameraAnim clips that drive startCamera.
    /// </summary>
    private Animation cameraAni;
    private int curPlayerId;
    private BezierUtil curBezier;
    /// <summary>
    /// The previous point on the curve, kept only so the role can be turned to face the way it
    /// moved.
    /// </summary>
    private Vector3 prePlayerPos;
    
    public float startCameraTime = 0.5f;
    public float gameCameraResetTime = 1;
    private System.Action onShowRoleAnimFinished;
    private System.Action handleSwitchRoleFinish;

    /// <summary>
    /// Draws every role path in red in the editor, using the path's children as points.
    /// </summary>
    public void OnDrawGizmos()
    {
        if (playerBezierPaths != null)
        {
            for (int i = 0; i < playerBezierPaths.Length; i++)
            {
                BezierUtil bezier = new BezierUtil();
                bezier.OnDrawGizmos(GetAllChilds(playerBezierPaths[i]), Color.red);
            }
        }
    }

    public void Awake()
    {
        instance = this;

        // Any earlier "model" holder under the segment is destroyed before a new one is made. The
        // segment's encodedData is turned into bytes, deserialized into a Segment and built into
        // chunks under that holder.
        if (segmentBehavior != null)
        {
            Transform model = segmentBehavior.transform.Find ("model");
            if (model)
            {
                DestroyImmediate (model.gameObject);
            }

            model = new GameObject ("model").transform;
            model.parent = segmentBehavior.transform;
            model.localPosition = Vector3.zero;
            model.localRotation = Quaternion.identity;
            model.localScale = Vector3.one;

			RoadModelConfig.CreateChunkFromSegmentGenerators((Segment)DataSerializer.Deserialize(StringUtil.DecodeFrom64ToByteArray(segmentBehavior.encodedData), SegmentFactory.Instance), segmentBehavior.transform,model);

            ground = segmentBehavior.GetComponent<Ground>();
        }
        cameraAni = startCamera.GetComponent<Animation>();
    }

    public void Start()
    {
        InitDefaultRole();
    }

    // 取得节点下面的全部子节点
    private Transform[] GetAllChilds(Transform parent)
    {
        List<Transform> list = new List<Transform>();
        // Only direct children are taken, in hierarchy order, so reordering children reshapes the
        // curve.
        int len = parent.childCount;
        for (int i = 0; i < len; i++)
        {
            list.Add(parent.GetChild(i));
        }
        return list.ToArray();
    }

    public void InitAllRoles(int defaultRoleId)
    {
        // One slot is made per path, so the number of paths sets the number of roles.
        roles = new GameObject[playerBezierPaths.Length];
        for (int i = 0; i < playerBezierPaths.Length; i++)
        {
            CreatePlayer(i);
        }
    }

    public void InitDefaultRole()
    {
        int playerId = RoleManager.instance.cur_RoleId;
        if (playerId >= (int)ItemIDCustom.Role1) //查看之前保持进入子弹大厅，id带与100的偏移量
            playerId -= (int)ItemIDCustom.Role1;
        // For example, a stored id of 102 becomes 2 and picks startViewPoints[2] and
        // playerShadows[2].
        curPlayerId = playerId;

        startCamera.transform.position = startViewPoints[curPlayerId].position;
        startCamera.transform.rotation = startViewPoints[curPlayerId].rotation;
        // The gameplay camera stays off until ShowGameCamera, and startCamera renders the
        // selection scene.
        CameraFollow.Instance.cam.enabled = false;
        PlayerControl.Instance.shipsContrl.hideShadow();

        for (int i = 0; i < playerShadows.Length; i++)
        {
            playerShadows[i].SetActive(i == curPlayerId);
        }
        this.startCamera.enabled = true;
    }

    public void RestartGame()
    {
        this.gameObject.SetActive(true);
        GroundManager.instance.Reset();

        // The role is put back on child 0 of its path with a reset local transform, the same pose
        // CreatePlayer gives it.
        roles[curPlayerId].transform.parent = playerBezierPaths[curPlayerId].GetChild(0);
        roles[curPlayerId].transform.localPosition = Vector3.zero;
        roles[curPlayerId].transform.localRotation = Quaternion.identity;
        roles[curPlayerId].transform.localScale = Vector3.one;
        roles[curPlayerId].SetActive(true);

        PlayerModelController modelCtrl = roles[curPlayerId].GetComponent<PlayerModelController>();
        if(modelCtrl != null)
        {
            modelCtrl.ShowWingNormalEffect (); //展开翅膀
            modelCtrl.PlayWeaponStand (1);
        }

        Master.GameState = GameState.Start;
        PlayerControl.Instance.Reset();

        roles[curPlayerId].SetActive(true);
        // Unlike InitDefaultRole, the camera starts at the role's view point here, not at its
        // start view.
        startCamera.transform.position = viewPoints[curPlayerId].position;
        startCamera.transform.rotation = viewPoints[curPlayerId].rotation;
        CameraFollow.Instance.cam.enabled = false;
		CameraFollow.Instance.isCameraRecorderChange = false;
        LevelModelManager.Instance.AdjustCameraAuto(true);
        PlayerControl.Instance.shipsContrl.hideShadow();
        this.startCamera.enabled = true;

        UpdateRoleSelectAnim();
    }

    public void ShowRoleAnim(bool reverse,System.Action handleFinished)
    {
        this.onShowRoleAnimFinished = handleFinished;
        // Started by name, so it could also be stopped by name.
        StartCoroutine("UpdateStartCameraPush", reverse);
    }

    private IEnumerator UpdateStartCameraPush(bool reverse)
    {
        if(reverse)
        {
            startCamera.transform.position = viewPoints[curPlayerId].position;
            startCamera.transform.rotation = viewPoints[curPlayerId].rotation;
        }
        else
        {
            startCamera.transform.position = startViewPoints[curPlayerId].position;
            startCamera.transform.rotation = startViewPoints[curPlayerId].rotation;
        }


        // The yield comes before each Lerp, and elapsed is clamped, so the last frame uses t = 1
        // exactly. With startCameraTime 0.5 and frames of 0.2, elapsed runs 0.2, 0.4, then 0.6
        // clamped to 0.5. If startCameraTime is 0, the loop never runs and the camera keeps its
        // first pose.
        float elapsed = 0;
        while (elapsed < startCameraTime)
        {
            elapsed += Time.deltaTime;
            if (elapsed > startCameraTime)
            {
                elapsed = startCameraTime;
            }
            yield return 0;

            if(reverse)
            {
                startCamera.transform.position = Vector3.Lerp(viewPoints[curPlayerId].position, startViewPoints[curPlayerId].position, elapsed / startCameraTime);
                startCamera.transform.rotation = Quaternion.Lerp(viewPoints[curPlayerId].rotation, startViewPoints[curPlayerId].rotation, elapsed / startCameraTime);
            }
            else
            {
                startCamera.transform.position = Vector3.Lerp(startViewPoints[curPlayerId].position, viewPoints[curPlayerId].position, elapsed / startCameraTime);
                startCamera.transform.rotation = Quaternion.Lerp(startViewPoints[curPlayerId].rotation, viewPoints[curPlayerId].rotation, elapsed / startCameraTime);
            }
        }

        // The callback runs before the role is shown (forward) or hidden (reverse).
        if (onShowRoleAnimFinished != null)
            onShowRoleAnimFinished();

        // 播放完毕使玩家不可见
        roles[curPlayerId].SetActive(!reverse);
        if (!reverse)
            UpdateRoleSelectAnim();
    }

    // 播放用户选择角色的动画
    private void UpdateRoleSelectAnim()
    {
        PlayerModelController modelCtrl = roles[curPlayerId].GetComponent<PlayerModelController>();
        if (modelCtrl != null)
        {
            modelCtrl.playSelectRoleAni(1);
        }
    }

    public void SwitchRole(int playerId, System.Action handleFinish)
    {
        // 处理角色ID的偏移
        if (playerId >= (int)ItemIDCustom.Role1)
            playerId -= (int)ItemIDCustom.Role1;


        // playerId is captured by the delegate after the offset is removed. curPlayerId inside it
        // is read only when it runs, so it still holds the old id until it is replaced.
        // handleFinish is called without a null check.
        roles[playerId].SetActive(false);
        handleSwitchRoleFinish = delegate()
        {
            playerShadows[curPlayerId].SetActive(false);
            playerShadows[playerId].SetActive(true);

            roles[curPlayerId].SetActive(false);
            roles[playerId].SetActive(true);
            curPlayerId = playerId;

            UpdateRoleSelectAnim();

            handleFinish();
        };
        StartCoroutine("UpdateSwitchRole", playerId);
    }

    private IEnumerator UpdateSwitchRole(int playerId)
    {
        cameraAni.Stop();
        // Each clip is named with the lower 1-based id first. A move to a higher id plays it
        // forward from time 0, and a move to a lower id plays the same clip backward from its end.
        // For example, going from id 2 to id 0 plays "SwitchPlayer1_3" at speed -1.
        if (curPlayerId < playerId)
        {
            // 播放cameraAni中的动画(由靠左到靠右)
            string clipName = "SwitchPlayer" + (curPlayerId + 1) + "_" + (playerId + 1);
            cameraAni[clipName].speed = 1;
            cameraAni[clipName].time = 0;
            cameraAni.Play(clipName);
            
        }
        else if (curPlayerId > playerId)
        {
            // 播放cameraAni中的动画(由靠右到靠左)
            string clipName = "SwitchPlayer" + (playerId + 1) + "_" + (curPlayerId + 1);
            cameraAni[clipName].speed = -1;
            cameraAni[clipName].time = cameraAni[clipName].length;
            cameraAni.Play(clipName); 
        }

        // If both ids are equal, no clip is started, so this loop ends at once and the swap runs
        // on the same frame.
        while (cameraAni.isPlaying)
        {
            yield return 0;
        }

        if(handleSwitchRoleFinish != null)
        {
            handleSwitchRoleFinish();
        }

        // 回归到 ui 摄像机拍摄的位置
        startCamera.transform.position = viewPoints[curPlayerId].position;
        startCamera.transform.rotation = viewPoints[curPlayerId].rotation;
    }

    public void OnStart()
    {
        UGameDataManager.OnStartGame();
        LevelModelManager.Instance.StartLevel();
        if(MusicManager.instance != null)
        {
            MusicManager.instance.PlayBGM1();
        }

        PlayerControl.Instance.shipsContrl.Init(roles[curPlayerId], curPlayerId);
        playerShadows[curPlayerId].SetActive(false);
        PlayerControl.Instance.shipsContrl.showShadow();

        curBezier = new BezierUtil();
        // The curve points are this role's path children, and the role starts at child 0, the
        // point it was parented to.
        curBezier.Init(GetAllChilds(playerBezierPaths[curPlayerId]), 0.1f);
        // When the curve ends, the game switches to running and the player is pushed forward by
        // the value the curve reports.
        curBezier.OnFinished(delegate(float value) {
            GameStart();
            PlayerControl.Instance.trans.position += Vector3.forward * value;
        });
        StartCoroutine("UpdateBezierLogic");
    }

    private void GameStart()
    {
        Master.GameState = GameState.Running;
        ShowGameCamera();

        //重置地块速度
        ground.moveSpeed = ground.nextGround.moveSpeed;
        PlayerControl.Instance.speed = playerSpeed;
        PlayerControl.Instance.SetMoveSpeed(ground.moveSpeed);
        //开始游戏可以使用技能
        GameControl.instance.canUseSkill = true;
        //恢复金币增益
        CharacterState.speedMultiplier = 1;
        PlayerControl.Instance.ResetRunning();
        // UpdateBezierLogic loops forever, so this by-name stop is the only thing that ends the
        // curve movement.
        StopCoroutine("UpdateBezierLogic");

        if (GameHelper.isGame) {
            GameUI.Show (true);
            if (TutorialManager.instance.isTutorial) {
                TutorialUI.Show ();
            }
        }
    }

    private IEnumerator UpdateBezierLogic()
    {
        // 初始化
        cameraAni.Stop();
        // The start clip begins one frame's time in, not at 0.
        cameraAni["Player" + (curPlayerId + 1) + "StartCameraAnim"].time = Time.deltaTime;
        cameraAni.Play("Player" + (curPlayerId + 1) + "StartCameraAnim");

        PlayerControl.Instance.characterModelCtrl.aniControl.SetInteger("runType", PlayerControl.Instance.equipId + 1);
        PlayerControl.Instance.characterModelCtrl.aniControl.playRun(PlayerControl.Instance.characterModelCtrl.GetRunType());

        prePlayerPos = curBezier.GetPointAtDistance(0);

        // 用来等待动画结束
        // 动画结束后，开始游戏切换摄像机
        bool isWaitingCameraAniPlayFinish = true;

        // Each frame passes playerSpeed × deltaTime to the curve, for example 10 × 0.02 = 0.2. The
        // role faces from the previous point to the new one.
        while (true)
        {
            Vector3 currentPlayerPos = curBezier.GetPointAtDistance(playerSpeed * Time.deltaTime);
            PlayerControl.Instance.trans.position = currentPlayerPos;
            PlayerControl.Instance.trans.rotation = Quaternion.LookRotation((currentPlayerPos - prePlayerPos).normalized, Vector3.up);
            prePlayerPos = currentPlayerPos;

            // 动画结束后，开始游戏切换摄像机
            if(isWaitingCameraAniPlayFinish && cameraAni.isPlaying==false)
            {
                isWaitingCameraAniPlayFinish = false;
                ShowGameCamera();
            }

            yield return 0;
        }

    }

    /// <summary>
    /// 切换到游戏中的摄像机
    /// </summary>
    public void ShowGameCamera()
    {
        // The gameplay camera takes startCamera's position, rotation and field of view, so the cut
        // shows no jump. It then settles over gameCameraResetTime.
        if (CameraFollow.Instance.cam.enabled == false)
        {
            CameraFollow.Instance.cam.enabled = true;
            startCamera.enabled = false;
            CameraFollow.Instance.tr.position = startCamera.transform.position;
            CameraFollow.Instance.tr.rotation = startCamera.transform.rotation;
            CameraFollow.Instance.cam.fieldOfView = startCamera.fieldOfView;
            CameraFollow.Instance.SetCameraParam(gameCameraResetTime);
        }
    }

    public void DestroyRoad()
    {
        this.gameObject.SetActive(false);
    }

    private void CreatePlayer(int playerId)
    {
        GameModelHelper tempGameModelHelper = null;
        if (GameHelper.isGame)
        {
            // If the helper is missing or isGame is false, the role is built from the shared
            // prefab plus the numbered model. Otherwise the helper loads it with id + Role1.
            tempGameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.主角);
        }
        if (tempGameModelHelper == null) {
            roles [playerId] = Instantiate (Resources.Load ("Players/Prefab/PlayerPrefab", typeof(GameObject))) as GameObject;

            GameObject obj = Instantiate (Resources.Load ("Players/Model/Player_" + (playerId + 1), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent = roles [playerId].transform;
        } else {
            ModelInfoItem tempModelInfoItem = tempGameModelHelper.loadModle (playerId + (int)ItemIDCustom.Role1);
            if (tempModelInfoItem.modelObj == null) {
                HowinLog.Error ("主角" + playerId + "加载失败！！！");
                // On a failed load the slot stays empty, and nothing after this point runs for
                // that role.
                return;
            }
            roles [playerId] = tempModelInfoItem.modelObj;
        }

        roles[playerId].transform.parent = playerBezierPaths[playerId].GetChild(0);
        roles[playerId].transform.localPosition = Vector3.zero;
        roles[playerId].transform.localRotation = Quaternion.identity;
        roles[playerId].transform.localScale = Vector3.one;
        roles[playerId].SetActive(true);

        PlayerModelController modelCtrl = roles[playerId].GetComponent<PlayerModelController>();
        if (modelCtrl != null)
		{

            modelCtrl.InitFromUI (playerId);

            modelCtrl.aniControl.InitAnimatorTrigger();

            modelCtrl.ShowWing(DataController.s_isShowWing);

            modelCtrl.ShowWingNormalEffect (); //展开翅膀
            modelCtrl.PlayWeaponStand (1);
        }
        // Every role ends inactive once it is set up. Other methods decide which role is shown.
        roles[playerId].SetActive(false);

    }
    
}
