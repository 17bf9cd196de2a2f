using UnityEngine;

/// <summary>
/// 一些相机的震屏动画
/// </summary>
public class CameraShakeEffects : MonoBehaviour {
	private float timeCounter = 0.0f;
	private float shakeLength = 0f;
	private float shakeIntensity = 0f;
	private const int HQ_MAX_SMOOTHNESS_FRAMES = 2;
	private const int LQ_MAX_SMOOTHNESS_FRAMES = 1;
	public int interpolationFrames = 1;
	public AnimationCurve shakeAmplitudeCurve;		// 抖动幅度曲线
	public AnimationCurve distanceAmplitudeCurve;	// 距离幅度曲线
	private CameraFollow cam;
	
	private bool shaking = false;	
	private Vector3 target;
	private Vector3 tVel;
	
	void Start () {
		cam = gameObject.GetComponent<CameraFollow>();
	}

	/// <summary>
	/// 重磅震屏
	/// </summary>
	/// <param name="length">持续时间</param>
	public void HeavyCameraShake(float length){
		// Shaking from the camera itself, so the strength is the distance curve's start value.
		ShakeCameraByDistance(transform.position, 200, 1, length);
	}

	/// <summary>
	/// 中等震屏
	/// </summary>
	/// <param name="length">持续时间</param>
	public void MediumCameraShake(float length){
		ShakeCamera(0.75f, length);
	}

	/// <summary>
	/// 轻微震屏
	/// </summary>
	/// <param name="length">持续时间</param>
	public void LightCameraShake(float length){
		ShakeCamera(0.2f, length);
	}
	
	/// <summary>
	/// 震屏
	/// </summary>
	/// <param name="intensity">震屏强度</param>
	/// <param name="length">持续时间</param>
	public void ShakeCamera(float intensity, float length, bool vibrate = true){
		shaking = true;
		shakeIntensity = intensity;
		shakeLength = length;
		timeCounter = 0;
	}

	/// <summary>
	/// 因距离震动
	/// </summary>
	/// <param name="source"></param>
	/// <param name="maxDistance"></param>
	/// <param name="intensity"></param>
	/// <param name="length"></param>
	public void ShakeCameraByDistance(Vector3 source, float maxDistance, float intensity, float length){
		// Distance is normalised to 0..1 and clamped, so any source at or beyond maxDistance
		// samples the curve's right end. A maxDistance of 0 divides by zero.
		float curAmount = Mathf.Clamp01((transform.position - source).magnitude / maxDistance);
		ShakeCamera(intensity * (distanceAmplitudeCurve.Evaluate(curAmount)), length);
	}
	
	/// <summary>
	/// 抖动
	/// </summary>
	void Update () {
		if(shaking){
			timeCounter += Time.deltaTime;

			// Curve input runs from 0 to 1 over the shake. With a length of 0 the division by zero
			// leaves a non-finite input.
			var curve = shakeAmplitudeCurve.Evaluate(timeCounter / shakeLength);
			var amplitude = shakeIntensity * curve;
			// Smoothing time is two frames' worth of deltaTime, so each random target is only
			// partly reached before the next one is picked.
			float lerpTime = Time.deltaTime * HQ_MAX_SMOOTHNESS_FRAMES;
			target = Vector3.SmoothDamp(target, Random.onUnitSphere * amplitude, ref tVel, lerpTime);

			// Checked after the offset is computed, so the last frame past the length still
			// applies one shake offset. The next Update then clears it to zero.
			if (timeCounter > shakeLength){
				shaking = false;
			}
			cam.shakeOffset = target;
			
		}else{
			cam.shakeOffset = Vector3.zero;
		}
	}
}
