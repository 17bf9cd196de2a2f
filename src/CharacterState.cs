/*
 * Abstract base for the character's movement states, attached alongside the Character,
 * CharacterController and CharacterControl components that Awake caches. Subclasses override the
 * empty virtual hooks for moving, falling, acceleration, bouncing and input, while the base keeps
 * the shared static speed multiplier and counts down rolls. CheckGroundPath casts down to find
 * which road path the ground under the character belongs to, and when that path differs from the
 * current road it tells GroundManager to reset the road, the track id and the character state.
 * GetTurnChangePathState casts down one road width to the side to decide whether a turn moves onto
 * the next path. Init must run before either check, because it sets Self.
 */
using UnityEngine;

public abstract class CharacterState : MonoBehaviour
{
	[HideInInspector]
	public Transform Self;

	[HideInInspector]
	public Character character;

	[HideInInspector]
	public CharacterController characterController;

	[HowinInspectorLabel("换道速度")]
	public float shiftSpeed = 20;

	/// <summary>
	/// Static, so every state shares one value; GameControl.Start resets it to 1 before the level
	/// runs.
	/// </summary>
	public static float speedMultiplier;//速度倍数

	protected CharacterControl playerCtrl;

	protected int groundLayer;

	protected float distanceClear = -1;
	
	[HideInInspector]
	public bool canControl = true;

	/// <summary>
	/// Self is not set here, so Init must still be called before CheckGroundPath or
	/// GetTurnChangePathState use it.
	/// </summary>
	public void Awake()
	{
		character = GetComponent<Character>();
		characterController = GetComponent<CharacterController>();
		playerCtrl = GetComponent<CharacterControl>();
		groundLayer = LayerMask.NameToLayer("Ground");
	}

	public virtual void Init()
	{
		Self = transform;
	}

	public virtual void Move()
	{}

	public virtual void DeadFall()
	{}

	public virtual void StartAcc(float accTime, CameraParameterRecorder recorder, bool speedUp)
	{}

	public virtual void StopAcc()
	{}

	public virtual void BounceToPosition(Vector3 start, Vector3 target, float speedX, float gravity, CameraParameterRecorder recorder, TriggerResultData.TypeAnimation animationType, float distanceClear)
	{}

	public virtual void HandleCriticalHit()
	{}

	public virtual void HandleDoubleTap()
	{}

	public virtual void HandleSwipe(SwipeDir swipeDir)
	{}

	/// <summary>
	/// Counts rollTime down by frame time and ends the roll once it goes below zero; with rollTime
	/// 0.01 and a 0.016 s frame the roll ends on that frame.
	/// </summary>
	public virtual void UpdateLate()
	{
		if (character.isRoll)
		{
			character.rollTime -= Time.deltaTime;
			if (character.rollTime < 0)
			{
				character.isRoll = false;
			}
		}
	}

	public virtual Vector3 GetMoveDirect()
	{
		return Vector3.forward;
	}

	/// <summary>
	/// Lerp with t = deltaTime closes only a small fraction of the gap each frame: at 60 fps, going
	/// from 1 toward 2 gives about 1.0167 after one frame. While flying, the target argument is
	/// ignored and flySpeedMultiplier is used.
	/// </summary>
	public virtual void UpdateSpeedMultiper(float target = 1.0f)
	{
		if (character.isFly)
		{
			speedMultiplier = Mathf.Lerp(speedMultiplier, character.flySpeedMultiplier, Time.deltaTime);
		}
		else
		{
			speedMultiplier = Mathf.Lerp(speedMultiplier, target, Time.deltaTime);
		}
	}

	public virtual bool PauseActiveModifiers
	{
		get { return false; }
	}

	#region 			检测玩家当前路径ID
	/// <summary>
	/// Scratch fields shared by CheckGroundPath and GetTurnChangePathState; each call overwrites
	/// them.
	/// </summary>
	Vector3 rayOrigin;
	int pathId;
	float groundHeight;
	/// <summary>
	/// Acts only when the current ground has more than one track node and the character is not
	/// bouncing, falling or flying; during a lane shift it returns early unless ignoreShift is
	/// true.
	/// </summary>
	public void CheckGroundPath(bool ignoreShift = false)
	{
		if (GroundManager.instance.curGround.trackNodes.Length > 1 &&
			!character.isBounce && !character.isFall && !character.isFly)
		{
			if (!ignoreShift && character.isShiftMove) return;

			rayOrigin = Self.position + Self.up;
			RaycastHit hit;
			//由于Raycast射线长度为10，射线起始坐标在Player抬起1个单位，所以最大y值在Player下面9个单位
			if (Physics.Raycast(rayOrigin, -Self.up, out hit, 10, 1 << groundLayer))
			{
				// A hit on the cached collider means the path is already known; GetPathId stores
				// each newly examined collider as curCollider.
				if (hit.collider != playerCtrl.curCollider)
				{
					if (GroundManager.instance.curGround != hit.collider.GetComponentInParent<Ground>())
						return;
					pathId = GetPathId(hit.collider);
					if (pathId == -1) return;//不存在于当前的道路组当中
					if (GroundManager.instance.curGround.curRoadID != pathId)
					{
						// Order matters: the road is reset first, then the track id from the probe
						// point, then the state change using the waypoint index of the hit point.
						GroundManager.instance.curGround.Reset(pathId);
						ResetTrackId(rayOrigin);
						GroundManager.instance.ChangeCharaterState(GroundManager.instance.curGround.GetWaypointIndex(hit.point));
					}
				}
			}
		}
		//如果只有一条道路，将当前的GameObject碰撞缓存至为null
		else if (GroundManager.instance.curGround.trackNodes.Length == 1 && playerCtrl.curCollider != null)
		{
			playerCtrl.curCollider = null;
		}
	}

