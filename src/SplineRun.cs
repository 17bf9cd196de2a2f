/*
 * Moves a runner along a Spline and turns swipes into jumps, rolls and lane changes. Reset binds a
 * path and places the runner at its start. Each frame Move first settles playerCtrl.speed and
 * speedMultiplier in UpdateSpeedMultiper, then MoveForward advances curDistance, works out the
 * height, sideways shift and rotation, and places the transform. MoveForward, DeadFall and the
 * swipe handlers share curDistance, height, shift and the character's flags. When curDistance
 * reaches the path's total length, GroundManager is asked to move the runner onto the next ground.
 */
using UnityEngine;

public class SplineRun : CharacterState
{
	Quaternion targetRot;
    [HideInInspector]
    public Spline spline;
	[HideInInspector]
	public float curDistance;

	[HideInInspector]
	public Transform playerTransform;

    CameraParameterRecorder recorder;

    [HideInInspector]
    public Vector3 splinePosition;
    Vector3 preSplinePosition;
    Vector3 moveDirect;
    /// <summary>
    /// Sideways offset in track units. Each frame it eases toward character.trackId, and
    /// MoveForward multiplies it by roadWidth to get the offset in world units.
    /// </summary>
    float shift;
	[HideInInspector]
	public float height;
	int jumpCount;
	public SplineTrackInfo trackInfo;
    /// <summary>
    /// Path point plus the sideways offset, before height is added. DeadFall reuses the last value,
    /// so a falling runner drops straight down where it stood.
    /// </summary>
    Vector3 shiftPoint;
    /// <summary>
    /// Smoothed tilt input, used only while playerCtrl.isBalanceShift is set.
    /// </summary>
    float curBalanceX = 0;

	[HowinInspectorLabel("人物移动时方向变化速率")]
	public float rotSpeed = 10f;

	[HideInInspector]
	public bool isInAir = false;

	public override void Init ()
	{
		base.Init ();
		character = playerCtrl.character;
        playerTransform = playerCtrl.transform;
	}

	public void Reset(Spline spline)
	{
        curDistance = 0;
        isInAir = false;
        // Starting the shift at the current lane means a runner entering a new path does not slide
        // in from the centre.
        shift = character.trackId;
        this.spline = spline;
        spline.Init();
        if (character.isFall)
        {
            character.isFall = false;
            playerCtrl.OnFall();
        }
        trackInfo = spline.GetPointAtDistance(curDistance);
		// The height is measured from the path's first point, so a runner that arrives in the air
		// keeps its height and then falls or follows its jump.
		height = playerTransform.position.y - trackInfo.position.y;
        if (character.isJump&&character.jumpTime>0)
        {
            // MoveForward below adds one frame back to jumpTime when the runner is not rolling, so
            // this step leaves the jump arc where it was instead of skipping a frame.
            character.jumpTime -= Time.deltaTime;
            if (character.jumpTime < 0)
                character.jumpTime = 0;
        }
        MoveForward();
        if (playerCtrl.shipsContrl.isHaveDriver)
        {
            playerCtrl.shipsContrl.driverModelCtrl.transform.localRotation = Quaternion.identity;
        }
		HowinLog.Log("height:" + height + " jumpTime:" + character.jumpTime);
    }

    /// <summary>
    /// The runner's place on the path as a track position: the waypoint passed and the part of the
    /// way to the next one.
    /// </summary>
    public TrackInfo curTrackInfo
    {
        // Before Reset has bound a path this returns an empty TrackInfo and does not sample
        // anything.
        get { return spline == null || trackInfo == null ? new TrackInfo() : GetTrackInfo(spline, trackInfo); }
    }

    /// <summary>A point of a path as a track position: the waypoint passed, the point, and the part of the way to the next waypoint.</summary>
    public TrackInfo GetTrackInfo(Spline path, SplineTrackInfo point)
    {
        TrackInfo info = new TrackInfo();
        info.id = point.wayPointIndex;
        info.position = point.position;
        float length = GetGroundDistance(path.nodes, info.id);
        // The fraction is the distance past the waypoint over the length of the segment. With
        // waypoints 10 apart and deltaDistance 4, percent is 0.4. At the last waypoint the length
        // is 0, so percent is 0.
        info.percent = length > 0 ? point.deltaDistance / length : 0;
        return info;
    }

    public float GetGroundDistance(Transform[] nodes, int id)
    {
        // Straight-line distance to the next node, or 0 when id is the last node.
        return id + 1 < nodes.Length ? Vector3.Distance(nodes[id].position, nodes[id + 1].position) : 0;
    }

