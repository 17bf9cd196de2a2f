/*
 * Holds one player character's state flags and tuning values, and offers small helpers that other
 * components call. Inspector attributes group the flags into running states and game parameters.
 * Reset clears the movement flags but leaves the others as they are, including invincible, shield,
 * magnet, double coin, ride, music and speed-up. Lane changes keep trackId within -1..1. Direction
 * lookups go to GroundManager together with the owning CharacterControl.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class Character : MonoBehaviour
{
	public CharacterControl playerCtrl;
	[HideInInspector]
	public CharacterController characterController;
	public SkillControl skillCtrl;
	[HideInInspector]
	public TurnDir turnInput;
	[HideInInspector]
	public float y;
	public Healthy healthy;
	[HideInInspector]
	public int trackId;
    //实际上玩家表现的状态
    [HowinInspectorBoxStart(true)]
	[HowinInspectorLabel("无敌中")]
	[HowinInspectorTag("游戏运行中状态")]
    public bool isInvicinble = false;
	[HowinInspectorLabel("加速中")]
	public bool isAcc = false;
	[HowinInspectorLabel("加速的速度提升中")]
	public bool isAccUp = false;
	[HowinInspectorLabel("无限生命")]
    public bool HPUnlimited = false;
	[HowinInspectorLabel("变大中")]
    public bool isGrowUp = false;
	[HowinInspectorLabel("护盾中")]
	public bool isShield = false;
	[HowinInspectorLabel("吸金币中")]
	public bool isMagnet = false;
	[HowinInspectorLabel("双倍金币中")]
    public bool isDoubleCoin = false;
	[HowinInspectorLabel("音乐技能中")]
    public bool isMusic = false;
	[HowinInspectorLabel("骑坐骑中")]
    public bool isRide = false;
	[HowinInspectorLabel("爬墙中")]
    public bool isClimp = false;
	[HowinInspectorLabel("加速中")]
    public bool isSpeedUp = false;
	[HowinInspectorLabel("可以换道")]
    public bool isCanShift = true;
	[HowinInspectorLabel("可以控制")]
    public bool isCanControl = true;
	[HowinInspectorLabel("上跳中")]
    public bool isJump = false;
	[HowinInspectorLabel("下滑中")]
    public bool isRoll = false;
	[HowinInspectorLabel("飞行中")]
    public bool isFly = false;
	[HowinInspectorLabel("下落中")]
    public bool isFall = false;
	[HowinInspectorLabel("弹跳中")]
    public bool isBounce = false;
	[HowinInspectorLabel("换道中")]
    public bool isShiftMove = false;
	[HowinInspectorLabel("自动移动中")]
    public bool isAutoMove = false;
	[HowinInspectorLabel("强制下滑循环中")]
    public bool isRollLoop = false;
	[HowinInspectorLabel("骑老虎中")]
    public bool isDriverTiger = false;
	[HowinInspectorLabel("允许下坐骑")]
    public bool isCanEndRide = true;
	[HowinInspectorLabel("复活中")]
    public bool isResurrect = false;
	[HowinInspectorBoxEnd]
	[HowinInspectorTag("游戏禁用状态:")]
	[HowinInspectorLabel("禁用 上跳")]
    public bool isJumpLock = false;


	//游戏参数

	[HowinInspectorBoxStart(true)]
	[HowinInspectorTag("游戏参数")]
	[HowinInspectorLabel("最大下滑时间")]
    public float MaxRollTime = 1f;
	[HideInInspector]
	public float rollTime;
	[HowinInspectorLabel("最大加速时间")]
    public float MaxAccTime = 0.6f;
	[HideInInspector]
	public float acceleratorTime;
	[HowinInspectorLabel("最大速度")]
    public float MaxSpeed = 70f;
	[HowinInspectorLabel("最小速度")]
    public float MinSpeed = 20f;
	[HowinInspectorLabel("加速时速度变化速率")]
    public float AccSpeedDamp = 5f;
	[HowinInspectorLabel("减速时速度变化速率")]
	public float DecSpeedDamp = 5f;
	[HowinInspectorLabel("吸金币距离")]
	[HowinInspectorBoxEnd]
    public float magnetDis = 25f;

	[HideInInspector]
    public float flyHeight;
	[HideInInspector]
    public float flySpeedMultiplier;
	[HideInInspector]
    public float flySpeed;
	[HideInInspector]
    public float jumpTime;
	[HideInInspector]
    public float jump_y;
	[HideInInspector]
    public float cur_y;
	/// <summary>
	/// This counter backs IsAutoMove, so several callers can ask for auto-move at once.
	/// </summary>
	private int autoMoveCount = 0;

	// Use this for initialization
	public void Start()
	{
		// These lookups replace any references assigned in the inspector.
		characterController = GetComponent<CharacterController>();
		skillCtrl = GetComponent<SkillControl>();
	}

	/// <summary>
	/// Reset also zeroes autoMoveCount, which keeps the counter in step with isAutoMove.
	/// </summary>
	public void Reset()
	{
		isClimp = false;
		isJump = false;
		isRoll = false;
		isFly = false;
		isFall = false;
		isShiftMove = false;
		isAutoMove = false;
        autoMoveCount = 0;
		isBounce = false;
		isRollLoop = false;
		isAcc = false;
		isCanShift = false;
		isResurrect = false;
		isCanShift = true;
		isCanControl = true;
    }

	public bool IsAutoMove
	{
		get
		{
			return isAutoMove;
		}
		set
		{
			// Each true must be matched by a false. For example, two true sets followed by one
			// false leave the count at 1, so isAutoMove stays true.
			if (value) autoMoveCount++;
			else
				autoMoveCount--;
			isAutoMove = autoMoveCount > 0;
        }		
	}

	public void ChangeTrack(int track)
	{
		// The track offset is relative. From trackId = 1, ChangeTrack(1) gives 2, which is clamped
		// back to 1. From -1, ChangeTrack(-2) gives -3, which is clamped to -1.
		trackId += track;
		if (trackId < -1) trackId = -1;
		else if (trackId > 1) trackId = 1;
    }

	public void SetTurnInput(TurnDir turnInput)
	{
		this.turnInput = turnInput;
    }

	public TrackInfo GetMoveDirection(Vector3 position)
	{
		// Relies on GroundManager.instance and playerCtrl being set. playerCtrl.changeCurGround is
		// passed along to the ground lookup.
		return GroundManager.instance.GetMoveDirection(position, playerCtrl.changeCurGround, playerCtrl);
    }
}
