/*
 * Shows a preview of a player, pet and driver model in a scene built lazily from a Resources
 * prefab and kept as a static singleton. Show records a video object, lays two road pieces end to
 * end and loads models for the given item IDs, with the camera and animation chosen by push type.
 * Each frame, Update tears the models down and hides the scene once that video object is inactive.
 * Otherwise it either replays a stored select animation every selectAnimInterval seconds or, when
 * none is stored, moves the container forward and leapfrogs the rear road piece past the front
 * one.
 */
using UnityEngine;
using System;

public class PreviewPushScene : MonoBehaviour
{
    /// <summary>
    /// Set on the first Show; later calls reuse and reactivate the same scene.
    /// </summary>
    public static PreviewPushScene instance;

    public Transform container;
    public Transform playerPoint;
    public Transform petPoint;
    public Transform driverPoint;

    public Transform start;
    public float moveSpeed;
    public float roadHideDistance;

    public GameObject roadPrefab;

    public GameObject playerCamera;
    public GameObject weaponCamera;
    public GameObject wingCamera;
    public GameObject petCamera;
    public GameObject driverCamera;
    public float selectAnimInterval = 8.0f;  //循环选择动作的播放间隔

    /// <summary>
    /// Watched by Update; once it is no longer active in the hierarchy, the preview shuts itself
    /// down.
    /// </summary>
    GameObject m_objVideo;
    GameObject playerModel;
    GameObject petModel;
    GameObject driverModel;
    PlayerModelController playerModelController;
    PetModelController petModelController;
    DriverModelController driverModelController;

    /// <summary>
    /// curRoad is the piece ahead and preRoad the one behind; AddNextRoad moves preRoad forward and
    /// swaps them.
    /// </summary>
    PreviewRoad curRoad;
    PreviewRoad preRoad;

    UDataType pushType;
    Action playSelectAnimEvent;  //选择播放动作循环事件
    float curInterval;   //当前动作播放间隔计时器
    int equipId;        //玩家装备ItemID，用来播放极光之力动画

    public static void Show(GameObject objVideo,int playerItemID, int petItemID, int driverItemID,UDataType pushType)
    {
        if (instance == null)
        {
            instance = Instantiate(Resources.Load<PreviewPushScene>("Preview/PreviewPushScene"));
        }

        instance.gameObject.SetActive(true);

        instance.m_objVideo = objVideo;
        // The road pair is placed before the models are loaded.
        instance.ShowRoad();
        instance.ShowModel(playerItemID, petItemID, driverItemID, pushType);
    }

