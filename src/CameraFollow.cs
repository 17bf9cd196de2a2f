/*
 * Drives a follow camera: each LateUpdate it moves the rig toward a point behind, above and beside
 * a target transform. Distance, height, orbit angle, field of view and far clip each ease toward
 * their set values at their own damping rate. Parameter sets all pass through replaceCameraParam.
 * Init records the starting values into initParam, replaceCameraParam snapshots the live values
 * into tempParam before applying a new set, and the Restore methods feed initParam or tempParam
 * back through it. Awake must run Init before the first LateUpdate, because Init seeds the current
 * distance and height and the cached pose. While the skill shot is active, Update places and aims
 * the camera and LateUpdate returns early, so the two never both write the transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// COPY抽离用 去除伤害等相关
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;
	/// <summary>
	/// The target's own local position and rotation are eased toward targetPos and targetRot in
	/// LateUpdate, so changing targetPos moves the pivot the camera orbits.
	/// </summary>
	public Transform target;
	[HideInInspector]
	public Transform tr;
	/// <summary>
	/// Each LateUpdate, only the z roll of this transform is eased toward the target's local roll,
	/// at a rate of 3 per second.
	/// </summary>
	public Transform animTrans;
	public static CameraFollow self;
	public CameraShakeEffects cameraShake;
	public Camera cam;
	public Color fogColor;
	//玩家控制参考
	private PlayerControl player;
    public int MaxFOV = 70;
	public Transform[] collidePoints;
	/// <summary>
	/// The camera does not jump to distance, height and shiftAngle. The current values ease toward
	/// them with a lerp factor of damping times deltaTime. For example, distanceDamping 10 at 60
	/// fps gives about 0.167 per frame, so a 6-unit gap shrinks to about 5 in one frame. A factor
	/// of 1 or more snaps at once.
	/// </summary>
	public float distance = 10;
	public float height = 5.0f;
	public float shiftAngle = 0;
	public float heightDamping = 2;
	public float shiftDamping = 3;
	public float distanceDamping = 10;
	public bool isFollowTarget = true;
	public float lerpDamping = 1f;
	public bool isAutoRotate = true;
	
	[HideInInspector]
	public CameraParam initParam;
	
	[HideInInspector]
	public CameraParam tempParam = null;
	private CameraParam targetparam = null;
	
	
	public Vector3 targetPos;
	public Vector3 targetRot;
	public float targetPosDamping;
	public float targetRotDamping;
	public float fieldOfViewDamping;
	public float farDamping;
	public float fieldOfView;
	public float farClipPlane;
	
	private Vector3 lookPosition = Vector3.zero;
	//控制是否需要跟随
	private bool Enable = true;
	
	private Vector3 pre_pos;
	private Vector3 targetFollowDelta = new Vector3(0,5,-2);

    public CameraUpDownEffect upDownEffect;

	[HideInInspector]
	public bool isCameraRecorderChange;
	
	/// <summary>
	/// Called after the camera is placed each LateUpdate, and cleared once it returns true, so it
	/// keeps running until it reports it is done.
	/// </summary>
	public CallBack_Bool_V cameraSplineEvt;
	public string accParticleName = "CameraAccEffect";
	public CameraBlur BlurEffect;
	
	/// <summary>
	/// 开启脉冲
	/// </summary>
	/// <param name="dis"></param>
	/// <param name="range"></param>
	/// <param name="color"></param>
	/// <param name="lerpTime"></param>
	public void OpenCameraBlur(float dis, float range, Color color,float lerpTime)
	{
		if(BlurEffect!=null)
		{
			// StopHighJumpEffect turns BlurEffect off when the speed particle is showing, so it
			// has to run before the blur is enabled and reinitialised here.
			StopHighJumpEffect();
			BlurEffect.enabled = true;
			BlurEffect.Reset();
			BlurEffect.Init(dis,range,color,lerpTime);
		}
	}
	
	/// <summary>
	/// 停止高速度的显示
	/// </summary>
	public void StopHighJumpEffect()
	{
		// AccParticle stays null until LoadResource runs a frame after Awake. The blur is closed
		// only when the particle was actually active.
		if(AccParticle != null && AccParticle.activeSelf)
		{
			AccParticle.SetActive(false);
			//这里同时终止脉冲效果
			CloseCameraBlur();
		}
	}
	
	/// <summary>
	/// 关闭脉冲
	/// </summary>
	public void CloseCameraBlur()
	{
		if( BlurEffect != null)
			BlurEffect.enabled = false;
	}
	
	/// <summary>
	/// 替换摄影机参数
	/// </summary>
	/// <param name="param">Parameter.</param>
	/// <param name="isReplace">If set to <c>true</c> is replace.</param>
	public void replaceCameraParam(CameraParam param,bool isReplace = true)
	{
		// These damping copies into initParam happen even when isReplace is false, so later
		// restores of initParam keep these rates.
		targetparam = param;
		
		initParam.targetPosDamping = targetparam.targetPosDamping;
		initParam.targetRotDamping = targetparam.targetRotDamping;
		
		initParam.shiftDamping = targetparam.shiftDamping;
		initParam.distanceDamping = targetparam.distanceDamping;
		initParam.heightDamping = targetparam.heightDamping;
		
		initParam.fieldOfViewDamping = targetparam.fieldOfViewDamping;
		initParam.farDamping = targetparam.farDamping;
		
		
		if(isReplace)
		{

			if(tempParam == null)
				tempParam = new CameraParam();
			
			// Reference check: passing tempParam itself applies the snapshot without first
			// overwriting it with the live values.
			if(param != tempParam)
			{
				tempParam.distance = distance;
				tempParam.height = height;
				tempParam.shiftAngle = shiftAngle;
				tempParam.distanceDamping = distanceDamping;
				tempParam.shiftDamping = shiftDamping;
				tempParam.isFollowTarget= isFollowTarget;
				tempParam.heightDamping= heightDamping;
				tempParam.lerpDamping= lerpDamping;
				tempParam.isAutoRotate = isAutoRotate;
				// The camera's current field of view and far clip are recorded rather than the
				// goal fields, so a snapshot taken mid-blend stores the in-between values.
				tempParam.fieldOfView = cam.fieldOfView;
				tempParam.farClipPlane = cam.farClipPlane;
				
				tempParam.targetPos = target.localPosition;
				tempParam.targetRot = target.localEulerAngles;
				tempParam.targetPosDamping = targetPosDamping;
				tempParam.targetRotDamping = targetRotDamping;
				tempParam.fieldOfViewDamping = fieldOfViewDamping;
				tempParam.farDamping = farDamping;
			}
			
			// Going from not following to following sets isResetPos. LateUpdate then rebuilds the
			// current distance, height and shift from where the camera really is, so the blend
			// starts from the present position.
			if(!isFollowTarget && targetparam.isFollowTarget)
			{
				isResetPos = true;
			}
			
			distance = targetparam.distance;
			height = targetparam.height;
			shiftAngle = targetparam.shiftAngle;
			isFollowTarget = targetparam.isFollowTarget;
			lerpDamping = targetparam.lerpDamping;
			isAutoRotate = targetparam.isAutoRotate;
			fieldOfView = targetparam.fieldOfView;
			farClipPlane = targetparam.farClipPlane;
			
			targetPos=targetparam.targetPos;
			targetRot = targetparam.targetRot;
			targetPosDamping = targetparam.targetPosDamping;
			targetRotDamping = targetparam.targetRotDamping;
			fieldOfViewDamping = targetparam.fieldOfViewDamping;
			farDamping = targetparam.farDamping;
			distanceDamping = targetparam.distanceDamping ;
			shiftDamping = targetparam.shiftDamping ; 
			heightDamping = targetparam.heightDamping ; 

			
		}
	}
	
	public void RestoreCameraParam(CameraParam param,bool restoreDamping)
	{
		// Both branches use initParam's values. With restoreDamping set, they take the damping
		// rates from param. Either way the call goes through replaceCameraParam, which first
		// snapshots the current state into tempParam.
		if(restoreDamping)
		{
			CameraParam useParam = new CameraParam();
			useParam.Clone(initParam);
			useParam.shiftDamping = param.shiftDamping;
			useParam.heightDamping = param.heightDamping;
			useParam.distanceDamping = param.distanceDamping;
			useParam.targetPosDamping = param.targetPosDamping;
			useParam.targetRotDamping = param.targetRotDamping;
			useParam.fieldOfViewDamping = param.fieldOfViewDamping;
			useParam.farDamping = param.farDamping;
			replaceCameraParam(useParam);
		}
		else
		{
			replaceCameraParam(initParam);
		}
	}
	
	/// <summary>
	/// 返回之前的最近一次摄像机设置
	/// </summary>
	public void  RestoreTempCameraParam()
	{
		// A clone is applied, not tempParam itself, so replaceCameraParam first snapshots the live
		// state into tempParam. A second call therefore returns to the state that was showing
		// before the first call.
		if(tempParam!=null && isCameraRecorderChange)
		{
			CameraParam useParam = new CameraParam();
			useParam.Clone(tempParam);
			useParam.shiftDamping = tempParam.shiftDamping;
			useParam.heightDamping = tempParam.heightDamping;
			useParam.distanceDamping = tempParam.distanceDamping;
			useParam.targetPosDamping = tempParam.targetPosDamping;
			useParam.targetRotDamping = tempParam.targetRotDamping;
			useParam.fieldOfViewDamping = tempParam.fieldOfViewDamping;
			useParam.farDamping = tempParam.farDamping;
			replaceCameraParam(useParam);
		}
		else
			replaceCameraParam(initParam);
	}
	
	// Use this for initialization
	void Awake()
	{
        Instance = this;
		// Init reads cam.fieldOfView and cam.farClipPlane, so cam must be found before Init runs.
		cam=GetComponentInChildren<Camera>();
        cameraShake = GetComponent<CameraShakeEffects>();
		tr=transform;
		
		// Fallback lookup by hierarchy path. If nothing exists at that path, Find returns null and
		// reading transform throws.
		if(target==null)
			target = GameObject.Find("Player/cameraTarget").transform;

        Init(true);
        InitPrefab();
    }

    public void InitPrefab()
    {
        StartCoroutine("LoadResource");
    }

    IEnumerator LoadResource()
    {
        // Waits one frame before loading, so AccParticle is null during the first frame.
        // StartSpeedEffect needs it to exist by the time it is called.
        yield return 1;

        GameObject JiaSuPrefabObj = Resources.Load<GameObject>("Prefab/" + accParticleName);
        if (JiaSuPrefabObj)
        {
            AccParticle = Instantiate(JiaSuPrefabObj);
            // Parented to the camera with an identity local transform, so the particle moves and
            // turns with the view.
            AccParticle.transform.parent = cam.transform;
            AccParticle.transform.localPosition = Vector3.zero;
            AccParticle.transform.localRotation = Quaternion.identity;
            AccParticle.transform.localScale = Vector3.one;
            AccParticle.SetActive(false);
        }
    }

	/// <summary>
	/// 初始化摄像机参数
	/// </summary>
	/// <param name="isImmediately">是否立即放到跟随位置</param>
	public void Init(bool isImmediately)
	{
		if(isImmediately)
		{
			// Snapping sets the current values equal to the goals and places the camera along
			// world -Z and up, not along the target's axes. For example, a target at (0,0,0) with
			// distance 10 and height 5 puts the camera at (0,5,-10).
			currentDistance = distance;
			currentHeight = height;
			currentRotationAngle = 0;
			currentShift = 0;
			disMulti = 1f;
			heightMulti = 1f;
			targetHeightMulti = targetDisMulti = 1f;
			isResetPos = false;
			target.localPosition = targetPos;
			target.localEulerAngles = targetRot;
			
			Vector3 startPos = target.position;
			startPos -= Vector3.forward * currentDistance;
			startPos = new Vector3(startPos.x, target.position.y + currentHeight, startPos.z);
			tr.position = startPos;
			pre_pos = target.position;
		}
		
		if(initParam == null)
		{
			initParam = new CameraParam();
		}
		
		// The damping fields of initParam are not written here; they are filled only by
		// replaceCameraParam.
		initParam.distance = distance;
		initParam.height = height;
		initParam.shiftAngle = shiftAngle;
		initParam.distanceDamping = distanceDamping;
		initParam.shiftDamping = shiftDamping;
		initParam.isFollowTarget = isFollowTarget;
		initParam.heightDamping = heightDamping;
		initParam.lerpDamping = lerpDamping;
		initParam.isAutoRotate = isAutoRotate;
		initParam.fieldOfView = cam.fieldOfView;
		initParam.farClipPlane = cam.farClipPlane;
		initParam.targetPos = targetPos;
		initParam.targetRot = targetRot;
		
		targetparam = new CameraParam();
		targetparam.Clone(initParam);
		
		// initParam already read the camera's previous field of view and far clip above, so the
		// baseline holds those values and not the fieldOfView and farClipPlane fields applied
		// here.
		cam.fieldOfView = fieldOfView;
		cam.farClipPlane = farClipPlane;
		
		// Seeds the cached pose from the real transform, so the first rotation lerp starts from
		// where the camera is.
		curCameraPos = tr.position;
		curCameraRot = tr.rotation;
	}
	
	void Update()
	{
        upDownEffect.Update();

		if( GameControl.instance.skillInf.IsYiJiBiSha() )
		{
			// During the skill shot the camera takes the position the skill supplies. It looks at
			// a point raised along the player's up axis, with that axis as the camera's up.
			transform.position = GameControl.instance.skillInf.GetYiJiBiShaCameraPos();
			transform.LookAt( PlayerControl.Instance.trans.position + PlayerControl.Instance.trans.up * GameControl.instance.skillInf.GetYiJiBiShaLookHeight(),PlayerControl.Instance.trans.up);
		}
	}
	
	void LateUpdate()
	{
		//没有获准使用跟随控制
		if(!Enable)
			return;
		
		//增加技能的大招控制
		if(GameControl.instance.skillInf.IsYiJiBiSha())
		{
			return;
		}
		
		//没有目标 直接退出
		if(!target)
			return;
 		
 		//根据辅助点更新
 		if(player == null)
 			player = PlayerControl.Instance;
 		
 		// The multipliers ease at 3 per second. In Fly and Acc modes, UpdateMultiper later this
 		// frame sets disMulti and heightMulti directly instead of easing toward the targets.
 		heightMulti = Mathf.Lerp(heightMulti,targetHeightMulti,Time.deltaTime*3);
 		disMulti = Mathf.Lerp(disMulti,targetDisMulti,Time.deltaTime*3);
 		
		// The target's local pose is held still while closeTarget is set or while the character is
		// climbing.
		if(!closeTarget && !PlayerControl.Instance.character.isClimp)
		{
			target.localPosition = Vector3.Lerp(target.localPosition,targetPos,targetPosDamping*Time.deltaTime);
			target.localRotation = Quaternion.Lerp(target.localRotation,Quaternion.Euler(targetRot),targetRotDamping * Time.deltaTime);
		}
		
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,shiftAngle,shiftDamping*Time.deltaTime);
		
		if(isResetPos)
		{
			//重置点
			isResetPos = false;
			// The camera-to-target vector is projected onto the orbit-rotated forward, the up and
			// the right axes, giving values that rebuild the current position. For example, with
			// the target at the origin, identity axes, angle 0 and the camera at (2,5,-10):
			// distance is 10, height 5 and shift 2. Placing with these gives (2,5,-10) again.
			currentDistance = Vector3.Dot(Quaternion.AngleAxis(currentRotationAngle, target.up) * target.forward, target.position - tr.position);
			currentHeight = Vector3.Dot(-target.up , target.position  - tr.position); 
			currentShift = Vector3.Dot(-target.right , target.position - tr.position);
		}
		
		// Any sideways shift left from a reset decays to zero, and it uses heightDamping as its
		// rate.
		currentShift = Mathf.Lerp(currentShift, 0, heightDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, height * heightMulti, heightDamping * Time.deltaTime);
        currentDistance = Mathf.Lerp(currentDistance, distance * disMulti, distanceDamping * Time.deltaTime);

        templookRot = Quaternion.identity;

        cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, fieldOfView , fieldOfViewDamping*Time.deltaTime);
        cam.farClipPlane = Mathf.Lerp(cam.farClipPlane, farClipPlane , farDamping*Time.deltaTime);

        temppos = target.position;

        temptargetPos = temppos;
        // The camera sits behind the target's forward axis turned by the orbit angle around its up
        // axis. For example, with an angle of 90 the rotated forward becomes the target's right,
        // so the camera sits on the target's left side.
        temptargetPos -= Quaternion.AngleAxis(currentRotationAngle, target.up) * target.forward * currentDistance;
        temptargetPos += target.up * currentHeight;
        temptargetPos += target.right * currentShift;

        if (isFollowTarget)
        {
            curCameraPos = temptargetPos;
            // The shake offset is added only while following; otherwise curCameraPos keeps its
            // previous value.
            curCameraPos += shakeOffset;
        }

        if (isAutoRotate)
        {
            // While following, the look rotation uses the target's up axis, so the camera rolls
            // with the target; otherwise it uses world up. The rotation eases at 10 per second.
            templookRot = Quaternion.LookRotation(temppos - (curCameraPos),isFollowTarget ? target.up : Vector3.up);
            curCameraRot = Quaternion.Lerp(curCameraRot ,templookRot , Time.deltaTime*10);
        }else
        {
            curCameraPos = tr.TransformPoint(new Vector3(tr.InverseTransformPoint(temppos).x,tr.InverseTransformPoint(curCameraPos).y,tr.InverseTransformPoint(curCameraPos).z));
        }

        if (isStartCamera)
        {
            // Intro blend: the position moves linearly from the captured start pose to the live
            // follow pose by elapsed over total time. For example, with a total of 2 s, after 0.5
            // s it is a quarter of the way. The result is written back to curCameraRot so
            // auto-rotation carries on from it.
            if (curStartCameraTime < totalStartCameraTime)
            {
                curStartCameraTime += Time.deltaTime;
                if (curStartCameraTime >= totalStartCameraTime)
                {
                    curStartCameraTime = totalStartCameraTime;
                    isStartCamera = false;
                }
                tr.position = Vector3.Lerp(startCameraPos, curCameraPos, curStartCameraTime / totalStartCameraTime);
                Quaternion finalDir = Quaternion.Lerp(startCameraRot, curCameraRot, curStartCameraTime / totalStartCameraTime);
                tr.rotation = Quaternion.Lerp(tr.rotation, finalDir, Time.deltaTime * 10);
                curCameraRot = tr.rotation;
            }
        }
        else
        {
            tr.position = curCameraPos;
            tr.rotation = curCameraRot;
        }

        UpdateMultiper();
        UpdatelerpDamping();

        camAngle = animTrans.localRotation.eulerAngles;
		camAngle.z = target.localRotation.eulerAngles.z;
		animTrans.localRotation = Quaternion.Lerp(animTrans.localRotation,Quaternion.Euler(camAngle),Time.deltaTime*3);

		if(cameraSplineEvt != null)
		{
            if(cameraSplineEvt())
			    cameraSplineEvt = null;
		}
	}
	
	/// <summary>
	/// 设置摄像机参数
	/// </summary>
	public void SetCameraParam(Camera camera)
	{
		// Copies the clear flags, culling mask, far clip and field of view onto another camera, so
		// it renders like this one.
		camera.clearFlags = cam.clearFlags;
		camera.cullingMask = cam.cullingMask;
		camera.farClipPlane = cam.farClipPlane;
		camera.fieldOfView = cam.fieldOfView;
	}
	
	//当所有参数发生变化时
	//缩放阻尼设置 shift angle
	public void OnCameraAttriChange(float shiftAngle,float heightMulti,float distanceMulti,float lookHeight = 0)
	{
		// The orbit angle and multipliers are then eased in by LateUpdate. Setting Enable here
		// also resumes following after Disable or PlayAnimation.
		this.shiftAngle = shiftAngle;
		targetDisMulti = distanceMulti;
		targetHeightMulti = heightMulti;
		targetLookHeight = lookHeight;
		
		Enable = true;
	}
	
	/// <summary>
	/// 播放加速摄影机的粒子
	/// </summary>
	/// <param name="duration">Duration.</param>
	public void StartSpeedEffect(float duration = 1f)
	{
		// Stopping by name first keeps an earlier run from hiding the particle early, so each call
		// restarts the full duration.
		StopCoroutine("SpeedEffect");
		StartCoroutine("SpeedEffect",duration);
	}
	
	private IEnumerator SpeedEffect(float duration)
	{
		AccParticle.SetActive(true);
		yield return new WaitForSeconds(duration);
		AccParticle.SetActive(false);
	}
	
	//更新参数比例
	void UpdateMultiper()
	{
		//飞行模式
		if(Master.gameMode == GameMode.Fly)
		{

			//距离和高度插值改变
			uptime+=Time.deltaTime * 0.1f;
			// uptime is capped at 0.5 and grows at 0.1 per second, so the sine goes from 0 to 1
			// over five seconds. That takes disMulti from 0.7 to 1.1; at uptime 0.25 it is about
			// 0.98.
			uptime = Mathf.Min(uptime,0.5f);
			
			//高度和视野插值系数
			disMulti = 0.7f + Mathf.Sin(uptime*Mathf.PI)*0.4f;
			heightMulti = 0.7f;
		}else if(Master.gameMode == GameMode.Acc)
		{
			//高速模式
			disMulti = 1f;
			heightMulti = 1f;
		}
	}
	
	void UpdatelerpDamping()
	{
	}
	
	/// <summary>
	/// 反向摄影机的朝向
	/// </summary>
	/// <param name="rot">目标朝向</param>
	private IEnumerator SmoothToPosition(Quaternion rot)
	{
		var mtime = Time.time;
		// Turns at most one degree per frame for three seconds, so at 60 fps it covers up to about
		// 180 degrees.
		while(Time.time < (mtime + 3f))
		{
			tr.rotation = Quaternion.RotateTowards(tr.rotation,rot ,1f);
			yield return 1;
		}
	}
	
	
	public void PlayAnimation(AnimationClip anim)
	{
		// Following stays off until OnCameraAttriChange sets Enable again.
		Enable = false;
	}
	
	/// <summary>
	/// 设置相机状态
	/// </summary>
	/// <param name="sceneID">Scene ID.</param>
	/// <param name="delay">Delay.</param>
	
	public void SetCameraState(int sceneID,float delay = 0)
	{
		HowinLog.Warning("SetCameraState:"+delay);
	}
	
	/// <summary>
	/// 引擎镜头
	/// </summary>
	/// <param name="delay">Delay.</param>
	public void ShowFog(float delay = 0)
	{
		StartCoroutine("TweenFog",delay);
	}
	
	private IEnumerator TweenFog(float delay)
	{
		yield return new WaitForSeconds(delay);
		// The background colour is set to the fog colour, so cleared areas match the fog.
		cam.backgroundColor = fogColor;
		RenderSettings.fog = true;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogStartDistance = 120;
		// Fog start falls from 120 at 20 per second until it reaches 50, which takes about 3.5
		// seconds. The skybox is hidden once the value drops below 80, about 2 seconds in.
		while(RenderSettings.fogStartDistance > 50)
		{
			RenderSettings.fogStartDistance-=Time.deltaTime*20;
			if(RenderSettings.fogStartDistance<80)
			{
				if(skyBox != null && skyBox.activeSelf)
				{
					skyBox.SetActive(false); 
				}
			}
			yield return 1;
		}
	}
	
	public void ShowSkyBox()
	{
		StartCoroutine("TweenSkyBox");
	}
	
	private IEnumerator TweenSkyBox()
	{
		// Raises fog start from its current value back to 120 at 20 per second, showing the skybox
		// above 80. Starting from 50 this takes 3.5 seconds, and fog is turned off only once the
		// loop ends.
		while(RenderSettings.fogStartDistance < 120)
		{
			RenderSettings.fogStartDistance+=Time.deltaTime*20;
			if(RenderSettings.fogStartDistance>80 )
			{
				if(skyBox != null && !skyBox.activeSelf)
				{
					skyBox.SetActive(true);
				}
			}
			
			yield return 1;
		}
		RenderSettings.fog = false;
		
	}
	
	/// <summary>
	/// 摄影机去焦点
	/// </summary>
	public void Disable()
	{
		Enable = false;
	}
	
	public void ShakeCamera()
	{
		if(cameraShake != null)
		{
			cameraShake.LightCameraShake(0.8f);
		}
	}
	
	//敌人的振动
	public void ShakeCameraEnemy(float intensity,float length){
		if(cameraShake != null)
		{
			cameraShake.ShakeCamera(intensity,length,true);
		}
	}
	
	public void ShakeCamera(float shakeIntensity, float shakeTime)
	{
		if(cameraShake != null)
		{
			cameraShake.ShakeCamera(shakeIntensity,shakeTime,true);
		}
	}
	
	
	/// <summary>
	/// 设置起始摄像机动画
	/// </summary>
	public void SetCameraParam(float totalTime)
	{
		// Captures the current pose as the start of the intro blend, which LateUpdate then runs
		// over totalTime seconds; with no time there is no blend.
		startCameraPos = tr.position;
		startCameraRot = tr.rotation;

		//play Animation by startCameraPos
		isStartCamera = totalTime > 0;
		curStartCameraTime = 0;
		totalStartCameraTime = totalTime;
	}
	
	//摄像机镜头进入到地面事件
	public void SetSlopeCamera()
	{
		slope_start_height = PlayerControl.Instance.trans.position.y - 0.08f;
		slope_target_height = 0;
	}

	float getAngle()
	{
		return 0;
	}

	/// <summary>
	/// 播放加速的粒子脚本
	/// </summary>
	[HideInInspector]
	public GameObject AccParticle;
	/// <summary>
	/// The backdrop shown behind the one-hit-kill skill.
	/// </summary>
	public GameObject yijibishaBG;

	private bool isResetPos = false;
	/// <summary>
	/// Pose that LateUpdate builds each frame before writing it to the transform, or before
	/// blending toward it during the intro.
	/// </summary>
	private Vector3 curCameraPos;
	private Quaternion curCameraRot;
	private Vector3 shiftOffset;
	/// <summary>
	/// Added to the follow position each frame while isFollowTarget is set.
	/// </summary>
	public Vector3 shakeOffset;
	/// <summary>
	/// While set, LateUpdate stops easing the target's local pose toward targetPos and targetRot.
	/// </summary>
	public bool closeTarget = false;
	private Vector3 camAngle;
	private Quaternion templookRot;
	private Vector3 temppos;
	private Vector3 temptargetPos;
    private bool isStartCamera = false;
	private float curStartCameraTime;
    private float totalStartCameraTime;
    private Vector3 startCameraPos;
    private Quaternion startCameraRot;
    private float slope_start_height;
	private float slope_target_height;
	
	/// <summary>
	/// Live values that ease toward shift 0, height times heightMulti and distance times disMulti.
	/// They are reset by Init and rebuilt when isResetPos is set.
	/// </summary>
	private float currentShift;
	private float currentHeight;
	private float currentDistance;
	
	private float disMulti;
	private float heightMulti;
	private float targetHeightMulti;
	public float targetLookHeight;
	private float targetDisMulti;
	private float currentRotationAngle;
	private float uptime;
	private float heightVelocity;

	/// <summary>
	/// Hidden and shown by the fog and skybox fades as fog start crosses 80.
	/// </summary>
	public GameObject skyBox;
}
