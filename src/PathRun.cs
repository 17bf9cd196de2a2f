/*
 * Character state that carries the character along a spline set up by a PlebObstacle. Reset
 * initializes the state, loads the spline from the obstacle's data and clears a fall. Move then
 * advances time and places the character on the Hermite curve, facing a little ahead. At the end
 * of the curve it either hides the pleb or returns the character to running.
 */
using UnityEngine;

public class PathRun : CharacterState
{

	private bool isOut = false;

	public Transform playerTransform;

	SplineInterpolator spline;

	int plebId;
	
	private bool pathInit = false;
	
	private float timeCurr;
	private float timeTotal;

	public override void Init()
	{
		if (pathInit) return;
		base.Init();
		// Character and transform are taken from the control component, not from this object.
		character = playerCtrl.character;
		playerTransform = playerCtrl.transform;
        spline = GetComponent<SplineInterpolator>();
	}

	public void Reset(PlebObstacle plebObs)
	{
		Init();
		InitTween(plebObs);

		if (character.isFall)
		{
			character.isFall = false;
			playerCtrl.OnFall();
		}
		// Shortens a running jump by one frame, clamped to zero.
		if (character.isJump&&character.jumpTime>0)
		{
			character.jumpTime -= Time.deltaTime;
			if (character.jumpTime < 0)
				character.jumpTime = 0;
		}
	}

	private void InitTween(PlebObstacle plebObs)
	{
		PlebData plebData = plebObs.plebData;
		plebId = plebData.plebId;

		isOut = plebData.isOut;
		timeCurr = 0;
		timeTotal = plebData.splineTime;
		// isIn chooses which obstacle method fills the spline.
		if (plebData.isIn)
		{
			plebObs.InitSpline(spline);
		}
		else
		{
			plebObs.InitSplineSelf(spline);
		}
	}

	private void OnPathComplete()
	{
		if (isOut)
		{
			PlebManager.Instance.HidePleb(plebId);
		}
		else
		{
			playerCtrl.ResetRunning();
		}
	}

	public override void Move()
	{
		timeCurr += Time.deltaTime;
		if (timeCurr < timeTotal)
		{
			transform.position = spline.GetHermiteAtTime(timeCurr);
			// Facing a point 0.02 s further along keeps the character pointed along the curve.
			transform.LookAt(spline.GetHermiteAtTime(timeCurr + 0.02f));
		}
		else
		{
			// After the end, each Move call snaps to the final point and calls OnPathComplete
			// again.
			transform.position = spline.GetHermiteAtTime(timeTotal);
			OnPathComplete();
		}
	}
}