	/// <summary>
	/// 获取路径ID
	/// </summary>
	/// <param name="collider"></param>
	/// <returns></returns>
	public int GetPathId(Collider collider)
	{
		try
		{
			// The collider is cached before its id is worked out, so a collider that yields -1 is
			// still cached and is not examined again by CheckGroundPath until a different one is
			// hit.
			playerCtrl.curCollider = collider;

			BuildPathSelect pathSelect = collider.GetComponent<BuildPathSelect>();
			//如果该建筑下面有一个bulidpathselect组件就直接返回他里面的pathID的值，如果 0 就是返回当前road号，如果不等于0返回 pathID
			if (pathSelect != null)	return pathSelect.pathId == 0 ? GroundManager.instance.curGround.roadID : pathSelect.pathId;
			//不存在于当前的道路组当中
			if (collider.GetComponent<MeshFilter>() == null || collider.GetComponent<MeshFilter>().mesh.uv.Length == 0 ||
				collider.GetComponentInParent<ObstacleComponent>() != null)
				return -1;
			// The id comes from the grandparent's name with "track" removed, so "track3" gives 3;
			// a name that does not parse throws, and the catch below returns -1.
			return int.Parse(collider.transform.parent.parent.name.Replace("track", ""));
		}
		catch
		{
			HowinLog.Error("路径检测错误，跳过检测，装饰物(" + GetBuildName(collider.transform) + ")做道路时未指明路径");
			return -1;
		}
	}

	string GetBuildName(Transform trans)
	{
		// Walks up the hierarchy and returns the name of the first transform whose parent has a
		// BuildGroup component, or an empty string if none does.
		for (; trans.parent != null; trans = trans.parent)
		{
			if(trans.parent.GetComponent<BuildGroup>())
			{
				return trans.name;
			}
		}
		return "";
	}

	/// <summary>
	/// 重新确定Trackid
	/// </summary>
	public void ResetTrackId(Vector3 position)
	{
		// The track id is recomputed from the probe position and the direction the character
		// reports for it.
		TrackInfo trackInfo = character.GetMoveDirection(position);
		GroundManager.instance.curGround.ResetTrackID(position, trackInfo);
	}

	/// <summary>
	/// 获取转弯时，Player是否会转换至当前路径状态：转换路径返回0，拒绝转换或未检测到道路返回-1，
	/// 其余情况（包括水管轨道）返回1
	/// </summary>
	/// <param name="isLeft">向左转弯</param>
	/// <returns></returns>
	public int GetTurnChangePathState(bool isLeft)
	{
		//水管道路，转弯不会转换路径
		if (GroundManager.instance.curGround.pipeType == PipeRoadType.Pipe || character.isBounce)
			return 1;

		// Only PlayerControl characters probe; every other controller gets 1.
		if (playerCtrl is PlayerControl)
		{
			//缓慢转弯的时候，检测点需要高于地面
			groundHeight = 0;
			if (!character.isFall && !character.isFly && !character.isJump)
			{
				RaycastHit hit;
				if (Physics.Raycast(Self.position + Self.up, -Self.up, out hit, 10, 1 << groundLayer))
				{
					// groundHeight is how far the ground lies below the character along its up axis.
					// The side probe then starts 1 - groundHeight above the character, which is one
					// unit above that ground: a character 0.5 above the ground gets groundHeight 0.5
					// and a start point 0.5 above itself.
					groundHeight = Vector3.Dot(-Self.up, hit.point - Self.position);
				}
			}

			// The probe moves one roadWidth to the right, or to the left when isLeft is true.
			rayOrigin = Self.position + Self.right * playerCtrl.roadWidth * (isLeft ? -1 : 1) + Self.up * (1 - groundHeight);
			RaycastHit hit1;
			if (Physics.Raycast(rayOrigin, -Self.up, out hit1, 3, 1 << groundLayer))
			{
				//存在检测到前一条路
				if (playerCtrl.curCollider == hit1.collider) return 1;

				pathId = GetPathId(hit1.collider);
				if (pathId == -1) return 1;//不存在于当前的道路组当中

				// HalfOpen ground accepts the new path and returns 0 after resetting it, Open
				// ground refuses it with -1, and any other pipe type reaches the final return -1.
				if (GroundManager.instance.curGround.pipeType == PipeRoadType.HalfOpen)
				{
					//决定路径转换
					if (GroundManager.instance.curGround.curRoadID != pathId)
					{
						GroundManager.instance.curGround.Reset(pathId);
						ResetTrackId(rayOrigin);
						return 0;
					}
					else return 1;
				}
				else if (GroundManager.instance.curGround.pipeType == PipeRoadType.Open)
				{
					//拒绝路径转换
					if (GroundManager.instance.curGround.curRoadID != pathId)
						return -1;
					else return 1;
				}
			}
			//什么都没检测到
			return -1;
		}
		else return 1;
	}
	#endregion

	//是否是玩家角色，并且不可能没有积分倍率，所以不触发
	public bool IsPlayerScoreMultipleOver()
	{
		//如果是玩家的话，并且没有积分倍率，不触发
		return GameHelper.isGame && playerCtrl is PlayerControl && !(playerCtrl as PlayerControl).HasScoreMultiple();
	}
}