    /// <summary>Back to the start of the path, on the ground.</summary>
    public void Restart()
    {
        curDistance = 0;
        height = 0;
        isInAir = false;
    }

    public override void Move()
    {
        UpdateSpeedMultiper();
        MoveForward();
    }

    public override void DeadFall()
    {
        // Only the height changes here, by gravity times deltaTime each frame, so the runner drops
        // at a constant rate with no forward motion.
        if (height > 0)
        {
            height -= playerCtrl.gravity * Time.deltaTime;
            if (height < 0)
            {
                height = 0;
            }
            playerCtrl.trans.position = shiftPoint + playerTransform.up * height;
        }
    }

    public override void StartAcc(float accTime, CameraParameterRecorder recorder, bool speedUp)
    {
        // The particle lasts accTime for the player and 0.7 seconds for other runners.
        if (speedUp)
            playerCtrl.showSpeedupParticle(playerCtrl.IsPlayer()?accTime:0.7f);
        character.MaxAccTime = accTime;
        character.isRoll = false;
        character.isAcc = true;
        character.isAccUp = speedUp;
        // The recorder is kept so the camera can be restored when acceleration ends, whether
        // StopAcc ends it or UpdateSpeedMultiper times it out.
        this.recorder = recorder;
        character.acceleratorTime = 0;

        playerCtrl.characterModelCtrl.ShowWingBigEffect();
        if (playerCtrl.shipsContrl.isHaveDriver)
        {
            playerCtrl.shipsContrl.driverModelCtrl.ShowEffectLevel(false);
        }
    }

    public override void StopAcc()
    {
        // Nothing happens unless acceleration is active. The steps match the timeout branch in
        // UpdateSpeedMultiper.
        if (character.isAcc)
        {
            character.isAcc = false;
            character.acceleratorTime = 0;
            if (recorder != null) recorder.RestoreCameraParam();

            playerCtrl.characterModelCtrl.ShowWingNormalEffect();
            if (playerCtrl.shipsContrl.isHaveDriver)
            {
                playerCtrl.shipsContrl.driverModelCtrl.ShowEffectLevel(true);
            }
        }
    }

