/*
 * Places a group of pooled pickups at stored local offsets when the player enters its trigger, and
 * converts between that offset array and child objects in the editor. ShowPickup resets per-run
 * state and starts the InitPickUp coroutine, which fills pickupArr in the same order as position,
 * so HidePickup ids match position indices. Serialize records child positions into position and
 * deletes the children, while Deserialize rebuilds children from position when none exist. The
 * gizmo draws a parabola from the same parameters passed to each spawned PickupSpawn.
 */
using UnityEngine;
using System.Collections;

public class PickupSpawnGroup : MonoBehaviour
{
    public SpawnGroupType spawnGroupType = SpawnGroupType.曲线;//出现类型
    public SpawnGroupTriggerType spawnGroupTriggerType;//触发动画类型
    public SpawnGroupShowType spawnGroupShowType;//道具显示类型
    public SpawnGroupEffectType spawnGroupEffectType;
    public float distance;//直线长度（距离当前根节点）
    public float interval;//直线间的道具出现间隔时间
    public float startSpeed;//初始速度
    public float height;//最大高度
    public float time;//水平运动时间
    public float shift;//水平偏移
    public float forward;//水平运动方向
    public int containerId;
    /// <summary>
    /// Local-space offsets; each index lines up with a pickupArr slot and a HidePickup id.
    /// </summary>
    public Vector3[] position;//道具位置集（相对于当前位置）
    public SpawnType spawnType;//道具随机类型
    public int spawnID;//随机类型ID
    public GameObject[] pickupArr;//创建的道具引用list
    public Transform Self;
    /// <summary>
    /// Compared with an integer roll of 0 to 99, so it acts as a percentage: 30 gives a 30% chance.
    /// </summary>
    public float fruitRate;
    public bool isAllFruit = false;
    /// <summary>
    /// 1-based slot bounds, both inclusive; InitPickUp turns them into an array index.
    /// </summary>
    public int minFruitIndex;
    public int maxFruitIndex;
    public bool isSpawned = false;
    public bool isTriggerCreate = false;

    public Vector3[] splinePointsPos;
    public bool isAutoAbsorb = false;
    /// <summary>
    /// Read from this same GameObject in Awake; when present, spawned pickups take its activeDis as
    /// absorb distance.
    /// </summary>
    private AbsorbCoins absorbCoins;
    private bool isDropBinggan = false;//是否掉落冰糕
    private bool isDropBox = false;//是否掉落道具箱
    private int boxPosId = -1;//道具箱掉落的位置序号
    private UResourcePool uResPool;

    public void Awake()
    {
        Self = this.transform;
        absorbCoins = this.GetComponent<AbsorbCoins>();
    }
    public void OnDrawGizmosSelected()
    {


        if (spawnGroupEffectType == SpawnGroupEffectType.抛物线)
        {
            if (time > 0)
            {

                float sp = startSpeed;
                // Chosen so the vertical change after time seconds is exactly -height, since sp*t
                // + 0.5*acc*t^2 = -height. Example: height 2, time 1, startSpeed 0 gives acc = -4
                // and a fall of 2.
                float acc = (2 * (-height - sp * time)) / (time * time);
                float currentTime = 0;
                // Starts raised by height and offset by forward and shift; the loop removes those
                // horizontal offsets in 50 equal steps, so the curve ends at this transform's
                // position.
                Vector3 pos = this.transform.position + (this.transform.up * height) + (this.transform.forward * forward) + (this.transform.right * shift);
                float dTime = time / 50;
                Vector3 prePos = Vector3.zero;
                Gizmos.color = Color.red;
                for (int i = 0; i < 50; i++)
                {
                    prePos = pos;
                    currentTime += dTime;
                    pos = pos - (this.transform.right * shift * dTime / time) - (this.transform.forward * forward * dTime / time);
                    float h = sp * dTime + 0.5f * acc * Mathf.Pow(dTime, 2);
                    sp = sp + acc * dTime;
                    pos = pos + (this.transform.up * h);
                    Gizmos.DrawLine(prePos, pos);
                }

            }
        }

    }

    public Vector3 StartPickupPosition()
    {
        if (!(position.Length > 0))
            return Self.position;
        return this.Self.TransformPoint(position[0]);
    }

    public void ShowPickup()
    {
        // A fresh array sized to position each run, so slots from an earlier run are not reused.
        pickupArr = new GameObject[position.Length];
        boxPosId = -1;
        isDropBinggan = isDropBox = false;
        isSpawned = true;
        StartCoroutine("InitPickUp");
    }

    void OnTriggerEnter(Collider collider)
    {
        // Both the tag and the object name must be Player; every such entry starts a new spawn
        // run.
        if (!collider.CompareTag("Player")) return;
        if (collider.name != "Player") return;


        ShowPickup();

    }

