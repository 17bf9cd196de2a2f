/*
 * Loads cross-promotion entries with their images and hands out entries for display. Initialize
 * and InitializeAll fetch a list from GMGSDK on device, or parse the testData JSON in the editor.
 * The list becomes the data array, and DownImg fetches each entry's icon, banner and detail image
 * with up to three tries each, then marks the entry done. StartDownImg instead replaces data with
 * a single entry and reports each loaded image through a callback. GetPromontion picks a random
 * done entry that has the requested textures, and OpenUrl runs an entry's click event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromotionManager : MonoBehaviour
{
    public static PromotionManager instance;

    /// <summary>
    /// Current entries, rebuilt by each load callback and by DownImgLater, so GetPromontion only
    /// sees the most recent set.
    /// </summary>
    private PromotionDataVO[] data;
    /// <summary>
    /// When false, InitializeAll does nothing and PromotionBtn shows nothing, through
    /// CheckIsPromotion.
    /// </summary>
    public bool Is_ShowPromotion = true;

    private PromotionDataVO dataVO;
    /// <summary>
    /// Blocks repeat InitializeAll requests; it is cleared when the SDK returns null so a later
    /// call can try again.
    /// </summary>
    private bool isLoadData = false;
    /// <summary>
    /// Tries per image. The test errorcount-- &gt; 0 runs the loop body exactly this many times,
    /// with errorcount 3, 2, then 1.
    /// </summary>
    const int ERROR_COUNT = 3;
    void Awake()
    {
        instance = this;

        // Kept across scene loads so the loaded entries and their textures remain available.
        DontDestroyOnLoad(this);
    }
    public void Initialize()
    {
        LoadData();
        CheckIsPromotion();
    }
    public void InitializeAll()
    {

        if (!Is_ShowPromotion)
            return;
        if (isLoadData) return;

        isLoadData = true;

        if (Application.isEditor)
        {
            LoadDataCallback2(testData);
        }
        else
        {
            GMGSDK.GetGamePromotionData(false, 1, (List<GameShowData> _list) =>
            {
                // A null list clears the flag for a retry but is still passed on, where
                // LoadDataCallback only logs it.
                if (_list == null){
                    isLoadData = false;
                }
                LoadDataCallback(_list);
              Debug.LogError("Initilize All! _list.Count = " + (_list == null ? 0 : _list.Count));
            });
        }
    }
    public bool CheckIsPromotion()
    {
        return Is_ShowPromotion;
    }


    public void LoadData()
    {
        //获取推荐数据
        if (Application.isEditor)
        {
            LoadDataCallback2(testData);
        }
        else
        { 
            GMGSDK.GetGamePromotionData(true, 0, LoadDataCallback);
        }
    }
    public string testData = "[{\"id\":\"12\",\"title\":\" PUSH COC\",\"description\":\"PUSH11111\",\"download_link\":\"com.supercell.clashofclans\",\"icon\":\"http://images.example/ads/icon.jpg\",\"screen\":1,\"url_scheme\":\"com.example.game\",\"img\":\"http://images.example/ads/detail.jpg\",\"banner\":\"http://banners.example/banner.jpg\"}]";


    /// <summary>
    /// Copies every SDK entry, including its click event, into a new PromotionDataVO, then starts
    /// the image download. A null or empty list leaves data unchanged.
    /// </summary>
    void LoadDataCallback(List<GameShowData> _list)
    {
        if (_list != null && _list.Count > 0)
        {
            int count = _list.Count;
            data = new PromotionDataVO[count];
            for (int i = 0; i < count; i++)
            {
                PromotionDataVO tempData = new PromotionDataVO();
                tempData.id = _list[i].id;
                tempData.title = _list[i].title;
                tempData.description = _list[i].description;
                tempData.download_link = _list[i].downloadUrl;
                tempData.icon = _list[i].icon;
                tempData.img = _list[i].img;
                tempData.banner = _list[i].banner;
                tempData.clickEvent = _list[i].clickEvt;
                data[i] = tempData;
            }

            StartCoroutine(DownImg());
        }
        else
        {
            Debug.LogError("wrong");
        }
    }

    void LoadDataCallback2(string dataStr)
    {
        if (string.IsNullOrEmpty(dataStr))
        {
            Debug.LogError("内推数据为空");
        }
        else
        {
            var result = (List<object>)MiniJSON.Json.Deserialize(dataStr);
            if (result == null || result.Count == 0)
            {

                Debug.LogError("内推数据为空");
            }
            else
            {
                // Cuts the parsed list down to at most two entries by removing random items; five
                // entries lose three random picks, and the remaining two keep their order.
                while (result.Count > 2)
                {
                    result.RemoveAt(UnityEngine.Random.Range(0, result.Count));
                }

                data = new PromotionDataVO[result.Count];
                for (int i = 0; i < result.Count; i++)
                {
                    var item = (Dictionary<string, object>)result[i];
                    PromotionDataVO tempData = new PromotionDataVO();
                    // Each entry must carry the id, title, description, download_link, icon, img
                    // and banner keys. No click event is set here, so OpenUrl only shows the
                    // editor tip for these entries.
                    tempData.id = int.Parse(item["id"].ToString());
                    tempData.title = item["title"].ToString();
                    tempData.description = item["description"].ToString();
                    tempData.download_link = item["download_link"].ToString();
                    tempData.icon = item["icon"].ToString();
                    tempData.img = item["img"].ToString();
                    tempData.banner = item["banner"].ToString();
                    data[i] = tempData;
                }

                StartCoroutine(DownImg());
            }
        }
    }
    /// <summary>
    /// A null entry is ignored. In the editor a tip naming the position is shown, and any click
    /// event receives the position as an int.
    /// </summary>
    public void OpenUrl(PromotionPos pos, PromotionDataVO vo)
    {
        if (vo == null) return;
        if (Application.isEditor)
        {
            UPanelManager.Instance.ShowTips("测试内推打开: " + pos);  
        }
        if (vo.clickEvent != null)
        {
            vo.clickEvent.Invoke((int)pos);
        }

        
    }

    /// <summary>
    /// 随机资源，暂时控制只有两个内推
    /// </summary>
    private List<int> randomList = new List<int>();

    /// <summary>
    /// Handles entries one after another, and within each entry the icon, then the banner, then the
    /// detail image, waiting for each request before starting the next.
    /// </summary>
    IEnumerator DownImg()
    {
        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO tempData = data[i];
            int errorcount = ERROR_COUNT;

            while (errorcount-- > 0)
            {
                var www = new WWW(tempData.icon);

                yield return www;
                // A try succeeds only with no error and a texture wider than 32 pixels; anything
                // else is disposed and retried.
                Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
                if (null != texture && texture.width > 32)
                {
                    tempData.iconTexture = texture;
                    break;
                }
                else
                {
                    www.Dispose();
                    www = null;
                }
            }

            errorcount = ERROR_COUNT;
            while (errorcount-- > 0)
            {
                var www = new WWW(tempData.banner);

                yield return www;
                Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
                if (null != texture && texture.width > 32)
                {
                    tempData.bannerTexture = texture;
                    break;
                }
                else
                {
                    www.Dispose();
                    www = null;
                }
            }

            errorcount = ERROR_COUNT;
            while (errorcount-- > 0)
            {
                var www = new WWW(tempData.img);

                yield return www;
                Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
                if (null != texture && texture.width > 32)
                {
                    tempData.imgTexture = texture;
                    break;
                }
                else
                {
                    www.Dispose();
                    www = null;
                }
            }
            // Set even when every try failed, so isDone means finished, not successful;
            // GetPromontion checks the textures separately.
            tempData.isDone = true;
        }
    }



    public void StartDownImg(PromotionDataVO tempData, Action call = null)
    {
        StartCoroutine(DownImgLater(tempData, call));
    }

    /// <summary>
    /// Replaces data with this one entry. call runs after each image that succeeds.
    /// </summary>
    public IEnumerator DownImgLater(PromotionDataVO tempData, Action call = null)
    {


        // Replaces whatever DownImg or earlier calls loaded, so afterwards GetPromontion can only
        // return this entry.
        data = new PromotionDataVO[] { tempData };
        this.dataVO = tempData;
        int errorcount = ERROR_COUNT;

        while (errorcount-- > 0)
        {
            var www = new WWW(tempData.icon);

            yield return www;
            Debug.LogError(" error " + www.error + "icon " + tempData.icon);
            Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
            if (null != texture && texture.width > 32)
            {
                tempData.iconTexture = texture;
                if (call != null){
                    // call fires after every image that loads, so it runs zero to three times and
                    // gives no separate signal when all three are finished.
                    call();
                }
                Debug.LogError("获取到贴图：" + tempData.icon);
                break;
            }
            else
            {
                www.Dispose();
                www = null;
            }
        }
        errorcount = ERROR_COUNT;
        while (errorcount-- > 0)
        {
            var www = new WWW(tempData.banner);

            yield return www;
            Debug.LogError(" error " + www.error + "Banner " + tempData.banner);
            Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
            if (null != texture && texture.width > 32)
            {
                tempData.bannerTexture = texture;
                if (call != null)
                {
                    call();
                }
                Debug.LogError("获取到banner" + tempData.banner);
                break;
            }
            else
            {
                www.Dispose();
                www = null;
            }
        }

        errorcount = ERROR_COUNT;

        while (errorcount-- > 0)
        {
            var www = new WWW(tempData.img);

            yield return www;
            Debug.LogError(" error " + www.error + "Banner " + tempData.img);
            Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
            if (null != texture && texture.width > 32)
            {
                tempData.imgTexture = texture;
                if (call != null)
                {
                    call();
                }
                Debug.LogError("获取到img" + tempData.img);
                break;
            }
            else
            {
                www.Dispose();
                www = null;
            }
        }

        tempData.isDone = true;


    }

    public PromotionDataVO GetPromontion(PromotionType type, bool hasDetail)
    {
        if (data == null || data.Length == 0) return null;

        randomList.Clear();
        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO temp = data[i];
            if (!temp.isDone) continue;
            // An entry qualifies when it is done and has the texture for type, plus the detail
            // texture when hasDetail is set. For example, with hasDetail an entry with an icon but
            // no detail image is skipped. Any type other than ICON or BANNER never qualifies.
            bool hasImg = false;
            if (type == PromotionType.ICON)
            {
                hasImg = (temp.iconTexture != null);
            }
            else if (type == PromotionType.BANNER)
            {
                hasImg = (temp.bannerTexture != null);
            }

            if (hasImg)
            {
                if (hasDetail) hasImg = (temp.imgTexture != null);
            }

            if (hasImg) randomList.Add(i);
        }
        if (randomList.Count > 0)
        {
            int randomIndex = 0;
            // Indices of qualifying entries are gathered and one is drawn uniformly; qualifiers
            // {0, 2} return entry 0 or 2 with equal odds.
            if (randomList.Count == 1)
            {
                randomIndex = randomList[0];
            }
            else
            {
                randomIndex = randomList[UnityEngine.Random.Range(0, randomList.Count)];
            }

            return data[randomIndex];
        }

        return null;
    }

    [ContextMenu("输出Data")]
    public void LogTestData()
    {
        if (data == null || data.Length == 0)
        {
            return;
        }

        for (int i = 0; i < data.Length; i++)
        {
            var d = data[i];
        }
    }
}
