/*
 * Pools road segment objects per map theme. Awake makes one dictionary per theme and spawns the
 * start road. LoadAsset starts LoadSceneAsset, which asks GroundManager for every theme and sub-id
 * with its copy count. It builds each segment from serialized data, parks the copies inactive in
 * the pools via addObject, and advances loadedAssetPercent to 0.5 before calling the callback.
 * getObject hands out pooled copies keyed by names like "Road_2_3". It falls back to a fresh build
 * from segment data, then to a Resources prefab. The class also spawns the pickup and enemy-hurt
 * effects through UResourceManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetManager : MonoBehaviour
{
    public static AssetManager instance;

    /// <summary>
    /// Sizes dicArrys in Awake. Theme numbers 1..countThemes map to array index theme-1, so a theme
    /// above this count throws.
    /// </summary>
    [HowinInspectorLabel("地图的风格总数")]
    public int countThemes = 4;
    /// <summary>
    /// One dictionary per theme, keyed by segment name, holding spare instances in the order they
    /// were added.
    /// </summary>
    public Dictionary<string, List<GameObject>>[] dicArrys;
    /// <summary>
    /// Shared scratch list that receives TryGetValue results in both addObject and getObject.
    /// </summary>
    List<GameObject> tmpList;

    Transform trans;
    /// <summary>
    /// Pooled objects are parked at y=1000.
    /// </summary>
    Vector3 initLocation = new Vector3(0f, 1000f, 0f);

    public OnAssetLoaded assetLoadedCallBack;
    public OnAssetLoaded removeAndLoadCallback;

    [HideInInspector]
    public float loadedAssetPercent = 0;
    bool assetLoaded = false;
    int id = -1;

    public int[] SceneLoopTime;
    public static int createIndex = 0;
    public static int destroyIndex = 0;
    public string pickUpParticleName = "pickup_Coin";
    public string enemyHurtEffectName = "daoguang";
    GameObject pickUpParticle;

    void Awake()
    {
        instance = this;
        dicArrys = new Dictionary<string, List<GameObject>>[countThemes];
        for (int i = 0; i < countThemes; i++)
        {
            dicArrys[i] = new Dictionary<string, List<GameObject>>();
        }
        //加载一个默认的开始地图
        //开始的地图实体


        trans = transform;

        // The start road is placed at the origin and is never added to the pools.
        GameObject StartObj = Instantiate(Resources.Load<GameObject>("Openning/StartRoad"), Vector3.zero, Quaternion.identity);
        StartObj.SetActive(true);
    }

    /// <summary>
    /// Resets progress and stores the callback, which LoadSceneAsset invokes at its end.
    /// </summary>
    public void LoadAsset(OnAssetLoaded callBack)
    {
        HowinLog.Log("LoadAsset");
        SceneLoopTime = new int[countThemes];
        assetLoadedCallBack = callBack;
        loadedAssetPercent = 0;
        StartCoroutine("LoadSceneAsset");
    }

    IEnumerator LoadSceneAsset()
    {
        yield return 1;

        pickUpParticle = Resources.Load<GameObject>(@"Prefab/" + pickUpParticleName);
        enemyHurtEffect = Resources.Load<GameObject>(@"Prefab/" + enemyHurtEffectName);
        // Without a PlayerControl instance no roads are pooled. Progress stays 0, but assetLoaded
        // is still set and the callback still runs.
        if (PlayerControl.Instance != null)
        {
            Dictionary<int, Dictionary<int, LoadMapInfo>> mapSubIdDic = new Dictionary<int, Dictionary<int, LoadMapInfo>>();

            
            GroundManager.instance.mapRandom.GetAllMapID(mapSubIdDic, GroundManager.instance.GetMapRandomDict());
            // total counts sub-ids across all themes. Each segment that is found adds 0.5/total,
            // e.g. 0.05 when total is 10. Missing segments add nothing, so the value is set to
            // exactly 0.5 afterwards.
            int total = 0;
            foreach (int theme in mapSubIdDic.Keys)
            {
                total += mapSubIdDic[theme].Keys.Count;
            }

            foreach (int theme in mapSubIdDic.Keys)
            {
                Dictionary<int, LoadMapInfo> subIds = mapSubIdDic[theme];
                foreach (int subId in subIds.Keys)
                {
                    string segmentName = "Road_" + theme + "_" + subId;

                    GameObject obj = GetRoadSystemObj(segmentName);
                    if (obj != null)
                    {
                        int num = subIds[subId].num;

                        // The first copy reuses the object already built for the null check; each
                        // extra copy is a fresh build. num 3 gives obj plus two more builds.
                        for (int i = 1; i <= num; i++)
                        {
                            if (i == 1)
                                addObject(obj, false);
                            else
                                addObject(GetRoadSystemObj(segmentName), false);
                        }

                        loadedAssetPercent += 0.5f / total;
                        // Yields a frame per segment type so building is spread across frames.
                        yield return 1;
                    }
                    else
                    {
                        HowinLog.Error("Scene" + theme + "/Road_" + theme + "_" + subId + " 不存在！");
                    }
                }
            }
            
            loadedAssetPercent = 0.5f;
        }
        assetLoaded = true;
        HowinLog.Log("LoadSceneAsset End!");
        assetLoadedCallBack();
    }

    /// <summary>
    /// Parks and pools an instance. Names starting with "Tutorial" are destroyed, and "(Clone)" is
    /// stripped so the key matches names like "Road_1_2". A name without "_" is not pooled. The
    /// second part must parse as an int theme or int.Parse throws. The instance is parented under a
    /// "Map{theme}" child that is created on first use.
    /// </summary>
    public void addObject(GameObject _obj, bool isActive = true)
    {
        _obj.transform.position = initLocation;
        _obj.SetActive(isActive);
        if (_obj.name.IndexOf("Tutorial") == 0)
        {
            Destroy(_obj);
            return;
        }
        _obj.name = _obj.name.Replace("(Clone)", "");
        string tag = _obj.name;
        string[] arr = tag.Split('_');
        if (arr.Length == 1)
            return;
        int theme = int.Parse(arr[1]);
        Transform themeObj = trans.Find("Map" + theme);

        if (themeObj == null)
        {
            themeObj = new GameObject("Map" + theme).transform;
            themeObj.parent = trans;
        }

        _obj.transform.parent = themeObj;

        if (dicArrys[theme - 1].TryGetValue(tag, out tmpList))
        {
            // On a low-quality, low-end device each key keeps at most one instance, and extra ones
            // are destroyed.
            if (QualityManager.isLow && USDKManager.Instance.lowDevice)
            {
                if (tmpList.Count > 0)
                {
                    Destroy(_obj);
                }
                else
                {
                    tmpList.Add(_obj);
                }
            }
            else
            {
                // Prevents the same instance from being queued twice.
                if (tmpList.Contains(_obj))
                {
                    HowinLog.Log(_obj + "already exist");
                }
                else
                    tmpList.Add(_obj);
            }

        }
        else
        {
            tmpList = new List<GameObject>();
            tmpList.Add(_obj);
            dicArrys[theme - 1].Add(tag, tmpList);
        }
    }

    /// <summary>
    /// Takes the oldest pooled instance and detaches it, keeping whatever active state it was
    /// pooled with. If none is pooled, it builds from segment data, then tries the
    /// "Scene{theme}/{tag}" prefab, and returns null if neither exists. For "Road_3_1", theme is 3
    /// and the pool used is dicArrys[2].
    /// </summary>
    public GameObject getObject(string _tag)
    {
        GameObject _obj;
        int theme = int.Parse(_tag.Split('_')[1]);
        if (dicArrys[theme - 1].TryGetValue(_tag, out tmpList))
        {
            if (tmpList.Count > 0)
            {
                _obj = tmpList[0];
                tmpList.RemoveAt(0);
                _obj.transform.parent = null;
                return _obj;
            }
        }
        _obj = GetRoadSystemObj(_tag);
        if (_obj != null)
            return _obj;

        GameObject obj;
        obj = (GameObject)Resources.Load("Scene" + theme + "/" + _tag, typeof(GameObject));
        if (obj != null)
        {
            _obj = Instantiate(obj);
            HowinLog.Error("*********map: " + _obj.name + " error********");
            _obj.name = _tag;
            Resources.UnloadUnusedAssets();
            if (_obj != null)
                return _obj;
        }
        else
        {
            HowinLog.Log("Scene" + theme + "/" + _tag + " 不存在!");
        }
        return null;
    }

    /// <summary>
    /// Random.Range with ints excludes its maximum, so with GetMaxSubID returning 5 the result is 1
    /// to 5.
    /// </summary>
    public int GetNextMapId(int theme)
    {
        print("GetNextMapId:" + theme);

        //在最大值上+1是为了不产生死图
        return UnityEngine.Random.Range(1, GetMaxSubID(theme)+1);
    }

    private int GetMaxSubID(int themeId)
    {
        return 5;
    }

    public GameObject GetRoad(int themeId, int id = 1)
    {
        HowinLog.Log("GetRoad:" + themeId + " " + id);
        return getObject("Road_" + themeId + "_" + id);
    }

    /// <summary>
    /// Each call builds a new root named after the segment, with an empty "model" child at identity
    /// local transform. RoadModelConfig then fills it in. Returns null when no segment asset
    /// exists.
    /// </summary>
    private GameObject GetRoadSystemObj(string segmentName)
    {
        Segment segment = LoadRoadSystemSegment(segmentName);
        if (segment == null)
            return null;

        // Create the root game object.
        GameObject obj = new GameObject(segmentName);

        // Create the 3D model game object.
        Transform modelTrans = new GameObject("model").transform;
        modelTrans.parent = obj.transform;
        modelTrans.localPosition = Vector3.zero;
        modelTrans.localRotation = Quaternion.identity;
        modelTrans.localScale = Vector3.one;

        // Create the segment.
        RoadModelConfig.CreateChunkFromSegmentGenerators(segment, obj.transform, modelTrans);

        return obj;
    }

    /// <summary>
    /// Reads "Segments/{name}" bytes and deserializes them with SegmentFactory. The segment's id is
    /// set to the asset name, then the TextAsset is unloaded because only the deserialized segment
    /// is kept.
    /// </summary>
    public static Segment LoadRoadSystemSegment(string segmentName)
    {
        TextAsset segmentAsset = Resources.Load("Segments/" + segmentName, typeof(TextAsset)) as TextAsset;
        if (segmentAsset == null)
            return null;

        // Load the segment.
        Segment segment = (Segment)DataSerializer.Deserialize(segmentAsset.bytes, SegmentFactory.Instance);
        segment.id = segmentAsset.name;

        Resources.UnloadAsset(segmentAsset);

        return segment;
    }

    /// <summary>
    /// Throttled: returns null if called within 0.1 s of the last spawn. Because preTime starts at
    /// 0, calls in the first 0.1 s of game time also return null, so callers must handle null.
    /// pickUpParticle is loaded in LoadSceneAsset.
    /// </summary>
    public GameObject getPickupParticle()
    {
        if (Time.time - preTime <= 0.1f)
            return null;

        preTime = Time.time;

        UResourceItem item=new UResourceItem (PrefabGroupNameConfig.CustomName,pickUpParticle.name,pickUpParticle,1,true);
        return UResourceManager.DynamicSpawn(item);
    }
    float preTime;

    GameObject enemyHurtEffect;
    /// <summary>
    /// Not throttled. enemyHurtEffect is only assigned in LoadSceneAsset, so LoadAsset must have
    /// run first.
    /// </summary>
    public GameObject GetEnemyHurtEffect()
    {
        UResourceItem item = new UResourceItem(PrefabGroupNameConfig.CustomName, enemyHurtEffect.name, enemyHurtEffect, 1, true);
        return UResourceManager.DynamicSpawn(item);
    }
}
