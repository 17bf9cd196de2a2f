/*
 * Keeps versioned asset bundles in a local folder in step with a server and loads assets from
 * them. Awake reads the bundled config, picks the server and local roots, and reads the saved info
 * list. DownAsset then runs a chain of coroutines: DownTime fetches a version number, DownInfo
 * fetches the full list and compares it with the local files, and DownItem fetches each stale
 * file, while CompleteCallback ends any branch. The phases share loadCurr, loadTotal, loadLabel
 * and isError, which Update turns into progress reports, and loadList, which carries pending work
 * from one phase to the next. Every download ends in an eight-byte trailer holding the byte sum of
 * the rest, and GetAsset reads bundles back through the same list, loading their dependencies too.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 单例。负责从服务器下载文件并缓存到本地
/// </summary>
public class UAssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Remote and local name of the bundle list; both sides prefix it with config.version and an
    /// underscore.
    /// </summary>
    private const string INFO_NAME = "info";
    /// <summary>
    /// Name of the small file that holds only the online version number; it is fetched first to
    /// decide whether the list must be fetched.
    /// </summary>
    private const string TIME_NAME = "time";//检测更新
    /// <summary>
    /// AddError lets this many consecutive failures pass and flags an error on the next one, so the
    /// ninth failed request in a row ends the phase.
    /// </summary>
    private const int ERROR_COUNT_MAX = 8;
    /// <summary>
    /// Length of the checksum trailer at the end of each downloaded file, read as a little-endian
    /// ulong.
    /// </summary>
    private const int CRC_COUNT = 8;
    /// <summary>
    /// Threshold for the summed vo.size of pending files; at or above it, DownInfo asks through the
    /// network tip callback before downloading.
    /// </summary>
    private const int NET_TIP_SIZE = 2;//提示的文件大小

    private const string LOAD_LABEL_TIME = "正在连接服务器";
    private const string LOAD_LABEL_INFO = "正在比较资源列表";
    private const string LOAD_LABEL_ITEM = "正在下载";
    private const string LOAD_ERROR_NO_NET = "没有网络";
    private const string LOAD_ERROR_WWW_ERROR = "下载出错";

    //单例
    private static UAssetBundleManager mInstance;

    private IAssetBundleEditorLoad editorLoad;

    /// <summary>
    /// Scratch sum written by both verify methods; its value only means something right after one
    /// of them returns.
    /// </summary>
    ulong verifyCrc = 0;//验证时使用的CRC

    ABConfig config = null;
    bool isComplete = true;
    /// <summary>
    /// In DownTime it only signals that a bad file exists; from DownInfo on it holds indices into
    /// the online list, which DownItem consumes from the end.
    /// </summary>
    List<int> loadList = new List<int>();//要下载的列表
    /// <summary>
    /// Filled by StartLoopList with the requested bundle id followed by every id it depends on,
    /// each listed once.
    /// </summary>
    List<int> depList = new List<int>();//要载入的依赖列表
    string loadLabel = "";
    /// <summary>
    /// Reported to the completion callback as its negation; set by AddError, by a missing network,
    /// or by declining the size prompt.
    /// </summary>
    bool isError = false;//是发生错误，该进度表示网络不正常
    int errorCount = 0;//查询网络状态时，多次失败表示网络不稳定
    string serverPath = "";
    string rootPath = "";

    System.Action mNetworkTipCallback;//网速慢回调
    System.Action<bool> mCompleteCallback;
    System.Action<int, string> mProgressCallback;

    /// <summary>
    /// Single in-flight request; CreatWWW disposes any previous one, and GetProgress reads its
    /// progress.
    /// </summary>
    WWW www;

    /// <summary>
    /// 当前下载进度
    /// </summary>
    int loadCurr;

    /// <summary>
    /// 需要下载的文件数量
    /// </summary>
    int loadTotal;
    /// <summary>
    /// List read from the local info file and replaced by onlineInfoData when item downloads start;
    /// its bundle references are the ones that GetAsset and Unload use.
    /// </summary>
    ABInfoData LocalInfoData;
    ABInfoData onlineInfoData;

    /// <summary>
    /// Order matters: InitPath needs config for its mode and version, and CreatInfo needs rootPath
    /// and config.version to find the saved list. The static wrappers below go through mInstance,
    /// so they throw a NullReferenceException if called before this Awake.
    /// </summary>
    private void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
        InitABVersion();
        InitPath();
        CreatInfo();
        InitAB();
    }

    public static void SetCompleteCallback(System.Action<bool> completeCallback)
    {
        mInstance.mCompleteCallback = completeCallback;
    }

    public static void SetProgressCallback(System.Action<int, string> progressCallback)
    {
        mInstance.mProgressCallback = progressCallback;
    }

    public static void SetNetworkTipCallback(System.Action networkTipCallback)
    {
        mInstance.mNetworkTipCallback = networkTipCallback;
    }

    /// <summary>
    /// Starts an update, or, while one is running, answers the size prompt; see DownAssetSelf.
    /// </summary>
    public static void DownAsset(bool down)
    {
        mInstance.DownAssetSelf(down);
    }

    public static T GetAsset<T>(string path) where T : Object
    {
        return mInstance.GetAssetSelf<T>(path);
    }

    public static void Unload()
    {
        mInstance.UnloadSelf();
    }

    void InitAB()
    {
        isComplete = true;
    }

    void InitABVersion()
    {
        // A missing config is logged and a default one is saved, so the rest of Awake still has a
        // pathType and a version.
        TextAsset configTxt = Resources.Load<TextAsset>("AssetBundle/config");
        config = new ABConfig();
        if (configTxt == null)
        {
            HowinLog.Error("找不到版本文件！AssetBundle/config.txt");
            config.SaveConfig();
        }
        else
        {
            config.ParseConfig(configTxt.text);
        }
    }

    /// <summary>
    /// 根据模式设置部分属性
    /// </summary>
    void InitPath()
    {
        // Only the Windows editor and Android set paths here, so on other platforms serverPath and
        // rootPath stay empty. In editor mode, assets come from the editor loader instead.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (config.pathType == ABPath.编辑)
            {
                editorLoad = GetComponent<IAssetBundleEditorLoad>();
                if (editorLoad == null)
                {
                    Debug.LogError("ABManager 上需要添加 ABEditorLoad");
                }
            }
            else if (config.pathType == ABPath.测试)
            {
                // Test mode reads release bundles for the current version straight from the
                // project folder through a file URL, while still caching to the persistent data
                // path.
                serverPath = "file://" + Path.GetDirectoryName(Application.dataPath) + "/Bundle/Release/" + config.version + "/";
                rootPath = Application.persistentDataPath + "/";
            }
            else if (config.pathType == ABPath.线上)
            {
                SetPath();
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            SetPath();
        }
    }

    private void SetPath()
    {
        // Falls back to id 0 when no SDK linker instance exists; the server folder is chosen per
        // app id.
        var serverId = 0;
        if (USDKLinker.Instance != null)
        {
            serverId = USDKLinker.Instance.appId;
        }
        serverPath = "http://res.example/" + serverId + "/";
        rootPath = Application.persistentDataPath + "/";
    }

    void Update()
    {
        // Reports every frame only while a chain is running, between DownAssetSelf clearing
        // isComplete and CompleteCallback setting it.
        if (mProgressCallback != null && !isComplete)
            mProgressCallback(GetProgress(), loadLabel);
    }

    void CompleteCallback()
    {
        isComplete = true;
        // Success is the inverse of isError, so the caller sees false after a failed chain, a
        // missing network or a declined prompt.
        if (mCompleteCallback != null)
            mCompleteCallback(!isError);
    }

    void NetworkTipCallback()
    {
        if (mNetworkTipCallback != null)
            mNetworkTipCallback();
    }

    int GetProgress()
    {
        // Returns 0 while loadCurr is 0, so the first file of a DownItem batch shows no partial
        // progress.
        if (loadTotal <= 0 || loadCurr <= 0)
            return 0;

        int curr = mInstance.loadCurr;
        if (www != null)
        {
            curr += Mathf.FloorToInt(www.progress * 100);
        }
        // Each file is worth 100 points, and the sum is divided by the file count. Example: 4
        // files with 2 done and the current request at 50% give (200 + 50) / 4 = 62.
        // Single-request phases have loadTotal 1, so DownInfo starting at 50 with a request at 40%
        // shows 90. The result is capped at 100.
        return Mathf.Min(curr / Mathf.Max(mInstance.loadTotal, 1), 100);
    }

    /// <summary>
    /// 实例化 WWW
    /// </summary>
    /// <param name="fileName"></param>
    void CreatWWW(string fileName)
    {
        DelWWW();
        HowinLog.Log("WWW", serverPath + config.version + "_" + fileName);
        // The remote name is the version, an underscore and the file name, matching the local name
        // that GetFilePath builds.
        www = new WWW(serverPath + config.version + "_" + fileName);
    }

    /// <summary>
    /// 删除WWW
    /// </summary>
    void DelWWW()
    {
        if (www != null)
        {
            www.Dispose();
            www = null;
        }
    }

    /// <summary>
    /// 启动下载线程
    /// </summary>
    void InitWWW(int curr, int total, string lab, IEnumerator routine)
    {
        // Each phase restarts with a cleared error flag and its own progress base; loadTotal is 1
        // for the single-file phases, so loadCurr reads directly as a percentage.
        isError = false;
        loadCurr = curr;
        loadTotal = total;
        loadLabel = lab;
        StartCoroutine(routine);
    }

    void InitError()
    {
        isError = false;
        // Resets the retry budget; DownItem calls it after each successful file, so the limit
        // applies to consecutive failures of one file.
        errorCount = ERROR_COUNT_MAX;
    }

    bool AddError()
    {
        // Post-decrement: with the budget at 8, failures one to eight only count down. The ninth
        // failure sees 0 and sets both the error flag and the error label.
        if (errorCount-- <= 0)
        {
            isError = true;
            loadLabel = LOAD_ERROR_WWW_ERROR;
        }
        return isError;
    }

    /// <summary>
    /// 开始下载依赖表，如果完成，检测更新
    /// </summary>
    void DownAssetSelf(bool down)
    {
        // Editor mode loads assets directly, so there is nothing to fetch and completion is
        // reported at once.
        if (Application.platform == RuntimePlatform.WindowsEditor && config.pathType == ABPath.编辑)
        {
            CompleteCallback();
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isError = true;
            loadLabel = LOAD_ERROR_NO_NET;
            CompleteCallback();
            return;
        }
        // A call while the chain is running answers the size prompt raised by DownInfo: true goes
        // on with the downloads, and false ends the chain as failed.
        if (!isComplete)
        {   //当前正在下载
            NetTipDown(down);
            return;
        }
        isComplete = false;
        if (LocalInfoData == null)
        {
            CreatInfo();
        }
        // Starts the chain with DownTime as a single-request phase beginning at 0%.
        InitWWW(0, 1, LOAD_LABEL_TIME, DownTime());
    }

    void NetTipDown(bool down)
    {
        if (down)
        {
            // StartDownItem relies on the onlineInfoData and loadList that DownInfo left before it
            // raised the prompt.
            StartDownItem();
        }
        else
        {
            isError = true;
            CompleteCallback();
        }
    }

    /// <summary>
    /// 下载时间列表
    /// </summary>
    IEnumerator DownTime()
    {
        InitError();
        ulong onlineVersion = 0;
        ulong localVersion = 0;
        // Retries the same request until the trailer checks out or AddError gives up; each pass
        // disposes the request and makes a new one.
        while (true)
        {
            CreatWWW(TIME_NAME);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {//WWW读取成功
                byte[] bytes = www.bytes;
                if (VerifyBytes(bytes))
                {//通过验证，校验获得内容
                    // The payload, inverted in place by VerifyBytes and without the trailer, is
                    // parsed as the version. Text that fails to parse counts as 0, so in that case
                    // only the local file check can lead to a list download.
                    string time = Encoding.UTF8.GetString(bytes, 0, bytes.Length - CRC_COUNT);
                    if (!ulong.TryParse(time, out onlineVersion))
                    {
                        onlineVersion = 0;
                    }
                    localVersion = 0;
                    if (LocalInfoData != null)
                    {//本地数据存在
                        localVersion = LocalInfoData.Version;
                    }
                    DelWWW();
                    break;
                }
                else
                {//验证失败。代表CRC错误
                    HowinLog.Log("DownTime CRC Error", www.error);
                    if (AddError())
                        break;
                }
            }
            else
            {
                HowinLog.Log("DownTime bytes Error", www.error);
                if (AddError())
                    break;
            }
        }

        if (isError)
        {
            DelWWW();
            CompleteCallback();
        }
        else
        {
            HowinLog.Log("资源版本", "online", onlineVersion, "local", localVersion);
            // A newer online version fetches the list, with progress starting at 50; otherwise the
            // local files are checked against the saved list.
            if (onlineVersion > localVersion)
            {
                InitWWW(50, 1, LOAD_LABEL_INFO, DownInfo());
            }
            else
            {
                loadList.Clear();
                //校验数量与内容
                for (int i = 0; i < LocalInfoData.Count; i++)
                {
                    ABInfoVO abVO = LocalInfoData[i];
                    string path = GetFilePath(abVO.name);
                    HowinLog.Log();
                    // A file counts as bad when its path leaves rootPath, when it is absent, or
                    // when its byte sum differs from the listed crc. The scan stops at the first
                    // bad file, since one is enough to fetch the list again.
                    if (!IsInRootPath(path) || !File.Exists(path) || !VerifyBytesAB(File.ReadAllBytes(path), abVO.crc))
                    {
                        loadList.Add(abVO.id);
                        break;
                    }
                }
                if (loadList.Count > 0)
                {//有缺失或校验不符的文件，重新下载
                    // The list is fetched even without a version change, starting at 30%, and
                    // DownInfo's comparison then picks every file to repair.
                    InitWWW(30, 1, LOAD_LABEL_INFO, DownInfo());
                }
                else
                {
                    CompleteCallback();
                }
            }
        }
    }

    /// <summary>
    /// 下载资源列表
    /// </summary>
    IEnumerator DownInfo()
    {
        string str = "";//字符串数据
        float progress;
        float perProgress;
        uint downSize;
        byte[] bytes;

        InitError();
        while (true)
        {
            CreatWWW(INFO_NAME);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {//WWW读取成功
                // CheckWWW checks the trailer, decompresses with LZMA and saves the list under its
                // local name. The decompressed bytes carry their own trailer, which is checked
                // again here, and this is the form that CreatInfo later reads from disk.
                bytes = CheckWWW(INFO_NAME);  //验证WWW              
                if (VerifyBytes(bytes))
                {//通过验证，校验获得内容
                    str = Encoding.UTF8.GetString(bytes, 0, bytes.Length - CRC_COUNT);
                    DelWWW();                    
                    break;
                }
                else
                {
                    if (AddError())
                        break;
                }
            }
            else
            {
                if (AddError())
                    break;
            }
        }
        if (isError)
        {
            DelWWW();
            CompleteCallback();
        }
        else
        {
            // Progress moves to 80 once the list is downloaded and parsed, and to 100 once the
            // comparison is done.
            loadCurr = 80;
            onlineInfoData = new ABInfoData(str);
            onlineInfoData.ReadAllVO();

            // Waits one frame before the comparison, which reads every cached file.
            yield return 1;

            loadList.Clear();
            progress = 0;
            perProgress = onlineInfoData.Count;
            perProgress *= 0.2f;
            downSize = 0; //单位kb
            for (int i = 0; i < onlineInfoData.Count; i++)
            {
                ABInfoVO vo = onlineInfoData[i];
                ABInfoVO local;
                // An online entry is skipped only when a local entry with the same name exists,
                // its file is inside rootPath and present, and its bytes sum to the new online
                // crc. Otherwise its index joins loadList and its size adds to downSize.
                if (LocalInfoData.TryGetValue(vo.name, out local) &&
                    IsInRootPath(GetFilePath(local.name)) &&
                    File.Exists(GetFilePath(local.name)))
                {
                    bytes = File.ReadAllBytes(GetFilePath(local.name));
                    if (VerifyBytesAB(bytes, vo.crc))
                    {
                        continue;
                    }
                }
                loadList.Add(i);
                downSize += vo.size;
                progress += perProgress;
            }
            loadCurr = 100;
            if (loadList.Count > 0)
            {
                HowinLog.Log("Down Size ", downSize, NET_TIP_SIZE);
                // Large updates wait while a tip callback is set; isComplete stays false, so the
                // next DownAsset call goes through NetTipDown to continue or cancel. Without a
                // callback, the downloads start at once.
                if (downSize >= NET_TIP_SIZE && mNetworkTipCallback != null)
                {
                    NetworkTipCallback();
                }
                else
                {
                    StartDownItem();
                }
            }
            else
            {
                CompleteCallback();
            }
        }
    }

    void StartDownItem()
    {
        // Unload(false) drops the old bundles while keeping assets already loaded from them.
        for (int i = 0; i < LocalInfoData.Count; i++)
        {
            if (LocalInfoData[i].bundle != null)
            {
                LocalInfoData[i].bundle.Unload(false);
            }
        }
        // The swap must come before DownItem, because loadList holds indices into the online list
        // and DownItem reads them through LocalInfoData.
        LocalInfoData = onlineInfoData;
        InitWWW(0, loadList.Count, LOAD_LABEL_ITEM, DownItem());
    }

    /// <summary>
    /// 根据队列中的序列下载资源
    /// </summary>
    IEnumerator DownItem()
    {
        InitError();
        ABInfoVO local;
        while (true)
        {
            // The label counts files from 1. Example: with 3 files all pending it reads 1/3, and
            // with one left it reads 3/3.
            loadLabel = LOAD_LABEL_ITEM + (loadTotal - loadList.Count + 1) + "/" + loadTotal;
            // Works from the end of loadList, so finished items can be removed without shifting
            // the rest.
            local = LocalInfoData[loadList[loadList.Count - 1]];
            CreatWWW(local.name);
            yield return www;
            if (CheckWWW(local.name) != null)
            {
                InitError();
                // Each finished file adds one 100-point share for GetProgress.
                loadCurr += 100;
                loadList.RemoveAt(loadList.Count - 1);
                DelWWW();
            }
            else
            {
                if (AddError())
                    break;
            }
            // The loop ends when all files are saved or when AddError gives up; either way,
            // CompleteCallback reports isError.
            if (loadList.Count <= 0)
                break;
        }
        DelWWW();
        CompleteCallback();
    }

    /// <summary>
    /// 检查WWW是否有错误，返回bytes
    /// </summary>
    byte[] CheckWWW(string fileName)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            HowinLog.Log("DownItem Error", fileName, www.error);
            return null;
        }
        string filePath = GetFilePath(fileName);
        // Refuses to write outside rootPath, for example for a list name with '..' segments that
        // resolves above it.
        if (!IsInRootPath(filePath))
        {
            HowinLog.Log("DownItem Error", fileName);
            return null;
        }
        byte[] bytes = www.bytes;
        // VerifyBytes also inverts every payload byte in place, so the LZMA stream below is read
        // from the inverted payload, without the trailer.
        if (VerifyBytes(bytes))
        {
            //校验
            MemoryStream returnContent;
            MemoryStream originalContent = new MemoryStream(bytes, 0, bytes.Length - CRC_COUNT);
            returnContent = new MemoryStream();
            LZMA.Decompress(originalContent, returnContent, null);
            HowinLog.Log("SAVE", filePath);
            byte[] bytes2 = returnContent.ToArray();
            // The saved bytes are the decompressed content; bundle files are later checked with
            // VerifyBytesAB against their listed crc.
            File.WriteAllBytes(filePath, bytes2);
            return bytes2;
        }
        HowinLog.Log("CRC Error", fileName);
        return null;
    }

    string GetFilePath(string fileName)
    {
        return rootPath + config.version + "_" + fileName;
    }

    bool IsInRootPath(string filePath)
    {
        // An empty rootPath resolves to the current directory. A trailing separator is added so
        // that a sibling folder whose name merely starts with the root's name fails the ordinal
        // prefix test.
        string root = Path.GetFullPath(string.IsNullOrEmpty(rootPath) ? "." : rootPath);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
            !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(filePath);
        return full.StartsWith(root, System.StringComparison.Ordinal);
    }

    void CreatInfo()
    {
        string path = GetFilePath(INFO_NAME);
        // A missing file, or one whose trailer does not match, yields an empty ABInfoData rather
        // than null.
        if (!File.Exists(path))
        {//info不存在，创建新的
            LocalInfoData = new ABInfoData();
        }
        else
        {
            byte[] bytes = File.ReadAllBytes(path);
            if (VerifyBytes(bytes))
            {//通过验证，校验获得内容                
                string str = Encoding.UTF8.GetString(bytes, 0, bytes.Length - CRC_COUNT);
                LocalInfoData = new ABInfoData(str);
                LocalInfoData.ReadAllVO();
            }
            else
            {
                LocalInfoData = new ABInfoData();
            }
        }
    }

    /// <summary>
    /// 校验数据包
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="crc"></param>
    /// <returns></returns>
    bool VerifyBytesAB(byte[] bytes, ulong crc)
    {
        // Sums every byte as an unsigned value into a ulong and inverts each byte in place, so the
        // caller's buffer changes even when the sum does not match. There is no trailer here; the
        // expected sum comes from the list entry.
        if (bytes == null)
            return false;
        verifyCrc = 0;
        byte curr = 0;
        for (int i = 0; i < bytes.Length; i++)
        {
            curr = bytes[i];
            verifyCrc += curr;
            bytes[i] = (byte)~curr;
        }
        return verifyCrc == crc;
    }
    /// <summary>
    /// 校验数据包
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    bool VerifyBytes(byte[] bytes)
    {
        if (bytes == null)
            return false;
        // Anything of eight bytes or less cannot hold a payload plus a trailer, so it fails.
        int length = bytes.Length;
        if (length <= CRC_COUNT)
        {//原包太小
            return false;
        }
        verifyCrc = 0;
        int works = length - CRC_COUNT;
        int i = 0;
        byte curr = 0;
        // Example: payload 01 02 followed by trailer 03 00 00 00 00 00 00 00 sums to 3, matches,
        // and leaves the payload as FE FD.
        for (; i < works; i++)
        {
            curr = bytes[i];
            verifyCrc += curr;
            bytes[i] = (byte)~curr;//取反
        }
        //获得原CRC，共8字节
        ulong loadCrc = 0;
        ulong item = 0;
        for (; i < length; i++)
        {
            item = bytes[i];
            // Trailer byte k is shifted left by 8*k, so the first trailer byte is the lowest byte
            // of the 64-bit value.
            loadCrc |= item << (i - works) * 8;
        }
        return verifyCrc == loadCrc;
    }

    void UnloadSelf()
    {
        // Unload(false) frees each bundle while leaving assets loaded from it alive; clearing the
        // reference makes GetAsset read the file again next time.
        for (int i = 0; i < LocalInfoData.Count; i++)
        {
            ABInfoVO vo = LocalInfoData[i];
            if (vo.bundle != null)
            {
                vo.bundle.Unload(false);
                vo.bundle = null;
            }
        }
    }

    /// <summary>
    /// 指定路径和资源名称。
    /// 请在init之后执行
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <returns></returns>
    T GetAssetSelf<T>(string path) where T : Object
    {
        // Editor mode passes the path straight to the editor loader without touching the list.
        if (config.pathType == ABPath.编辑)
        {
            return editorLoad.LoadAsset<T>(path);
        }

        // When no list is loaded it is read now, but this call still returns the default.
        if (LocalInfoData == null)
        {
            CreatInfo();
            return default(T);
        }

        string pName = "";
        string currPath = path;
        int loopCount = 0;

        // Walks up the path until a folder or file whose name starts with '$' gives the bundle
        // name. Example: UI/$main/Icons/btn.png checks btn, then Icons, then $main. The path's own
        // name and up to nine parents are examined, and an empty name at the top of the path
        // returns the default.
        while (true)
        {
            pName = Path.GetFileNameWithoutExtension(currPath);
            HowinLog.Log("GetAssetSelf Loop", pName);
            if (pName.Length > 0 && '$' == pName[0])
            {//遇见首字母是$符号的文件夹
                break;
            }

            if (string.IsNullOrEmpty(pName) || loopCount++ > 8)
            {//目录最多8层
                return default(T);
            }

            currPath = Path.GetDirectoryName(currPath);
        }
        ABInfoVO abVO;
        if (LocalInfoData.TryGetValue(pName, out abVO))
        {
            //创建载入队列，排除空的，然后创建
            StartLoopList(abVO.id);
            // depList starts with the requested bundle's own id, so this loop also loads that
            // bundle. Any file outside rootPath or with a wrong sum returns the default and leaves
            // bundles loaded earlier in place.
            for (int i = 0; i < depList.Count; i++)
            {
                ABInfoVO abInfo = LocalInfoData[depList[i]];
                if (abInfo.bundle == null)
                {//包不存在则新创建
                    if (!IsInRootPath(GetFilePath(abInfo.name)))
                        return default(T);
                    byte[] bytes = File.ReadAllBytes(GetFilePath(abInfo.name));
                    // The check inverts the bytes in place, and the bundle is created from that
                    // inverted buffer.
                    if (VerifyBytesAB(bytes, abInfo.crc))
                        abInfo.bundle = AssetBundle.CreateFromMemoryImmediate(bytes);
                    else return default(T);
                }
            }
            //加载
            pName = Path.GetFileNameWithoutExtension(path).ToLower();
            if (abVO.bundle == null)
            {
                return default(T);
            }
            // The asset is looked up by the lowercased file name without extension, such as btn in
            // the example above.
            return abVO.bundle.LoadAsset<T>(pName);
        }
        else
        {
            return default(T);
        }
    }

    void StartLoopList(int ind)
    {
        // Clears the previous result, so each request builds its own dependency list.
        depList.Clear();
        LoopQueue(ind);
    }

    void LoopQueue(int ind)
    {
        ABInfoVO vo = LocalInfoData[ind];
        // Depth-first, each parent before its dependencies. An id already present is skipped,
        // which ends cycles and adds shared dependencies once. Ids are used directly as indices
        // into LocalInfoData.
        if (depList.IndexOf(vo.id) == -1)
        {
            depList.Add(vo.id);
            for (int i = 0; i < vo.dep.Count; i++)
            {
                LoopQueue(vo.dep[i]);
            }
        }
    }
}