    private IEnumerator InitPickUp()
    {
        isDropBox = false;//策划需求暂时不掉落道具箱
        if (!isDropBox) isDropBinggan = Random.Range(0, 100) < fruitRate;
        if (isDropBox) boxPosId = Random.Range(0, position.Length);
        else if (isDropBinggan)
        {
            // Integer Random.Range excludes its upper bound, so the +1 makes maxFruitIndex
            // inclusive and the -1 gives a 0-based slot: min 1, max 3 yields 0, 1 or 2.
            boxPosId = Random.Range(minFruitIndex, maxFruitIndex + 1) - 1;
        }
        GameObject obj = null;
        for (int i = 0; i < position.Length; i++)
        {
            obj = UResourceManager.Spawn(PrefabGroupNameConfig.PickupName, "1");
            if (obj != null)
            {
                obj.transform.parent = this.Self;
                obj.transform.localPosition = position[i];
                obj.transform.localRotation = Quaternion.identity;
                // Each item turns 20 degrees further about its local up than the one before: the
                // fourth (i = 3) sits at 60.
                if (spawnID == 1) obj.transform.Rotate(Vector3.up, i * 20, Space.Self);//特殊处理：翻滚跳的路线道具按照偏移角度旋转
                obj.SetActive(true);
            }
            else
            {
                HowinLog.Log("Init Pickup == null 2");
            }

            // A failed spawn still reaches here, so its null is stored in the slot below.
            PickupSpawn ps = obj != null ? obj.GetComponent<PickupSpawn>() : null;
            if (obj != null && ps != null)
            {
                ps.Init(true);
                ps.SetParabolaAttribute(spawnGroupEffectType, startSpeed, height, time, shift, forward);
                // Either the absorb distance comes from the group's AbsorbCoins, or absorbing is
                // switched off and isSkill follows isAutoAbsorb.
                if (this.absorbCoins != null)
                {
                    ps.SetAbsorbDis(absorbCoins.activeDis);
                    ps.isSkill = false;
                }
                else
                {
                    ps.isAbsorb = false;
                    ps.isSkill = isAutoAbsorb;
                }
            }
            pickupArr[i] = obj;
            // 顺序出现 spaces items by interval seconds; any other show type spawns one item per
            // frame.
            if (spawnGroupShowType == SpawnGroupShowType.顺序出现)
            {
                yield return new WaitForSeconds(interval);
            }
            else
                yield return 1;
        }
    }
    /// <summary>
    /// Expects ShowPickup to have allocated pickupArr and id to be within it. Only an item still
    /// parented to this group goes back to the pool; the slot is cleared either way.
    /// </summary>
    public void HidePickup(int id)
    {
        if (pickupArr[id] != null)
        {
            Transform objTransform = pickupArr[id].transform;
            if (objTransform.parent == Self)
            { //父节点相对为当前相对节点
                UResourceManager.ReSpawn(pickupArr[id]);
            }
        }
        pickupArr[id] = null;
    }

    /// <summary>
    /// Run from the component's context menu; group types other than 曲线 and 手动 do nothing.
    /// </summary>
    [ContextMenu("Serialize")]
    public void Serialize()
    {
        if (spawnGroupType == SpawnGroupType.曲线)
        {
            SplineSerialize();
        }
        else if (spawnGroupType == SpawnGroupType.手动)
        {
            ManualSerialize();
        }
    }
    private void ManualSerialize()
    {


        // With no children, position keeps its earlier contents.
        int childCount = this.transform.childCount;
        if (childCount == 0)
            return;
        Transform child;
        this.position = new Vector3[childCount];
        for (int i = 0; i < childCount; i++)
        {
            child = this.transform.GetChild(i);
            this.position[i] = child.localPosition;
        }

        // Runs only after the positions are copied; deleting index 0 repeatedly works because the
        // remaining children shift down.
        while (this.transform.childCount > 0)
        {
            DestroyImmediate(this.transform.GetChild(0).gameObject);
        }

    }
    private void SplineSerialize()
    {


        int childCount = this.transform.childCount;
        if (childCount == 0)
            return;
        // When the first child's name starts with point, components on this GameObject receive
        // CreateGolds and HideSplineController first, and the child count is read again so the
        // array matches the children present afterwards.
        if (this.transform.GetChild(0).name.StartsWith("point"))
        {
            HowinLog.Log("CreatePickUp");
            this.gameObject.SendMessage("CreateGolds");
            this.gameObject.SendMessage("HideSplineController");
            childCount = this.transform.childCount;
        }
        Transform child;
        this.position = new Vector3[childCount];
        for (int i = 0; i < childCount; i++)
        {
            child = this.transform.GetChild(i);
            this.position[i] = child.localPosition;
        }

        while (this.transform.childCount > 0)
        {
            DestroyImmediate(this.transform.GetChild(0).gameObject);
        }

    }

    public void Deserialize()
    {
        // Existing children stop the rebuild, so repeated calls do not stack copies.
        if (transform.childCount > 0) return;
        GameObject prefab;
        GameObject obj = null;
        if (uResPool == null)
        {
            GameObject manager = GameObject.Find("UResourceManager");
            if (manager != null)
                uResPool = manager.GetComponent<UResourcePool>();
        }
        if (uResPool == null)
        {
            Debug.LogError("没有找到场景中的UResourceManager");
            return;
        }
        var itemArr = uResPool.GetInspectorItemsByGroup(PrefabGroupNameConfig.PickupName);
        for (int i = 0; i < position.Length; i++)
        {
            prefab = itemArr.FindByKey(this.spawnID.ToString()).prefab;
            obj = Instantiate(prefab);
            obj.transform.parent = this.transform;
            obj.transform.localPosition = position[i];
            obj.transform.rotation = Quaternion.identity;
            obj.SetActive(true);
        }
    }
}
