/*
 * Moves an obstacle along a path of bend points while playing a sequence of animation events, and
 * can carry a spawned item that is either dropped under gravity or picked up on contact.
 * Deserialize loads the point transforms, the events and the catch and trigger settings, and when
 * running it also records the path in world space. Init stores the owning component, and Reset
 * rewinds the event and segment pointers and starts the first event, so both need a running
 * Deserialize and Init first. Logic is then called each frame to move along the path, switch
 * events and simulate the falling item. CheckDirection, IsBrokenLinePoint and Logic share the
 * segment state held in direction, target and lineIndex.
 */
using UnityEngine;
using System;

//折线扩展
[System.Serializable]
public class BrokenLineAttribute
{
    /// <summary>
    /// Filled only by a running Deserialize: index 0 is the owner's start position and the rest are
    /// the bend points, so the length is the point count plus one. When it is null, DrawGizmos
    /// draws from the live point transforms instead.
    /// </summary>
    private UnityEngine.Vector3[] brokenLinePos;//折线坐标

    public BrokenLineSpawnType spawnType = BrokenLineSpawnType.收集物;
    public ActiveType activeType = ActiveType.距离激活;
    public BrokenLineOpenType openType;    //开关类型
    public Transform[] brokenLinePoints;//折点
    public BrokenLineAnimEvent[] brokenLineEvent;   //动画数组

    //结果物品
    public Transform catchTrans;

    public float activeDistance;  //距离激活时的距离
    public bool openDistanceMode;  //距离激活

    public int spawnID;  //收集物ID或障碍物ID

    //扔物品部分
    public int catchAnimID;  //可被抓中的动画ID
    public float startSpeed; //初速度
    public float gravity;    //重力
    /// <summary>
    /// When set, a falling item also drifts along the owner's flattened forward direction at the
    /// player's current speed.
    /// </summary>
    public bool isInertia;   //受移动速度影响

    public Transform triggerTarget;  //触发器

    //引用部分
    private Transform Self;       //自身
    ObstacleComponent obs;   //引用
    /// <summary>
    /// Index of the next event ChangeAnimEvent will start; it is post-incremented, so it holds 1
    /// while event 0 plays.
    /// </summary>
    int eventIndex = 0;      //动画播放指针
    /// <summary>
    /// Index of the current segment's end in brokenLinePos. It starts at 1 because segment n runs
    /// from point n-1 to point n.
    /// </summary>
    int lineIndex = 1;       //折线索引
    BrokenLineAnimEvent curAnimEvent;//当前动画模式
    Vector3 direction;//方向
    Vector3 target;//目标点

    //条件
    bool isMoveEnd = false;
    bool isItemFall = false;
    GameObject curItem;
    float curStartSpeed = 0;
    /// <summary>
    /// Vertical distance from the item's pivot to the bottom of its trigger collider, used both to
    /// start the ground ray and to seat the item on the hit point.
    /// </summary>
    float offset_y = 0;
    Vector3 inertiaDir;