    /// <summary>
    /// 速度插值钱的速度系数
    /// </summary>
    /// <param name="target"></param>
    public override void UpdateSpeedMultiper(float target=1)
    {
        // While flying the multiplier is flySpeed over currentSpeed. A currentSpeed of zero gives
        // 1, here and below, so there is never a division by zero.
        if (character.isFly)
        {

            if (playerCtrl.currentSpeed == 0f)
            {
                speedMultiplier = 1;
            }
            else
                speedMultiplier = character.flySpeed / playerCtrl.currentSpeed;
        }
        else if (character.isSpeedUp)
        {
            playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, playerCtrl.currentSpeed * playerCtrl.skillControl.playerSpeedMultiple, Time.deltaTime * character.AccSpeedDamp);
        }
        else if(character.isAcc&&!character.isBounce)
        {
            // After MaxAccTime seconds acceleration switches off. The lerp below still runs this
            // frame.
            character.acceleratorTime += Time.deltaTime;
            if (character.acceleratorTime > character.MaxAccTime)
            {
                character.acceleratorTime = 0;
                character.isAcc = false;
                if (recorder != null) recorder.RestoreCameraParam();

                playerCtrl.characterModelCtrl.ShowWingNormalEffect();
                if (playerCtrl.shipsContrl.isHaveDriver)
                {
                    playerCtrl.shipsContrl.driverModelCtrl.ShowEffectLevel(true);
                }
            }
            if (character.isAccUp)
            {
                // isAccUp pulls speed toward MaxSpeed, otherwise toward MinSpeed, at the rate
                // AccSpeedDamp. With speed 12 and currentSpeed 10 the multiplier is 1.2.
                playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, character.MaxSpeed, Time.deltaTime * character.AccSpeedDamp);
            }
            else
            {
                playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, character.MinSpeed, Time.deltaTime * character.AccSpeedDamp);
            }
            if (playerCtrl.currentSpeed == 0f)
            {
                speedMultiplier = 1;
            }
            else
                speedMultiplier = playerCtrl.speed / playerCtrl.currentSpeed;
        }

        // This block runs after the branch above, so the multiplier it sets replaces that branch's
        // value. Outside the driver roll case, any speed above currentSpeed eases back down at the
        // rate DecSpeedDamp, and otherwise the multiplier is target.
        if (character.isRoll&&playerCtrl.shipsContrl.isHaveDriver&&playerCtrl.isAccUpRide&&!character.isAcc)
        {
            playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, character.MaxSpeed, Time.deltaTime * character.AccSpeedDamp);
            if (playerCtrl.currentSpeed == 0f)
            {
                speedMultiplier = 1;
            }
            else
                speedMultiplier = playerCtrl.speed / playerCtrl.currentSpeed;
        }
        else
        {
            if (playerCtrl.speed > playerCtrl.currentSpeed)
            {
                playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, playerCtrl.currentSpeed, Time.deltaTime * character.DecSpeedDamp);

                if (playerCtrl.currentSpeed == 0f)
                {
                    speedMultiplier = 1;
                }
                else
                    speedMultiplier = playerCtrl.speed / playerCtrl.currentSpeed;
            }
            else
                speedMultiplier = target;
        }
      
    }

    public override void UpdateLate()
    {
        base.UpdateLate();
    }
    /// <summary>
    /// 处理滑动切割后的情况
    /// </summary>
    /// <param name="swipeDir"></param>
    public override void HandleSwipe(SwipeDir swipeDir)
    {
		// In balance mode the sideways position comes from tilt, so swipes are ignored.
		if (playerCtrl.isBalanceShift)
			return;
		int bridge;

        switch (swipeDir)
        {
            case SwipeDir.Up:
                Jump();
                break;
            case SwipeDir.Down:
                Roll();
                break;
            case SwipeDir.Left:
				if (!character.IsAutoMove) {
					bridge = GetTurnChangePathState (true);

					// GetTurnChangePathState returning -1 cancels the turn. Returning 1 also moves
					// the runner one track. Any other value records only the turn input.
					if (bridge==-1)
						return;
					playerCtrl.OnTurnLeft(Mathf.FloorToInt (character.trackId) == -1);
					if (bridge==1)
					    character.ChangeTrack (-1);
					character.SetTurnInput (TurnDir.Left);
					character.isShiftMove = true;
				}
                break;
            case SwipeDir.Right:
				if (!character.IsAutoMove) {
					bridge = GetTurnChangePathState (false);
					if (bridge==-1)
						return;
					playerCtrl.OnTurnRight(Mathf.FloorToInt (character.trackId) == 1);
					if (bridge==1)
					    character.ChangeTrack (1);
					character.SetTurnInput (TurnDir.Right);
					character.isShiftMove = true;
				}
                break;
        }
    }

    public override Vector3 GetMoveDirect()
    {
        return spline.GetForward(curDistance,spline.lengthTotal);
    }

    public override void BounceToPosition(Vector3 start, Vector3 target, float speedX, float gravity, CameraParameterRecorder recorder,TriggerResultData.TypeAnimation animationType, float distanceClear)
    {
    }

    private void MoveForward()
    {
		// Distance grows by deltaTime × currentSpeed × speedMultiplier. For example, 0.02 × 10 ×
		// 1.2 = 0.24 units.
		curDistance += Time.deltaTime * playerCtrl.currentSpeed * speedMultiplier;

            // Rolling is checked first, and canRoll does not rule out jumping, so a roll in
            // mid-air drops the height at a constant rate and clears isJump on landing.
            if (character.isRoll)
            {
                if (height > 0)
                {
                    height -= playerCtrl.gravity * Time.deltaTime;

                    if (height < 0)
                    {
                        height = 0;
                        character.isJump = false;
                    }
                }
            }
            else if (character.isJump)
            {
                character.jumpTime += Time.deltaTime;
                // Height follows v·t − ½·g·t². With verticalSpeed 10 and gravity 20, t = 0.5 gives
                // 2.5, and t = 1 gives 0, which triggers OnGround.
                height = playerCtrl.verticalSpeed * character.jumpTime
                    - 0.5f * playerCtrl.gravity
                    * character.jumpTime * character.jumpTime;
                if (height <= 0)
                {
                    if (character.isJump)
                        playerCtrl.OnGround();
                }
                jumpCount++;
            }
            else if (character.isFly)
            {
                height = character.flyHeight;
            }
        else
        {
            // With no jump, roll or flight, any height left over falls away at a constant rate.
            // Landing from isInAir is reported once.
            if (height > 0)
			{
                height -= playerCtrl.gravity * Time.deltaTime;
                if (height < 0)
				{
					height = 0;
				}
            }
            if (isInAir&& height <= 0)
            {
                isInAir = false;
                playerCtrl.OnGround();
            }
        }
        trackInfo = spline.GetPointAtDistance(curDistance);
		splinePosition = trackInfo.position;
        moveDirect = splinePosition - preSplinePosition;
        if (moveDirect != Vector3.zero)
        {
            targetRot = Quaternion.LookRotation(GroundManager.Instance.isReverse ? -moveDirect : moveDirect);
        }
        else
        {
            targetRot = Quaternion.identity;
        }

        // The factor is deltaTime × 6. At 0.02 s a shift of 0 heading to track 1 becomes 0.12.
        shift = Mathf.Lerp(shift, character.trackId, Time.deltaTime * 6);

        // Once the shift is within 0.01 of the track it snaps onto the track exactly and the lane
        // change ends.
        if (character.isShiftMove && Mathf.Abs(shift - character.trackId) < 0.01f)
        {
            character.isShiftMove = false;
            shift = character.trackId;
        }
        if (playerCtrl.isBalanceShift)
        {
            // Accelerometer x is doubled. If it reads exactly 0 the Horizontal axis is used
            // instead, so tilt and keys both steer. The result is smoothed, then scaled by 1.5
            // road widths.
            float curBalance = Input.acceleration.x*2;
            if (curBalance == 0)
                curBalance = Input.GetAxis("Horizontal");
            curBalanceX = Mathf.Lerp(curBalanceX, curBalance, Time.deltaTime * 10);
            shiftPoint = splinePosition + playerTransform.right * playerCtrl.roadWidth * 1.5f * curBalanceX;
        }
        else
        {
            shiftPoint = splinePosition + playerTransform.right * shift * playerCtrl.roadWidth;
        }

        // Landing clears the jump, bounce and fly states together, before the position is written.
        if (height <= 0)
        {
            height = 0;
            if (character.isJump)
            {
                character.isJump = false;
            }
            character.isBounce = false;
            character.isFly = false;
        }
        playerCtrl.trans.position = shiftPoint + playerTransform.up * height;
        targetRot = spline.GetQuaternionAtDistance(curDistance);
        // The rotation eases toward the path's own rotation at this distance, at rotSpeed per
        // second.
        Self.rotation = Quaternion.Lerp(Self.rotation, targetRot, rotSpeed * Time.deltaTime);

        if (playerCtrl.IsPlayer())
            CheckGroundPath();

        // At the end of the path control passes to GroundManager. preSplinePosition is updated
        // afterwards, for the next direction sample.
        if (curDistance >= spline.lengthTotal)
        {
            GroundManager.instance.ChangeCurGroundFromSpline(playerCtrl);
        }
        preSplinePosition = splinePosition;
    }

    private void Jump()
    {
        if (canJump())
        {
            character.isJump = true;
            character.isRoll = false;
            character.jumpTime = 0;
            jumpCount = 0;

            playerCtrl.OnJump();
            
            // The camera target's height and the runner's height at take-off are stored on
            // character.
            character.jump_y = CameraFollow.Instance.target.position.y;
            CameraFollow.Instance.SetSlopeCamera();
            character.cur_y = Self.position.y;
        }
    }

    public bool canJump()
    {
        // Jumping is refused while already jumping, flying, bouncing, falling, climbing, riding or
        // in a roll loop. Rolling does not block it, and Jump clears isRoll.
        return !character.isJump && !character.isFly && !character.isBounce && !character.isDriverTiger 
            && !character.isClimp && !character.isFall && !character.isRollLoop;
    }

    bool canRoll()
    {
        return !character.isRoll && !character.isFly && !character.isBounce && !character.isDriverTiger 
            && !character.isClimp && !character.isFall && !character.isRollLoop;
    }

    private void Roll()
    {
        if (canRoll())
        {
            // rollTime starts at MaxRollTime. With a driver the speed-up particle also runs for
            // MaxRollTime.
            character.rollTime = character.MaxRollTime;
            if (playerCtrl.shipsContrl.isHaveDriver)
            {
                playerCtrl.showSpeedupParticle(character.MaxRollTime);
                playerCtrl.shipsContrl.driverModelCtrl.OnAnimatorPlay(playerCtrl, AnimatorEventType.Roll);
                if (playerCtrl is PlayerControl)
                {
                    (playerCtrl as PlayerControl).UpdateDriverRoll();
                }
            }
            else
            {
                playerCtrl.OnRoll();
            }
            character.isRoll = true;
        }
    }

    /// <summary>
    /// 处理暴击
    /// </summary>
    public override void HandleCriticalHit()
    {
    }

    /// <summary>
    /// 处理双击
    /// </summary>
    public override void HandleDoubleTap()
    {
    }
}
