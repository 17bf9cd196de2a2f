/*
 * Plays a preview of a skill by launching each object in skillObjs in turn. OnStart restores the
 * objects' saved positions, shows the first one and queues its motion. The owner then calls
 * OnUpdate once per frame. OnUpdate moves or watches every queued object and launches the next one
 * after each interval. For SkillType.曲线追踪 an object stays queued while its Animation plays. Other
 * types move each object with constant acceleration over a set distance, may show a hit effect and
 * wait out recycleDelay, and for SkillType.铺金币 also lay rows of pickups that are handed to the
 * owner's callback.
 */
using UnityEngine;
using SkillType = Skill.SkillType;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 金币雨技能可视化工具
/// </summary>
public class PreviewSkill : MonoBehaviour {	

	public SkillType skillType;
	public GameObject[] skillObjs;
	public GameObject[] hitEffect;
	public GameObject pickupPrefab;
	
	public float startDistance;
	public float rowDistance;
	public float column;
	public float columnDistance;
	
	public float distance;
	public float speed;
	public float accelerate;
	public float interval;
	public float recycleDelay;
	
	public string roleAnimatorName;
	public string defaultAnimatorName;
	public float waitTime;
	
	/// <summary>
	/// Local positions captured in Awake and written back in every OnStart, so each replay starts
	/// from the same layout.
	/// </summary>
	private Vector3[] m_orignalPos;
	
	/// <summary>
	/// Filled only for SkillType.曲线追踪, with slots matching skillObjs by index.
	/// </summary>
	private Animation[] curveAnim;

	/// <summary>
	/// Launched objects that are still moving or waiting to be recycled; once the last one is
	/// launched, an empty list marks the end.
	/// </summary>
	private List<PreviewSkillData> skillList = new List<PreviewSkillData> ();
	
	private int skillIndex = 0;
	private float curTime = 0.0f;

	private Transform m_player;
	/// <summary>
	/// Rows of pickups laid so far; row n is laid once an object has travelled n * rowDistance.
	/// </summary>
	private int curRow;
	private Action<GameObject> m_callback;

    void Awake() {
		m_orignalPos = new Vector3[skillObjs.Length];
		for(int i=0;i<m_orignalPos.Length;i++) {
			m_orignalPos[i] = skillObjs[i].transform.localPosition;
		}
		if(skillType == SkillType.曲线追踪) {
			curveAnim = new Animation[skillObjs.Length];
			for(int i=0;i<curveAnim.Length;i++) {
				curveAnim[i] = skillObjs[i].GetComponent<Animation>();
			}
		}
		InitTrailTimes();
	}
	
	private float[] trailTimes;
	private TrailRenderer[] trailRenderers;
	
	/// <summary>
	/// Includes inactive children and saves each trail's time so ResetTrailRenderers can restore
	/// it.
	/// </summary>
	private void InitTrailTimes() {
		trailRenderers = GetComponentsInChildren<TrailRenderer> (true);
		trailTimes = new float[trailRenderers.Length];
		for(int i=0;i<trailRenderers.Length;i++) {
			if(trailRenderers[i] != null) trailTimes[i] = trailRenderers[i].time;
		}
	}
	
	/// <summary>
	/// Sets every trail time to zero for one frame and then restores it. This clears trail points
	/// left from the previous run after the objects have jumped back to their start.
	/// </summary>
	private IEnumerator ResetTrailRenderers() {
		for(int i=0;i<trailRenderers.Length;i++) {
			if(trailRenderers[i] != null) {
				trailRenderers[i].time = 0.0f;
			}
		}
		yield return 1;
		for(int i=0;i<trailRenderers.Length;i++) {
			if(trailRenderers[i] != null) {
				trailRenderers[i].time = trailTimes[i];
			}
		}
	}

	/// <summary>
	/// Must run before OnUpdate on each replay. Only skillObjs[0] starts active and every hit
	/// effect is hidden.
	/// </summary>
	public void OnStart(Transform player, Action<GameObject> callback) {
		skillIndex = 0;
		curTime = 0;
		curRow = 0;
		m_player = player;
		m_callback = callback;
		skillList.Clear();
		for(int i=0;i<skillObjs.Length;i++) {
			skillObjs[i].transform.localPosition = m_orignalPos[i];
			skillObjs[i].SetActive(i==skillIndex);
		}
		for(int i=0;i<hitEffect.Length;i++) {
			hitEffect[i].SetActive(false);
		}
		AddSkillList();
		// Stops any earlier trail reset still in progress before a new one starts.
		StopAllCoroutines();
		StartCoroutine ("ResetTrailRenderers");
	}
	
	private void AddSkillList() {
		// Moves toward the local origin over a distance equal to its offset: an object at (0,10,0)
		// travels 10 along (0,-1,0). Other types travel distance along the player's forward.
		if(skillType == SkillType.高空坠落) {
			// 飞向中心
			skillList.Add(PreviewSkillData.Create(skillObjs[skillIndex], skillObjs[skillIndex].transform.localPosition.magnitude, speed, -skillObjs[skillIndex].transform.localPosition.normalized));
		}else {
			// 朝前走
			skillList.Add(PreviewSkillData.Create(skillObjs[skillIndex], distance, speed, m_player.forward));
		}
	}