	/// <summary>
	/// 设置绘制辅助图形
	/// </summary>
    public void DrawGizmos(Transform Self)
    {
        // The Self parameter shadows the field, so the first drawn segment starts at the transform
        // passed in.
        if (brokenLinePos != null)
        {
            for (int i = 1; i < brokenLinePos.Length; i++)
            {
                Gizmos.color = Color.yellow;
				Gizmos.DrawLine(brokenLinePos[i - 1], brokenLinePos[i]);
            }
        }
        else
        {
            for (int i = 0; i < brokenLinePoints.Length; i++)
            {
                // Drawing stops at the first unassigned point, so only the points before it are
                // shown.
                if (brokenLinePoints[i] == null)
                    return;
                Transform startPos = i == 0 ? Self : brokenLinePoints[i - 1];
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(startPos.position, brokenLinePoints[i].position);
            }
        }
        
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(ObstacleComponent obs)
    {
		// Init only stores references, but Reset and Logic read obs.anim and Self, so it has to
		// run before them.
		this.obs = obs;
		Self = obs.transform;

        
        
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        eventIndex = 0;
        lineIndex = 1;
        isItemFall = false;
        // The animated object is hidden by Logic when a run ends, so it is reactivated here for
        // the next run.
        obs.anim.Stop();
        obs.anim.gameObject.SetActive(true);

        if (openType == BrokenLineOpenType.扔物品)
        {
            // The thrown item is spawned held at catchTrans and only falls when its event starts,
            // which may be the first one.
            CreateItem();
            // Each throw starts from the configured speed, because curStartSpeed grows with
            // gravity while the item falls.
            curStartSpeed = startSpeed;
        }

        // Event 0 starts before the first segment is set, and with catchAnimID 1 it releases the
        // item straight away.
        ChangeAnimEvent();
        // Sets up the first segment from the start position to point 1; with no bend points it
        // returns true and the run is already over.
        isMoveEnd = CheckDirection();
    }

    /// <summary>
    /// 逻辑驱动
    /// </summary>
    public void Logic()
    {
        if (isMoveEnd)   //折线结束
        {
            // activeSelf works as a one-time flag, so hiding and recycling happen only on the
            // first frame after the path ends.
            if (obs.anim.gameObject.activeSelf)   //重回初始点
            {
                obs.anim.gameObject.SetActive(false);
                if (openType == BrokenLineOpenType.抓物品)  //回收物品
                {
                    RecycleItem();
                }

            }
        }
        else      //折线未播放完毕时
        {
            if (curAnimEvent != null)
            {
                //折线移动计算
                Self.position += direction * curAnimEvent.moveSpeed * Time.deltaTime;   //移动部分
                // Once the owner passes the target, the dot product turns negative; for example,
                // with direction (1,0,0), a target at x=5 and the owner at x=5.2, it is -0.2, so
                // the owner snaps back to 5.
                if (IsBrokenLinePoint())  //检查是否到了折点
                {
                    Self.position = target;   //矫正结果
					isMoveEnd = CheckDirection();   //检查是否结束
					// A 折点触发 event advances only at a bend point, and not at the last one; 持续性
					// events advance below, once their clip stops playing, so a looping clip never
					// advances that way.
					if(!isMoveEnd && curAnimEvent.type == BrokenLineType.折点触发)
						ChangeAnimEvent();        //更换折线动画事件
                }

                //动画播放部分
                if (curAnimEvent.type == BrokenLineType.持续性 && !obs.anim.isPlaying)
                    ChangeAnimEvent();
            }
        }

        //合并物品飞
        if (isItemFall)
        {
            // Uses s = v*dt + g*dt²/2, where v is the speed at the start of the frame; for
            // example, v=0, g=10 and dt=0.1 give 0.05, and the speed then becomes 1.
            float moveDistance = curStartSpeed * Time.deltaTime + gravity * Mathf.Pow(Time.deltaTime, 2) / 2;  //下落距离
            curStartSpeed += gravity * Time.deltaTime;  //速度更新
                                                        //地面检查
            RaycastHit hit;
            // The ray starts at the item's bottom and reaches only as far as this frame's fall, so
            // the ground is caught before the item passes through it.
            if (Physics.Raycast(curItem.transform.position + Vector3.down * offset_y, Vector3.down, out hit, moveDistance, 1 << LayerMask.NameToLayer("Ground")))
            {
                // Seats the item's bottom on the ground and ends the fall; the item then stays
                // where it landed.
                curItem.transform.position = hit.point + Vector3.up * offset_y;   //地面矫正
                isItemFall = false;
            }
            else
            {
                if (isInertia)//是否受惯性影响
                    curItem.transform.position += Vector3.down * moveDistance + inertiaDir * PlayerControl.Instance.currentSpeed * Time.deltaTime;
                else
                    curItem.transform.position += Vector3.down * moveDistance;
            }
        }
    }

    /// <summary>
    /// 创建物品
    /// </summary>
    private void CreateItem()
    {
        // spawnID is used as the prefab name within the pickup or obstacle group; any other spawn
        // type leaves curItem as it was.
        switch (spawnType)
        {
            case BrokenLineSpawnType.收集物:
                curItem = UResourceManager.Spawn(PrefabGroupNameConfig.PickupName, spawnID.ToString());
                break;
            case BrokenLineSpawnType.障碍物:
                curItem = UResourceManager.Spawn(PrefabGroupNameConfig.ObstacleName, spawnID.ToString());
                break;
        }

        if (curItem != null)
        {
            // Parenting to catchTrans with an identity local transform makes the item follow the
            // animated catch point until it is released.
            curItem.transform.parent = catchTrans;//设置父节点
            curItem.transform.localPosition = Vector3.zero;
            curItem.transform.localRotation = Quaternion.identity;
            curItem.transform.localScale = Vector3.one;
            curItem.SetActive(true);
            // Only a trigger collider updates offset_y; otherwise the value from the previous item
            // remains.
            Collider col = curItem.GetComponentInChildren<Collider>();
            if (col != null && col.isTrigger)
            {
                Vector3 center = Vector3.zero;
                if (col is BoxCollider)
                {
                    center = (col as BoxCollider).center;
                }
                else if (col is SphereCollider)
                {
                    center = (col as SphereCollider).center;
                }
                Bounds bounds = col.bounds;
                // Computes extents.y minus the scaled center.y; for example, extents 0.5, center
                // 0.5 and scale 1 give 0, which means the pivot already sits at the bottom.
                offset_y = Vector3.Dot(Vector3.up, bounds.extents - Vector3.Scale(center, col.transform.lossyScale));

            }
        }
        else
        {
            HowinLog.Error("对象创建失败");
        }
    }

    public void RecycleItem()
    {
        if (curItem != null)
        {
            // Returns the item to the pool and clears the reference, so OnCatchItemTrigger can
            // spawn a new one.
            UResourceManager.ReSpawn(curItem);
            curItem = null;
        }
    }

    /// <summary>
    /// 更换动画事件
    /// </summary>
    private void ChangeAnimEvent()
    {
        // Past the last event nothing changes, and the current event keeps playing.
        if (eventIndex < brokenLineEvent.Length)
        {
            // catchAnimID is 1-based: with catchAnimID 2, the item is detached when event index 1
            // starts, and the owner's horizontal forward direction is kept for inertia.
            if (eventIndex == catchAnimID - 1 && openType == BrokenLineOpenType.扔物品)
            {
                isItemFall = true;
                curItem.transform.parent = null;
                inertiaDir = Self.forward;
                inertiaDir.y = 0;
                inertiaDir = inertiaDir.normalized;
            }
            curAnimEvent = brokenLineEvent[eventIndex++];   //切换到下一个播放器
            // The clip named animName must exist in obs.anim; its speed and wrap mode are set
            // before Play.
            obs.anim[curAnimEvent.animName].speed = curAnimEvent.animSpeed;
            obs.anim[curAnimEvent.animName].wrapMode = curAnimEvent.loop ? WrapMode.Loop : WrapMode.Once;
            obs.anim.Play(curAnimEvent.animName);
        }
    }

    /// <summary>
    /// 检查方向
    /// </summary>
    private bool CheckDirection()
    {
        // With three recorded positions, the first call sets up segment 0→1 and leaves lineIndex
        // at 2, the second sets up 1→2 and leaves 3, and the third returns true.
        if (lineIndex < brokenLinePos.Length)
        {
            direction = (brokenLinePos[lineIndex] - brokenLinePos[lineIndex - 1]).normalized;   //单位化方向向量
            target = brokenLinePos[lineIndex];   //获取目标
            lineIndex++;
            return false;   //直接返回
        }
        else
            return true;   //结束
    }

    /// <summary>
    /// 检查是否到了折点
    /// </summary>
    private bool IsBrokenLinePoint()
    {
        return Vector3.Dot(direction, target - Self.position) < 0;
    }

    //反序列化
    public void Deserialize(ObstacleComponentFieldInfo info, Transform Self, bool isRunning)
    {
       
        // The point count comes from the serialized positions; existing children of the
        // BrokeLinePoint container are reused in order.
        brokenLinePoints = new Transform[info.brokenLinePos.Length];

        //创建点
        Transform points = Self.Find("BrokeLinePoint");
        if (!points)
        {
            GameObject obj = new GameObject("BrokeLinePoint");
            points = obj.transform;

            points.parent = Self;
            points.localPosition = Vector3.zero;
            points.localRotation = Quaternion.identity;
            points.localScale = Vector3.one;
        }

        int childCount = points.childCount;
        for (int i = 0; i < brokenLinePoints.Length; i++)
        {
            if (i < childCount)
            {
                brokenLinePoints[i] = points.GetChild(i);
            }
            else
            {
                // A missing point is named with the first point_N that is not yet a child of the
                // container, counting from 1.
                int childIndex = 0;
                while (CheckObjectName(points, "point_" + (++childIndex))) ;
                GameObject obj = new GameObject("point_" + childIndex);
                brokenLinePoints[i] = obj.transform;
            }
        }

		//位置矫正
        for (int i = 0; i < brokenLinePoints.Length; i++)
        {
            brokenLinePoints[i].parent = points;
            brokenLinePoints[i].localPosition = info.brokenLinePos[i];
            brokenLinePoints[i].localRotation = Quaternion.identity;
            brokenLinePoints[i].localScale = Vector3.one;
        }

		//运行时记录一份坐标
		if (isRunning)
		{
			// The world positions are copied because the point transforms are children of Self,
			// which Logic moves.
			brokenLinePos = new Vector3[brokenLinePoints.Length + 1];  //本身
			for (int i = 0; i < brokenLinePos.Length; i++)
			{
				if (i == 0)
				{
					brokenLinePos[i] = Self.position;
				}
				else
				{
					brokenLinePos[i] = brokenLinePoints[i - 1].position;
				}
			}
		}else
        {
            brokenLinePos = null;
        }
       

        //创建事件
        brokenLineEvent = new BrokenLineAnimEvent[info.brokenLineAnimEvent.Length];
        for (int i = 0; i < brokenLineEvent.Length; i++)
        {
            brokenLineEvent[i] = new BrokenLineAnimEvent();
            brokenLineEvent[i].type = info.brokenLineAnimEvent[i].type;
            brokenLineEvent[i].animName = info.brokenLineAnimEvent[i].animName;
            brokenLineEvent[i].animSpeed = info.brokenLineAnimEvent[i].animSpeed;
            brokenLineEvent[i].loop = info.brokenLineAnimEvent[i].loop;
            brokenLineEvent[i].moveSpeed = info.brokenLineAnimEvent[i].moveSpeed;
        }

        catchTrans.localPosition = info.catchObsInfo.localPosition;
        catchTrans.localRotation = Quaternion.Euler(info.catchObsInfo.localRotation);
        catchTrans.localScale = info.catchObsInfo.localScale;

        activeDistance = info.activeDistance;
        openDistanceMode = info.openDistanceMode;
        openType = (BrokenLineOpenType)info.openType;
        spawnType = (BrokenLineSpawnType)info.spawnType;
        spawnID = info.spawnID;
        catchAnimID = info.catchAnimID;
        startSpeed = info.startSpeed;
        gravity = info.gravity;
        // Clears the run state here; eventIndex and lineIndex are rewound only by Reset.
        isMoveEnd = false;
        curAnimEvent = null;
        activeType = info.activeType;

        // catchTrans must already be assigned above; for trigger activation, the trigger box is
        // created or reused under Self and placed from info.
        if (activeType == ActiveType.触发器激活)
        {
            if (triggerTarget == null)
            {
                triggerTarget = new GameObject("Trigger_Box").transform;
            }
            triggerTarget.parent = Self;
            triggerTarget.localPosition = info.triggerTargetInfo.localPosition;
            triggerTarget.localRotation = info.triggerTargetInfo.localRotation;
            triggerTarget.localScale = info.triggerTargetInfo.localScale;

            // A reused triggerTarget keeps its BoxCollider and ActiveTrigger.
            BoxCollider box = triggerTarget.GetComponent<BoxCollider>();
            if (box == null)
                box = triggerTarget.gameObject.AddComponent<BoxCollider>();
            box.center = info.triggerTargetInfo.center;
            box.size = info.triggerTargetInfo.size;
            box.isTrigger = true;
            box.gameObject.layer = LayerMask.NameToLayer("Obstacle");
            if (box.GetComponent<ActiveTrigger>() == null)
                box.gameObject.AddComponent<ActiveTrigger>();
        }
    }

    /// <summary>
    /// Looks only at direct children and compares names exactly.
    /// </summary>
    private bool CheckObjectName(Transform trans, string name)
    {
        int count = trans.childCount;
        for (int i = 0; i < count; i++)
        {
            if (trans.GetChild(i).name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 抓物品碰撞到才会激活（需外部侦听）
    /// </summary>
	public void OnCatchItemTrigger(Collider other)
    {
        // Contacts only matter for the 抓物品 open type.
        if (openType == BrokenLineOpenType.抓物品)
        {
            if (spawnType == BrokenLineSpawnType.障碍物 && (other.CompareTag("Obstacle") || other.CompareTag("Obstacle_Interective")))
            {
                ObstacleComponent _obs = other.transform.GetComponentInParent<ObstacleComponent>();
                if (_obs != null && spawnID == _obs.obstacleID && curItem == null)
                {
                    // An obstacle whose parent has catchTrans's name, as items spawned by
                    // CreateItem do, is left alone.
                    if (_obs.transform.parent != null && !_obs.transform.parent.name.Equals(catchTrans.name))
                    {
                        // Hides the touched obstacle and spawns a matching copy held at
                        // catchTrans.
                        _obs.gameObject.SetActive(false);
                        CreateItem();
                    }
                }
            }
            else if (spawnType == BrokenLineSpawnType.收集物)
            {
                PickupSpawn spawn = other.GetComponent<PickupSpawn>();  //查看当前碰撞器是否刷新物品
                if (spawn != null)
                {
                    if (spawn.spawnID == 1)   //当前碰撞对象如果是玩家，则回收该物体
                    {
                        spawn.OnContackTroublemaker();
                    }
                    else if (spawn.spawnID == spawnID)   //如果相同，则在特定时间内不再生成
                    {
                        if (curItem == null && spawn.OnContackTroublemaker())   //已经生成的物体不会再生成新物体 且 物体有生成可能
                        {
                            CreateItem();
                            // The spawned pickup prefab must carry a PickupSpawn component,
                            // because Init(false) is called on it.
                            curItem.GetComponent<PickupSpawn>().Init(false);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns an array one longer with obj inserted at index, which must be between 0 and the
    /// length; for example, [a,b] with index 1 gives [a,obj,b].
    /// </summary>
    public T[] AddNewObject<T>(T[] list, T obj, int index)
    {
        T[] temp = new T[list.Length + 1];
        for (int i = 0; i < temp.Length; i++)
        {
            if (i == index)
            {
                temp[i] = obj;
            }
            else
            {
                temp[i] = list[i - (i < index ? 0 : 1)];
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns an array one shorter without the element at index; for example, [a,b,c] with index 1
    /// gives [a,c]. The index must lie within the list, or the copy runs past the end of the
    /// shorter array.
    /// </summary>
    public T[] ClearObject<T>(T[] list, int index)
    {
        T[] temp = new T[list.Length - 1];
        int _index = 0;
        for (int i = 0; i < list.Length; i++)
        {
            if (i != index)
            {
                temp[_index++] = list[i];
            }
        }
        return temp;
    }
}
