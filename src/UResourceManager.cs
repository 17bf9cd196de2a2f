/*
 * Keeps a static pool of inactive GameObjects indexed by group name and then key, filled from
 * registered UResourceItem entries. StartLoad subscribes progress and completion handlers.
 * OnUpdate, added to UTools.UpdateList during static initialization, then creates missing copies
 * in batches, one batch per frame. Spawn takes the first pooled copy, activates it and records it
 * in spawnedList, and creates one on demand when the item allows it. ReSpawn hides an object and
 * files it back, and the Release methods destroy pooled copies. Most methods overwrite the shared
 * scratch fields tmpGroupList, tmpPoolList and stringBuilder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public delegate void OnResourceLoadingEventHandle(float percent);
public delegate void OnResourceLoadOverEventHandle();


public class UResourceManager : Singleton<UResourceManager>
{


    /// <summary>
    /// These are static events. StartLoad adds handlers to them, and nothing removes a handler once
    /// loading ends.
    /// </summary>
    private static event OnResourceLoadingEventHandle OnResourceLoading;
    private static event OnResourceLoadOverEventHandle OnResourceLoadOver;
    

    /// <summary>
    /// 此值为每帧至对象池中添加物体的最大数量，设置此值的目的在于在初始化时添加过多的物体会占用较长时间
    /// 所以为了玩家正常进入游戏，在进入游戏后的每一帧至对象池增加定量的物品
    /// </summary>
    [EditorName("每帧最大加载数")]
    public static int maxCountPerFrame = 100;

    /// <summary>
    /// 用到的资源预设体列表
    /// </summary>
    [UnityEngine.SerializeField]
    [EditorName("预加载列表")]
    internal static List<UResourceItem> poolItems;

    /// <summary>
    /// CheckLoadingCallback raises OnResourceLoading only when its argument equals this value.
    /// Progress is therefore reported either once at the start of each loading frame or after every
    /// single copy.
    /// </summary>
    [UnityEngine.HideInInspector]
    public static UResourceCallbackType poolEventFrequency = UResourceCallbackType.每帧结束回调;

    private static UStringBuilder stringBuilder = new UStringBuilder(100);

    /// <summary>
    /// 缓存对象池
    /// </summary>
    private static Dictionary<string, Dictionary<string, List<GameObject>>> objPool = null;
    /// <summary>
    /// 获取池时用来进行过度的临时列表
    /// </summary>
    private static List<GameObject> tmpPoolList = null;
    private static Dictionary<string, List<GameObject>> tmpGroupList = null;
    private static string type = "";



    static UResourceManager() {
        Initialize();
    }

    private static void Initialize(){
        poolItems = new List<UResourceItem>();
        objPool = new Dictionary<string, Dictionary<string, List<GameObject>>>();
		HowinLog.Log ("缓存池初始化完成！"+Trans);
        UTools.UpdateList += OnUpdate;
    }

    /// <summary>
    /// startLoad gates OnUpdate. loadedCount and totalLoadCount are the progress counters for the
    /// current run, and CheckNeedLoadItem resets them.
    /// </summary>
    private static bool startLoad = false;
    private static int loadedCount = 0;
    private static int totalLoadCount = 0;
    /// <summary>
    /// While startLoad is set, each frame walks poolItems in order and creates count minus
    /// loadedCount copies per item, stopping for the frame after maxCountPerFrame copies. Example
    /// with the limit at 100 and two items needing 80 and 50: frame one makes 80, then 20, and
    /// returns. Frame two makes the last 30. Frame three makes none, so tmpCount stays 0 and
    /// loading ends.
    /// </summary>
    private static void OnUpdate()
    {
            if (startLoad)
            {
                int tmpCount = 0;
                CheckLoadingCallback(UResourceCallbackType.每帧结束回调);
                int length = poolItems.Count;
                int needLoadCount = 0;
                for (int i = 0; i < length; i++)
                {
                    // Counts are read fresh every frame, so an AddItemCount made during loading
                    // adds work. A negative difference makes the inner loop run zero times.
                    needLoadCount = poolItems[i].count - poolItems[i].loadedCount;
                    for (int j = 0; j < needLoadCount; j++)
                    {
                        // The result is ignored, so a copy whose creation failed is still counted
                        // as loaded. Without that count, needLoadCount for that item would stay
                        // above zero.
                        Instantiate(poolItems[i]);
                        CheckLoadingCallback(UResourceCallbackType.每次加载回调);
                        loadedCount++;
                        tmpCount++;
                        poolItems[i].loadedCount++;
                        if (tmpCount >= maxCountPerFrame) return; 
                    }



                }
                // Loading is treated as finished only on a frame that created nothing, which is
                // one frame after the last copy. The completion event then fires.
                if (tmpCount == 0)
                {
                    startLoad = false;
                    if (OnResourceLoadOver != null)
                    {
                        OnResourceLoadOver();
                    }
                }
            }
    }

    private static void CheckLoadingCallback(UResourceCallbackType type)
    {
        if (poolEventFrequency == type && OnResourceLoading != null)
        {
            OnResourceLoading(GetLoadingPercent());
        }
    }
    private static float GetLoadingPercent()
    {
        // If nothing needed loading, totalLoadCount is 0 and loading is complete.
        return totalLoadCount == 0 ? 1f : loadedCount / (float)totalLoadCount;
    }

    /// <summary>
    /// Holds objects handed out by Spawn until ReSpawn or Release takes them out. GetSpawnedObjects
    /// returns a new array, so callers cannot change this list through it.
    /// </summary>
    private static List<GameObject> spawnedList = new List<GameObject>();
    public static GameObject[] GetSpawnedObjects()
    {
        return spawnedList.ToArray();
    }

    /// <summary>
    /// 计算剩余需要加载的数量
    /// </summary>
    private static void CheckNeedLoadItem()
    {
        // Sums count minus loadedCount over the items that are not yet full. Example: counts 5 and
        // 3 with 2 and 3 already made give totalLoadCount 3. loadedCount restarts at 0, so
        // progress covers only this run.
        loadedCount = 0;
        totalLoadCount = 0;
        for (int i = 0,max=poolItems.Count; i < max; i++)
        {
            if (poolItems[i].loadedCount >= poolItems[i].count) continue;
            totalLoadCount += poolItems[i].count - poolItems[i].loadedCount;
        }
    }

    /// <summary>
    /// 修改数量
    /// </summary>
    /// <param name="key"></param>
    /// <param name="addCount"></param>
    public static void AddItemCount(string groupName, string key, int addCount)
    {
        // Changes the target count of the first item matching both key and group. A negative
        // addCount lowers the target, but copies already in the pool are left as they are.
        for (int i = 0; i < poolItems.Count; i++)
        {
            if (poolItems[i].key == key && poolItems[i].groupName == groupName)
            {
                poolItems[i].count += addCount;
                return;
            }
        }
        HowinLog.Log("添加数量失败，没有在库中找到键值：" + key);
    }

    /// <summary>
    /// 通过键值获取UResourceItem
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private static UResourceItem GetPoolItemByType(string groupName, string type)
    {
        // This is a linear search, so when the same group and key are registered twice, the first
        // registration wins.
        for (int i = 0; i < poolItems.Count; i++)
        {
            if (poolItems[i].groupName == groupName && poolItems[i].key == type)
            {
                return poolItems[i];
            }
        }
        HowinLog.Log("池中未配置该对象！ ", groupName, type);
        return null;
    }


    /// <summary>
    /// 实例化
    /// </summary>
    /// <param name="item"></param>
    private static bool Instantiate(UResourceItem item)
    {
        // Prefers an assigned prefab. Otherwise it loads prefabPath from Resources and stores the
        // result on the item, so later copies skip the load.
        if (item.prefab != null)
        {
            Instantiate(item.prefab, item.groupName, item.key);
            return true;
        }
        if ((item.prefabPath != "" && item.prefabPath != null) && item.prefabPath.Length > 0)
        {
            item.prefab = Resources.Load<GameObject>(item.prefabPath);
            if (item.prefab == null)
            {
                stringBuilder.Clear();
                stringBuilder.AppendFormat("Group:{0}-Key:{1}加载Resources下{2}失败！", item.groupName, item.key, item.prefabPath);
                HowinLog.Error(stringBuilder.ToString());
                // After a failed load the item holds an empty GameObject as its prefab. Later
                // calls then take the first branch and clone that empty object instead of loading
                // the path again.
                item.prefab = new GameObject();
                return false;
            }
            Instantiate(item.prefab, item.groupName, item.key);
            return true;
        }

        stringBuilder.Clear();
        stringBuilder.AppendFormat("UResourceItem中路径和预制体都为空！{0}_{1}", item.groupName, item.key);
        HowinLog.Log(stringBuilder.ToString());
        return false;
    }

    /// <summary>
    /// Clones the prefab and renames it "&lt;name&gt; TAG:&lt;group&gt;_&lt;key&gt;" so that
    /// ReSpawn(obj) can parse it back, then pools it inactive. For example, prefab "Bullet" in
    /// group "Fx" with key "Hit" becomes "Bullet(Clone) TAG:Fx_Hit".
    /// </summary>
    private static void Instantiate(GameObject prefab, string groupName, string key)
    {
        GameObject obj = GameObject.Instantiate(prefab);
        stringBuilder.Clear();
        stringBuilder.AppendFormat("{0} TAG:{1}_{2}", obj.transform.name, groupName, key);
        obj.transform.name = stringBuilder.ToString();
        ReSpawn(obj, groupName, key);
    }

    /// <summary>
    /// 从制作的某个路径中加载物体
    /// </summary>
    /// <param name="resourcesPath">>在制作的路径</param>
    /// <param name="type">>如果物体内没有修改过名字，那么需要自定义type来区分其他的物体</param>
    private static void Instantiate(string resourcesPath, string groupName, string key)
    {
        GameObject prefab = Resources.Load<GameObject>(resourcesPath);
        Instantiate(prefab, groupName, key);
    }

    /// <summary>
    /// 增加预制体
    /// </summary>
    /// <param name="prefab"></param>
    public static void AddPoolItem(UResourceItem item)
    {
        poolItems.Add(item);
    }


    /// <summary>
    /// 开始加载进度的事件调用
    /// </summary>
    /// <param name="onLoadingCallback"></param>
    /// <param name="singleCallback"></param>
    /// <param name="onLoadOverCallback"></param>
    public static void StartLoad(OnResourceLoadingEventHandle onLoadingCallback, OnResourceLoadOverEventHandle onLoadOverCallback , bool singleCallback = true)
    {
        // With singleCallback, each handler is removed before it is added, so repeated StartLoad
        // calls with the same delegates keep one subscription. Without it, each call adds another
        // subscription.
        if ( singleCallback )
        {
            OnResourceLoading -= onLoadingCallback;
            OnResourceLoadOver -= onLoadOverCallback;
        }
        OnResourceLoading += onLoadingCallback;
        OnResourceLoadOver += onLoadOverCallback;
        CheckNeedLoadItem();
        startLoad = true;
    }

    /// <summary>
    /// 回收全部
    /// </summary>
    public static void ReleaseAll()
    {
        // Keys are copied into a list first because ReleaseGroup writes back into objPool, and
        // changing a Dictionary while enumerating it throws.
        List<string> keys = new List<string>(objPool.Keys);
        for (int i = 0, max = keys.Count; i < max; i++)
        {
            ReleaseGroup(keys[i]);
        }
        keys.Clear();
        keys = null;
    }

    /// <summary>
    /// 回收一组
    /// </summary>
    /// <param name="groupName"></param>
    public static void ReleaseGroup(string groupName)
    {
        if (objPool.ContainsKey(groupName))
        {
            tmpGroupList = objPool[groupName];
            List<string> keys = new List<string>(tmpGroupList.Keys);
            for (int i = 0, max = keys.Count; i < max; i++)
            {
                Release(groupName, keys[i], 0);
            }
            keys.Clear(); keys = null;
        }
    }


    

    /// <summary>
    /// 回收对象
    /// </summary>
    /// <param name="groupName">>TAG分组名称</param>
    /// <param name="type">>TAG类型名称</param>
    /// <param name="count">>要回收的数量</param>
    public static void Release(string groupName,string key, int count = 0)
    {
        // Destroys up to count pooled objects for the key, starting at the front of the list. A
        // count of 0, or one above the pool size, means all of them. Example: with 5 pooled, count
        // 3 leaves two, and count 0 destroys five and drops the key. Spawned objects are no longer
        // in the list, so they are untouched.
        tmpPoolList = null;
        stringBuilder.Clear();
        stringBuilder.AppendFormat("{0}_{1}", groupName, key);
        if (objPool.ContainsKey(groupName))
        {
            tmpGroupList = objPool[groupName];
            if (tmpGroupList.TryGetValue(key, out tmpPoolList))
            {
                if( tmpPoolList.Count > 0)
                {
                    if(count == 0 || count > tmpPoolList.Count){
                        count = tmpPoolList.Count;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (spawnedList.Contains(tmpPoolList[0]))
                        {
                            spawnedList.Remove(tmpPoolList[0]);
                        }
                        GameObject.Destroy(tmpPoolList[0]);
                        tmpPoolList.RemoveAt(0);
                    }
                    // An emptied key is removed so that CanSpawn and Spawn find no list for it.
                    // The group entry itself stays in objPool.
                    if (tmpPoolList.Count == 0)
                    {
                        tmpGroupList.Remove(key);
                    }
                    objPool[groupName] = tmpGroupList;
                    return;
                }
            }
        }
        else
        {
            HowinLog.Log("缓存池中没有组 " + groupName);
        }
    }

    public static void ReSpawn(GameObject obj)
    {
        ReSpawn(obj, "", "");
    }
    /// <summary>
    /// 回收单个对象
    /// </summary>
    /// <param name="gameObject">要回收的对象</param>
    public static void ReSpawn(GameObject obj, string groupName, string key)
    {
        if (obj == null)
        {
            HowinLog.Error("回收对象为空！！！");
            return;
        }
        stringBuilder.Clear();
        stringBuilder.AppendFormat("{0}_{1}", groupName, key);
        // An empty key means the group and key are parsed from the "TAG:<group>_<key>" name
        // suffix: the text after the last ':' is split at its last '_'. Example: "Bullet(Clone)
        // TAG:Fx_Big_Hit" gives group "Fx_Big" and key "Hit". Any groupName passed in is replaced.
        if (key.Length == 0)
        {

            key = obj.name;
            if (key.LastIndexOf(":") < 0)
            {
                HowinLog.Error("回收对象Name被修改后无法解析groupName与key，请手动传递！");
                return;
            }
            key = key.Replace("(Clone)", "");
            key = key.Substring(key.LastIndexOf(":") + 1);
            groupName = key.Substring(0, key.LastIndexOf('_'));
            key = key.Substring(key.LastIndexOf('_') + 1);
            stringBuilder.Clear();
            stringBuilder.Append(key);
        }
        // The object is parented under UResourceManager.Trans and deactivated before pooling, so
        // it stays hidden until Spawn activates it again.
        obj.transform.parent = UResourceManager.Trans;
        obj.SetActive(false);
        if (objPool.ContainsKey(groupName))
        {
            tmpGroupList = objPool[groupName];
            if (tmpGroupList.ContainsKey(key))
            {
                tmpGroupList[key].Add(obj);
            }
            else
            {
                tmpGroupList.Add(key, new List<GameObject>() { obj });
            }
            objPool[groupName] = tmpGroupList;
        }
        else
        {
            Dictionary<string, List<GameObject>> tmpGroup = new Dictionary<string, List<GameObject>>();
            tmpGroup.Add(key, new List<GameObject>() { obj });
            objPool.Add(groupName, tmpGroup);
        }
        if (spawnedList.Contains(obj))
        {
            spawnedList.Remove(obj);
        }
    }

    /// <summary>
    /// 获取缓存池中的指定对象
    /// </summary>
    /// <param name="type">缓存池分类</param>
    /// <returns></returns>
    public static GameObject Spawn(string groupName, string key)
    {
        // Takes the first pooled object for the group and key. If none is pooled, it falls back to
        // CheckDynamicInstantiate. A non-null result is activated and added to spawnedList, and it
        // stays parented under Trans.
        stringBuilder.Clear();
        stringBuilder.AppendFormat("{0}_{1}", groupName, key);
        GameObject result = null;
		if (objPool.ContainsKey (groupName)) {
			tmpGroupList = objPool[groupName];
			if (tmpGroupList.TryGetValue(key, out tmpPoolList) && tmpPoolList.Count > 0)
			{
				result = tmpPoolList[0];
				tmpPoolList.RemoveAt(0);
				tmpGroupList[key] = tmpPoolList;
				objPool[groupName] = tmpGroupList;
			}else
			{
				HowinLog.Log("池中预存对象不足："+stringBuilder.ToString());
				result = CheckDynamicInstantiate(groupName, key);
			}
		} else
		{
			stringBuilder.Clear();
			stringBuilder.AppendFormat("组 {0} 中没有键名为 {1} 的缓存对象！", groupName, key);
			HowinLog.Log(stringBuilder.ToString());
			result = CheckDynamicInstantiate(groupName, key);
		}

        if (null != result)
        {
            result.SetActive(true);
            spawnedList.Add(result);
        }
        return result;
    }

    private static bool CanSpawn(string groupName,string key)
    {
        
        if (objPool.ContainsKey(groupName))
        {
            tmpGroupList = objPool[groupName];
            if (tmpGroupList.TryGetValue(key, out tmpPoolList) && tmpPoolList.Count>0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tries an object that is already pooled first. Next, if the registered item has
    /// dynamicInstantiate set, it makes a copy: Instantiate files the copy into the pool via
    /// ReSpawn, and Spawn then takes it out. Returns null when the item is unregistered, dynamic
    /// creation is off, or creation fails.
    /// </summary>
    private static GameObject CheckDynamicInstantiate(string groupName, string key)
    {
        if (CanSpawn(groupName, key))
        {
            return Spawn(groupName, key);
        }
        GameObject result = null;

        UResourceItem itemData = GetPoolItemByType(groupName, key);
        if (itemData == null)
        {
            stringBuilder.Clear();
            stringBuilder.AppendFormat("列表中找不到该条数据:{0}_{1}", groupName, key);
            HowinLog.Log(stringBuilder.ToString());
            return null;
        }
        else
        {
            if (itemData.dynamicInstantiate)
            {
                if(Instantiate(itemData))
                    result = Spawn(groupName, key);
            }
            else
            {
                stringBuilder.Clear();
                stringBuilder.AppendFormat("池中预存对象不足且不准动态生成：{0}_{1}", groupName, key);
                HowinLog.Log(stringBuilder.ToString());
                return null;
            }
        }

        return result;
    }

    /// <summary>
    /// 动态生成缓存池中获取缓存对象
    /// </summary>
    /// <param name="groupName"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static GameObject DynamicSpawn(UResourceItem itemData)
    {
        // Registers the item only when no item with the same group and key exists. An earlier
        // registration's settings, including dynamicInstantiate, therefore override the ones
        // passed here.
        if (GetPoolItemByType(itemData.groupName, itemData.key) == null)
        {
            AddPoolItem(itemData);
        }
        return CheckDynamicInstantiate(itemData.groupName, itemData.key);
    }

    

}

/// <summary>
/// Describes one pool entry: the group and key address, the prefab or Resources path to clone, how
/// many copies OnUpdate preloads, and whether Spawn may create extras once the pool runs out.
/// </summary>
[Serializable]
public class UResourceItem
{
    /// <summary>
    /// 组名
    /// </summary>
    [EditorName("组名")]
    public string groupName;

    /// <summary>
    /// 键名
    /// </summary>
    [EditorName("键名")]
    public string key;

    /// <summary>
    /// 预制体
    /// </summary>
    [EditorName("预制体")]
    public GameObject prefab;

    /// <summary>
    /// 资源路径
    /// </summary>
    [EditorName("Resources路径")]
    public string prefabPath;

    /// <summary>
    /// 初始生成数量
    /// </summary>
    [EditorName("初始生成数量")]
    public int count = 1;

    /// <summary>
    /// 生成数量不足时是否允许动态生成
    /// </summary>
    [EditorName("数量不足时动态生成")]
    public bool dynamicInstantiate = false;

    /// <summary>
    /// Counts the copies OnUpdate has already made for this item, and OnUpdate compares it with
    /// count to find the remaining work. CheckNeedLoadItem does not reset it.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int loadedCount = 0;

    public UResourceItem(string groupName, string key, GameObject prefab, string prefabPath, int count = 1, bool dynamicInstantiate = false)
    {
        this.groupName = groupName;
        this.key = key;
        this.prefab = prefab;
        this.prefabPath = prefabPath;
        this.count = count;
        this.dynamicInstantiate = dynamicInstantiate;
    }

    /// <summary>
    /// The prefab-only constructor sets the path to an empty string, which Instantiate treats as
    /// having no path.
    /// </summary>
    public UResourceItem(string groupName, string key, GameObject prefab, int count = 1, bool dynamicInstantiate = false)
    {
        this.groupName = groupName;
        this.key = key;
        this.prefab = prefab;
        this.prefabPath = "";
        this.count = count;
        this.dynamicInstantiate = dynamicInstantiate;
    }

    public UResourceItem(string groupName, string key, string prefabPath, int count = 1, bool dynamicInstantiate = false)
    {
        this.groupName = groupName;
        this.key = key;
        this.prefab = null;
        this.prefabPath = prefabPath;
        this.count = count;
        this.dynamicInstantiate = dynamicInstantiate;
    }
}