	/// <summary>
	/// Returns true once the preview has finished.
	/// </summary>
	public bool OnUpdate() {
		if(skillType == SkillType.曲线追踪) {
			UpdateCurve();
		}else {
			UpdateMove();
			// 移动
		}
		// 发射间隔
		if(skillIndex < skillObjs.Length - 1) {
			if(curTime < interval) {
				curTime += Time.deltaTime;
			}else {
				skillIndex++;
				curTime = 0.0f;
				skillObjs[skillIndex].SetActive(true);
				AddSkillList();
			}
		}
		// With three objects this is true only when index 2 has launched and every queued entry
		// has been removed.
		return (skillIndex == skillObjs.Length - 1 && skillList.Count == 0);
	}
	
	private void UpdateCurve() {
		for(int i=0;i<skillList.Count;i++) {
			// Removing at i and then decrementing i keeps the loop from skipping the entry that
			// shifts into slot i.
			if(!curveAnim[GetSkillObjIndex(skillList[i].gameObject)].isPlaying) {
				skillList[i].gameObject.SetActive(false);
				skillList[i] = null;
				skillList.RemoveAt(i--);
			}
		}
	}
	
	/// <summary>
	/// Returns -1 when obj is not one of the skillObjs.
	/// </summary>
	private int GetSkillObjIndex(GameObject obj) {
		for(int i=0;i<skillObjs.Length;i++) {
			if(skillObjs[i] == obj) return i;
		}
		return -1;
	}
	
	/// <summary>
	/// An entry with delay &gt; 0 has already arrived. It counts down and is removed when the delay
	/// runs out.
	/// </summary>
	private void UpdateMove() {
		for(int i=0;i<skillList.Count;i++) {
			if(skillList[i].delay > 0.0f) {
				skillList[i].delay -= Time.deltaTime;
				if(skillList[i].delay <= 0.0f) {
					skillList[i].gameObject.SetActive(false);
					skillList[i] = null;
					skillList.RemoveAt(i--);
				}
				continue;
			}
			// Displacement is v*dt + ½a*dt². With v=10, a=2 and dt=0.1 this gives 1.01, and v then
			// becomes 10.2.
			float offsetDis = skillList[i].startSpeed * Time.deltaTime + 0.5f * accelerate * Time.deltaTime * Time.deltaTime;
			skillList[i].startSpeed += accelerate * Time.deltaTime;
			// A step that would overshoot is clamped so the object stops exactly at distance.
			if(skillList[i].curDistance + offsetDis <= skillList[i].distance) {
				skillList[i].curDistance += offsetDis;
				skillList[i].gameObject.transform.localPosition += skillList[i].direct * offsetDis;
			}else {
				skillList[i].gameObject.transform.localPosition += skillList[i].direct * (skillList[i].distance - skillList[i].curDistance);
				skillList[i].curDistance = skillList[i].distance;
				// A non-positive recycleDelay removes the object on arrival, with no hit effect.
				if(recycleDelay <= 0.0f) {
					skillList[i].gameObject.SetActive(false);
					skillList[i] = null;
					skillList.RemoveAt(i--);
					continue;
				}
				int objIndex = GetSkillObjIndex(skillList[i].gameObject);
				// Hit effects are matched to objects by index, and objects beyond the end of
				// hitEffect get none.
				if(objIndex < hitEffect.Length) {
					hitEffect[objIndex].SetActive(true);
				}
				skillList[i].delay = recycleDelay;
			}
			// 检测金币铺设
			if(skillType == SkillType.铺金币 && skillList[i].curDistance >= curRow * rowDistance) {
				for(int j=0;j<column;j++) {
					GameObject obj = GameObject.Instantiate (pickupPrefab);
					obj.transform.parent = transform.parent;
					// (1-column)/2 + j centres the row: with column 3 the offsets are -1, 0 and 1
					// times columnDistance, and with column 2 they are -0.5 and 0.5.
					obj.transform.position = transform.position + m_player.forward * curRow * rowDistance + m_player.right * ((1-column)/2+j) * columnDistance;
					obj.SetActive(true);
					// Hands each pickup to the owner so it can destroy them later.
					if(m_callback != null) m_callback(obj);
				}
				curRow ++;
			}
		}
	}
	
}

/// <summary>
/// Motion state for one launched object, created through Create.
/// </summary>
public class PreviewSkillData {
	public GameObject gameObject;
	// 当前运动的距离
	public float curDistance;
	// 运动的总距离
	public float distance;
	// 初始速度，运动方向
	public float startSpeed;
	public Vector3 direct;
	// 回收时间
	public float delay;
	// 当前铺金币的行数
	public float curRow;
	
	public static PreviewSkillData Create(GameObject gameObject, float distance, float speed, Vector3 direct) {
		PreviewSkillData data = new PreviewSkillData ();
		data.gameObject = gameObject;
		data.curDistance = 0.0f;
		data.distance = distance;
		data.startSpeed = speed;
		data.direct = direct;
		// Also turns the object to face its direction of travel.
		gameObject.transform.forward = direct;
		data.delay = 0.0f;
		data.curRow = 0.0f;
		return data;
	}
}