    public void ShowModel(int playerItemID, int petItemID,int driverItemID,UDataType pushType)
    {
        // Clearing the old models and the stored loop first keeps a previous preview's controllers
        // and animation from carrying into the new one.
        DestroyModel();
        this.pushType = pushType;
        playSelectAnimEvent = null;
        ShowCamera(pushType);
        container.localPosition = Vector3.zero;

        //创建司机模型
        if (driverItemID > 0)
        {
            // The driver is built first because, when one is present, the player is parented to
            // the driver's seat bone.
            GameModelHelper gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.VEHICLE_DRIVER);
            ModelInfoItem info = gameModelHelper.loadModle(driverItemID);
            driverModel = info.modelObj;
            driverModel.transform.parent = driverPoint;
            driverModel.transform.localPosition = Vector3.zero;
            driverModel.transform.localRotation = Quaternion.identity;
            driverModel.transform.localScale = Vector3.one;
            driverModel.SetActive(true);
            driverModelController = driverModel.GetComponent<DriverModelController>();
            // The controller receives the item ID minus the driver base ID as its index.
            driverModelController.InitFromUI(driverItemID - (int)ItemIDCustom.VEHICLE_DRIVER);
            ParticleSystem[] particles = driverModel.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i].isPlaying)
                {
                    particles[i].Stop();
                    particles[i].Clear();
                }
                // Running systems are stopped and cleared. Their start speed and size are then
                // multiplied by the model's world x scale so the effects match its size before
                // they replay.
                particles[i].startSpeed *= driverModel.transform.lossyScale.x;
                particles[i].startSize *= driverModel.transform.lossyScale.x;
                particles[i].Play();
            }
        }

        //创建玩家模型
        if (playerItemID > 0)
        {
            GameModelHelper gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PLAYER);
            ModelInfoItem info = gameModelHelper.loadModle(playerItemID);
            playerModel = info.modelObj;
            if (driverItemID > 0)
            {
                playerModel.transform.parent = driverModelController.playerDriverBoneTrans ;
            }
            else
            {
                playerModel.transform.parent = playerPoint;
            }
            playerModel.transform.localPosition = Vector3.zero;
            playerModel.transform.localRotation = Quaternion.identity;
            playerModel.transform.localScale = Vector3.one;
            playerModel.SetActive(true);
            playerModelController = playerModel.GetComponent<PlayerModelController>();
            int index = playerItemID - (int)ItemIDCustom.PLAYER;
            playerModelController.InitFromUI(index);
            // Negative stored IDs are raised to 0, so runType below is always at least 1.
            equipId = Mathf.Max(0,UGameDataManager.getVali(GameData.Weapon_Id));   //玩家选择的极光之力，大于0表示需要播放极光动作
            if (DataController.s_isShowWing)
            {
                playerModelController.ShowWing(true);
                playerModelController.ShowWingBigEffect();
                StartSelectAnimLoop(PlayWingShow);
            }
            else if (pushType == UDataType.PLAYER_WEAPONES)
            {
                StartSelectAnimLoop(PlayRoleSelect);
            }
            else
            {
                // The gameplay animator is picked by index plus one, so index 0 loads
                // "AnimatorController/Game/Player1Game".
                playerModelController.aniControl.animator.runtimeAnimatorController = Resources.Load("AnimatorController/Game/Player" + (index + 1) + "Game") as RuntimeAnimatorController;
                playerModelController.aniControl.InitAnimatorTrigger();
                playerModelController.PutOnEquipInGame(equipId, true);
                playerModelController.aniControl.SetInteger("runType", equipId + 1);
            }

        }

        if (petItemID > 0)
        {
            GameModelHelper gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PET);
            ModelInfoItem info = gameModelHelper.loadModle(petItemID, false, "pet");
            petModel = info.modelObj;
            petModel.transform.parent = petPoint;
            petModel.transform.localPosition = Vector3.zero;
            petModel.transform.localRotation = Quaternion.identity;
            petModel.transform.localScale = Vector3.one;
            petModel.SetActive(true);
            petModelController = petModel.GetComponent<PetModelController>();
            int index = petItemID - (int)ItemIDCustom.PET;
            // Each pet index packs three levels: index 7 gives petLevel 1 and InitFromUI(2).
            petModelController.petLevel = index % 3;
            petModelController.InitFromUI(index / 3);

            // Started after the player's loop, this one replaces it, so only the pet animation
            // repeats when both are shown.
            StartSelectAnimLoop(PlayPetSelect);
        }

        // The remaining types get the driver event with 0 when a driver is present. Otherwise they
        // get 1, and the player's triggers are reset and it is set running.
        if(pushType != UDataType.PLAYER_WEAPONES && pushType != UDataType.PET_TEAM && pushType != UDataType.PLAYER_WING)
        {
            if (driverItemID > 0)
            {
                OnAnimatorPlay(AnimatorEventType.Driver, 0);
            }
            else
            {
                OnAnimatorPlay(AnimatorEventType.Driver, 1);
                if (playerModelController != null)
                {
                    playerModelController.aniControl.ResetAllTriggers();
                    playerModelController.aniControl.playRun(0);
                }
            }
        }

    }

    /// <summary>
    /// 处理摄像机显示
    /// </summary>
    public void ShowCamera(UDataType pushType)
    {
        // At most one camera stays active, and a type without a match leaves all five off.
        playerCamera.SetActive(pushType == UDataType.Player);
        weaponCamera.SetActive(pushType == UDataType.PLAYER_WEAPONES);
        wingCamera.SetActive(pushType == UDataType.PLAYER_WING);
        petCamera.SetActive(pushType == UDataType.PET_TEAM);
        driverCamera.SetActive(pushType == UDataType.DRIVER);
    }

    public void OnAnimatorPlay(AnimatorEventType eventType, int param = 0)
    {
        if (playerModelController != null)
        {
            // Each controller that exists gets the event, with no source object passed.
            playerModelController.OnAnimatorPlay(null, eventType, param);
        }
        if (driverModelController != null)
        {
            driverModelController.OnAnimatorPlay(null, eventType, param);
        }
        if (petModelController != null)
        {
            petModelController.OnAnimatorPlay(null, eventType, param);
        }
    }

    /// <summary>
    /// 创建道路
    /// </summary>
    public void ShowRoad()
    {
        if(curRoad == null)
        {
            curRoad = Instantiate(roadPrefab).GetComponent<PreviewRoad>();
            curRoad.transform.parent = transform;

            curRoad.transform.localRotation = Quaternion.identity;
        }

        if(preRoad == null)
        {
            preRoad = Instantiate(roadPrefab).GetComponent<PreviewRoad>();
            preRoad.transform.parent = transform;
            preRoad.transform.localRotation = Quaternion.identity;
        }

        //调整位置
        preRoad.transform.position = start.position - preRoad.transform.rotation * preRoad.start.localPosition;
        curRoad.transform.position = preRoad.end.position - curRoad.transform.rotation * curRoad.start.localPosition;
    }

    /// <summary>
    /// 添加下一段路
    /// </summary>
    private void AddNextRoad()
    {
        // The rear piece jumps to the front piece's end, and the names then swap so curRoad again
        // means the piece ahead.
        preRoad.transform.position = curRoad.end.position - preRoad.transform.rotation * preRoad.start.localPosition;
        PreviewRoad temp = preRoad;
        preRoad = curRoad;
        curRoad = temp;
    }

    /// <summary>
    /// 开始执行动作
    /// </summary>
    private void StartSelectAnimLoop(Action handleSelect)
    {
        // The action plays immediately and the timer resets, so the first replay comes a full
        // interval later.
        handleSelect();
        curInterval = 0;
        playSelectAnimEvent = handleSelect;
    }

    private void PlayRoleSelect()
    {
        playerModelController.playSelectRoleAni(equipId);
    }

    private void PlayPetSelect()
    {
        petModelController.playIdleAni();
    }

    private void PlayWingShow()
    {
        playerModelController.PlayWingShowAni(equipId);
    }

    // Update is called once per frame
    void Update()
    {
        // Disabling the scene stops Update until Show reactivates it.
        if (!m_objVideo.activeInHierarchy)
        {
            DestroyModel();
            this.gameObject.SetActive(false);
        }
        else
        {
            if(playSelectAnimEvent != null)
            {
                if(curInterval < selectAnimInterval)
                {
                    curInterval += Time.deltaTime;
                    // On reaching the interval the timer goes back to 0, so time past the interval
                    // is dropped.
                    if(curInterval >= selectAnimInterval)
                    {
                        curInterval = 0;
                        playSelectAnimEvent();
                    }
                }
            }
            else
            {
                // Only previews without a select loop scroll.
                container.transform.position += Vector3.forward * moveSpeed * Time.deltaTime;

                // For pieces 50 units long along Z from z 0 with roadHideDistance 10, preRoad
                // moves from 0–50 to 100–150 once the container passes z 60, and the next swap
                // comes at 110; at most one swap happens per frame.
                if (container.transform.position.z - curRoad.start.position.z >= roadHideDistance)
                {
                    AddNextRoad();
                }
            }
        }
    }

    private void DestroyModel()
    {
        // Unity's object check also treats destroyed objects as missing, and clearing the
        // controllers makes OnAnimatorPlay skip them.
        if (playerModel)
        {
            Destroy(playerModel);
            playerModel = null;
            playerModelController = null;
        }
        if (petModel)
        {
            Destroy(petModel);
            petModel = null;
            petModelController = null;
        }
        if (driverModel)
        {
            Destroy(driverModel);
            driverModel = null;
            driverModelController = null;
        }
    }
}
