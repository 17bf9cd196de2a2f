/*
 * Connects the game to a native Android SDK class through static JNI calls, and in the Unity
 * editor imitates those calls with HTTP form posts or fixed values. Most requests store the
 * caller's callback in a field and pass the name of a method on this component as the reply
 * target. That method later receives a string, parses it as JSON with MiniJSON and invokes the
 * stored callback. initSDK must run first: it resolves the native class into mJavaClass and
 * fetches the server parameter list that fills USDKUtils.UServerData. Members that find mJavaClass
 * null skip their native call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 运营计费sdk接口
/// 使用限制：Andorid
/// </summary>
public class UAldenia : MonoBehaviour
{

    /// <summary>
    /// Callbacks for CallCommonMethod, keyed by method key. A later call with the same key replaces
    /// the earlier callback, and CallCommonMethodCallback routes each reply by its "name" field.
    /// </summary>
    private Dictionary<string, Action<string>> callbacks = new Dictionary<string, Action<string>>();
    /// <summary>
    /// Backing field for Instance, which fills it lazily.
    /// </summary>
    private static UAldenia _instance;
    /// <summary>
    /// Set only in initAPI, and only on Android when the game is not a GP game and the class lookup
    /// succeeds. It stays null in the editor and on other platforms, which turns most native calls
    /// below into no-ops.
    /// </summary>
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// Set at the end of initAPI, after OnInit has run but before the ReadConfig coroutine or the
    /// package list reply has finished.
    /// </summary>
    internal static bool isAlreadyInited = false;
    internal ULogManager logSender;

    /// <summary>
    /// Raised from the finally block of onGotPackageListData, so it fires after any non-empty
    /// reply, even one that fails to parse. It does not fire for an empty reply.
    /// </summary>
    internal static Action OnGotPackageListData;
    //called when server succeed to reward
    internal static Action<string> OnGotServerRewardData;

    /// <summary>
    /// Set to the local time when initSDK starts, then replaced by the server's "datetimes"
    /// parameter if that value parses.
    /// </summary>
    internal DateTime startTime;
    internal static Action OnInit;
    private Action<bool, string> mUpdateNicknameCallback;
    private Action<bool, string> mGotCDKeyResult;
    private Action<int> mMailCountEvent;
    private Action<string> mOnGotTotelPriceFromServerCB;
    private Action<bool> mOnCallDiscountCallback;
    /// <summary>
    /// True only between CallDiscount and the next FeedBackPayResult, so pay results reach
    /// mOnCallDiscountCallback only for discounts started through CallDiscount.
    /// </summary>
    private bool isCallDiscount;
    private int reqCode;
    /// <summary>
    /// Comma-separated reward list kept by DealDiscount for OnDiscountPayResult to apply after a
    /// successful charge.
    /// </summary>
    private string rewardItem;
    private Action<string> OnGotRankDataCB;
    private Action<bool, string> OnGameArchiveCB;
    private Action<string> initLogFlagCallback;
    /// <summary>
    /// Filled by ReadConfig from the "time" line of the packaged info file; it stays null until
    /// that coroutine finds the line.
    /// </summary>
    private string mPackageInstancelTime;

    public int appId
    {
        get { return USDKLinker.Instance.appId; }
    }

    /// <summary>
    /// A square screen counts as portrait, because the check is strictly greater.
    /// </summary>
    internal bool isLandscape
    {
        get { return Screen.width > Screen.height; }
    }

    internal string testParamKey
    {
        get { return USDKLinker.Instance.testParamKey; }
    }

    internal string testParamValue
    {
        get { return USDKLinker.Instance.testParamValue; }
    }

    internal bool testInternetPC
    {
        get { return USDKLinker.Instance.testInternetPC; }
    }

    internal string chanelId
    {
        // The value lives on USDKLinker, so every read and write here goes through that shared
        // object.
        get { return USDKLinker.Instance.chanelId; }
        set { USDKLinker.Instance.chanelId = value; }
    }

    public static UAldenia Instance
    {
        get
        {
            // Looks up the first active UAldenia in the scene only while nothing is cached; the
            // getter can still return null if the scene has none.
            if (_instance == null)
            {
                _instance = UAldenia.FindObjectOfType<UAldenia>();
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }
    IEnumerator TestOnPC(string url, string callback, Dictionary<string, string> extParam = null)
    {
        if (Application.isEditor)
        {
            if (!IsHaveInternet)
            {
                SendMessage(callback, "");
                yield break;
            }
        }
        var form = GetBasicForm();
        if (extParam != null)
        {
            // Each extra parameter becomes one more form field on top of the basic form.
            IEnumerator<string> e = extParam.Keys.GetEnumerator();
            while (e.MoveNext())
            {
                form.AddField(e.Current, extParam[e.Current]);
            }

        }
        var request = new WWW(url, form);
        yield return request;
        // SendMessage invokes the method with this name on this GameObject. This gives the editor
        // reply the same entry point the native side is given.
        SendMessage(callback, request.text);
    }

    internal AndroidJavaClass GetSDKJavaClass()
    {
        return mJavaClass;
    }

    void SetParamJson()
    {
        // Pushes five player stats to the native SDK as separate setter calls before a native page
        // opens. Each call is a no-op when mJavaClass is null.
        int score = URank.highestScore;
        // The casts to int drop any fractional part of the pay totals.
        int dayCharge = (int)UPayment.Instance.TodayPay;
        int totalPrice = (int)UPayment.Instance.TotalPay;
        // Passing true makes GetGameLevel return the highest unlocked level, not the level being
        // played.
        int level = GetGameLevel(true);
        string dropCount = UInnerDataManager.PakcageData;
        CallMethod("setPlayerScore", score);
        CallMethod("setPlayerDayCharge", dayCharge);
        CallMethod("setPlayerTotalPrice", totalPrice);
        CallMethod("setPlayerLevel", level);
        CallMethod("setPlayerDropCount", dropCount);
    }

    string getParamJson(string linkType = "normal")
    {
        // Builds the same stats as SetParamJson, plus distance and linkType, into one JSON object
        // string.
        string json = "";

        Dictionary<string, object> param = new Dictionary<string, object>();
        param["distance"] = URank.highestDistance;
        param["score"] = URank.highestScore;
        param["dropCount"] = UInnerDataManager.PakcageData;
        param["dayCharge"] = UPayment.Instance.TodayPay;
        param["totalPrice"] = UPayment.Instance.TotalPay;
        param["level"] = GetGameLevel(true);
        param["linkType"] = linkType;
        json = MiniJSON.Json.Serialize(param);
        HowinLog.Log("getParamJson:" + json);

        return json;
    }

    WWWForm GetBasicForm()
    {
        // Common fields for every editor request. The channel id goes through getChannelID, which
        // may query and cache the native value. Package data is added only when
        // UDataSupport.Instance exists.
        WWWForm form = new WWWForm();
        form.AddField("app_id", appId);
        form.AddField("channel_id", getChannelID());
        if (UDataSupport.Instance != null)
        {
            form.AddField("data", UInnerDataManager.PakcageData);
        }
        form.AddField("payLimit", (int)UPayment.Instance.TodayPay);
        form.AddField("uid", "100000001");
        return form;
    }

    /// <summary>
    /// 检查网络是否可用
    /// </summary>
    internal bool IsHaveInternet
    {
        get
        {
            // In the editor the configured testInternetPC flag decides, so offline branches can be
            // exercised on a PC.
            if (Application.isEditor)
            {
                return testInternetPC;
            }
            // On a device this only tells whether a network interface is available, not whether a
            // server answers.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    internal void initSDK()
    {
        // Order matters here. initAPI creates mJavaClass, and both the UCheckLUG check and
        // getPackageListData depend on it.
        Debug.Log("UPayment InitSDK");
        startTime = DateTime.Now;

        initAPI();

        URank.Initialize();
        logSender = new ULogManager();
        logSender.Initialize();

        // UCheckLUG is added once, only when the native class exists and no instance is present
        // yet.
        if (mJavaClass != null && UCheckLUG.instance == null)
        {
            gameObject.AddComponent<UCheckLUG>();
        }
        getPackageListData();

        try
        {
            // The log collector object is created in the editor or for that one literal channel
            // id, and it survives scene loads. The empty catch lets initSDK finish if any step
            // here throws.
            if (Application.isEditor || getChannelID() == "9999999")
            {
                var collectionGO = new GameObject("LogCollection");
                collectionGO.AddComponent<UUILogCollect>();
                DontDestroyOnLoad(collectionGO);

            }
        }
        catch
        {
        }
    }

    void initAPI()
    {
        USDKUtils.LogOnTestChannel("dorteza initAPI enter");

        if (!Application.isEditor)
        {
            // On a device the configured channel id is cleared, so the first getChannelID call
            // reads it from the native side. In the editor the configured value is kept.
            chanelId = "";
        }

        if (Application.platform == RuntimePlatform.Android && !USDKLinker.Instance.isGPGame)
        {
            // The using blocks dispose the JNI references to the player class and the current
            // activity once initAPIT has been called. Only mJavaClass is kept.
            using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jaContext = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    try
                    {
                        // If constructing the class throws, mJavaClass stays null and the
                        // component runs with every native call skipped.
                        mJavaClass = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.SdkAPI");

                    }
                    catch
                    {
                    }

                    USDKUtils.LogOnTestChannel("initAPIT start");
                    if (mJavaClass != null)
                    {
                        mJavaClass.CallStatic("initAPIT", jaContext, appId, "");
                    }
                    USDKUtils.LogOnTestChannel("InitSDK end");
                    Debug.Log("dorteza finished:" + mJavaClass);
                }
            }

        }

        // ReadConfig runs over later frames, so OnInit listeners and USDKManager start before
        // mPackageInstancelTime is known.
        StartCoroutine(ReadConfig());
        if (OnInit != null)
        {
            OnInit();
        }
        isAlreadyInited = true;

        USDKManager.Instance.Initialize();

        //默认使用
        USDKUtils.UServerData.isNeedCurrencyConfirm = true;
    }

    private void getPackageListData()
    {
        // The reply goes to onGotPackageListData, either through TestOnPC or by the method name
        // handed to the native side. On a device without the native class, nothing is requested
        // and OnGotPackageListData never fires.
        if (Application.isEditor)
        {
            StartCoroutine(TestOnPC("http://accounts.example:8100/bigbear/getPacksList/", "onGotPackageListData"));
        }
        else if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getPacksListT", "onGotPackageListData");
        }
    }

    void onGotPackageListData(string data)
    {
        // Returning here is outside the try, so the finally block below does not run for an empty
        // reply.
        if (string.IsNullOrEmpty(data))
        {
            USDKUtils.LogOnTestChannel("服务器下发数据为空，检查appId或者网络是否正确");
            return;
        }

        try
        {

            USDKUtils.LogOnTestChannel("onGotPackageListData:" + data);

            Dictionary<string, object> json =
                MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
            // A reply that is not a JSON object is treated as an empty object, which leaves code
            // at -1 and stops parsing.
            if (json == null) json = new Dictionary<string, object>();

            int code = -1;

            if (json.ContainsKey("status"))
            {
                // int.Parse throws on a non-numeric status. The catch below logs it, and the
                // finally block still notifies listeners.
                code = int.Parse(json["status"].ToString());
            }
            //status为0表示数据下发失败，则不解析
            if (code <= 0)
            {
                return;
            }
            // The raw reply is stored only after a positive status. For example,
            // {"status":1,"param":{"showConfigDialog":"0"}} is kept and turns off currency
            // confirmation.
            USDKUtils.UServerData.serverControlData = data;

            if (json.ContainsKey("param"))
            {
                Dictionary<string, object> param = json["param"] as Dictionary<string, object>;
                // ParseParam copies the values before the editor override below. The override
                // changes only this local dictionary, and so only the flags read from it, not
                // serverDynamicData.
                ParseParam(param);
                //如果是PC模拟，
                if (Application.isEditor)
                {
                    //则判断，如果需要模拟，则修改
                    if (!string.IsNullOrEmpty(testParamKey))
                    {
                        param[testParamKey] = testParamValue;
                    }
                }


                int tempValue;
                // showConfigDialog takes precedence over isShowCostConfirm. If neither key is
                // present, the default set in initAPI stays true.
                if (param.ContainsKey("showConfigDialog"))
                {

                    tempValue = int.Parse(param["showConfigDialog"].ToString());
                    if (tempValue > 0)
                    {
                        USDKUtils.UServerData.isNeedCurrencyConfirm = true;
                    }
                    else
                    {
                        USDKUtils.UServerData.isNeedCurrencyConfirm = false;
                    }
                }
                else if (param.ContainsKey("isShowCostConfirm"))
                {
                    tempValue = int.Parse(param["isShowCostConfirm"].ToString());
                    if (tempValue > 0)
                    {
                        USDKUtils.UServerData.isNeedCurrencyConfirm = true;
                    }
                    else
                    {
                        USDKUtils.UServerData.isNeedCurrencyConfirm = false;
                    }
                }

                string appLogNum;
                int parsedAppLogNum;
                //参数为 -1不上报， 1、2、3分别代表不同的上报方案
                if (param.ContainsKey("appLog"))
                {
                    appLogNum = param["appLog"].ToString();
                    parsedAppLogNum = -1;
                    // int.TryParse sets the result to 0 on failure, so a non-numeric appLog saves
                    // 0, not the -1 set above.
                    int.TryParse(appLogNum, out parsedAppLogNum);
                    UPlayerUtils.Save("appLog", parsedAppLogNum);
                }

                int iconFlag;

                //是否开启更多游戏图标
                if (param.ContainsKey("channelIcon"))
                {
                    iconFlag = 0;
                    // A non-numeric channelIcon leaves isOpenChannelIcon unchanged.
                    if (int.TryParse(param["channelIcon"].ToString(), out iconFlag))
                    {
                        USDKUtils.UServerData.isOpenChannelIcon = iconFlag > 0;
                    }
                }

                if (param.ContainsKey("datetimes"))
                {
                    DateTime datetimes;
                    // DateTime.TryParse follows the current culture's formats; an unparseable
                    // value keeps the init time.
                    if (DateTime.TryParse(param["datetimes"].ToString(), out datetimes))
                        startTime = datetimes;
                }
            }
        }
        catch (Exception e)
        {
            HowinLog.Log("onGotPackageListData---" + e.Message);
        }
        finally
        {
            if (OnGotPackageListData != null)
            {
                OnGotPackageListData();
            }

            // This runs after parse failures too. GetServerParamB defaults to true when logCollect
            // was never stored.
            if (UUILogCollect.Instance != null)
                UUILogCollect.Instance.NeedSendToServer = USDKUtils.UServerData.GetServerParamB("logCollect", true);
        }

    }

    private void ParseParam(Dictionary<string, object> json)
    {
        // Each non-empty key's value is stored as its ToString text. Dictionary.Add throws on a
        // key already present, and a null param or null value also throws. The caller's catch then
        // stops the rest of the parsing.
        IEnumerator enumerator = json.Keys.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string key = enumerator.Current.ToString();
            if (!string.IsNullOrEmpty(key))
            {
                string value = json[key].ToString();
                USDKUtils.UServerData.serverDynamicData.Add(key, value);
                USDKUtils.LogOnTestChannel(key + "==>" + value);

            }
        }
    }
    // 渠道ID必须在服务器下发之前执行
    internal string getChannelID()
    {
        // The value is cached on USDKLinker after the first native query. If the native side
        // returns an empty string, the next call queries again.
        if (!string.IsNullOrEmpty(chanelId))
        {
            return chanelId;
        }
        if (mJavaClass != null)
        {
            chanelId = mJavaClass.CallStatic<string>("getChannelId");
            USDKUtils.LogOnTestChannel("CurrentChannel = " + chanelId);
        }

        return chanelId;
    }

    internal void OpenKefu()
    {
        // The editor opens the support page in the browser; a device asks the native SDK to show
        // it.
        if (Application.isEditor)
        {
            Application.OpenURL("http://portal.example:8100/bear/index.php?m=Top&a=kefu");
            return;
        }
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showKefu");
        }
    }
    /// <summary>
    /// 获取手机纪念版UID
    /// </summary>
    internal string UID
    {
        get
        {
            // The editor gets a fixed placeholder text, and a device without the native class gets
            // a masked string, so only the middle branch returns a real id.
            if (Application.isEditor)
            {
                return "手机上可获得";
            }
            else if (mJavaClass != null)
            {
                return mJavaClass.CallStatic<string>("getUid");
            }
            else
            {
                return "******";
            }
        }
    }
    //获取昵称
    internal string NickName
    {
        get
        {
            // The editor reads the saved "nickname" preference, which IsNameOK writes after an
            // editor update, defaulting to "PC_" plus the device name.
            if (Application.isEditor)
            {
                return UPlayerUtils.GetString("nickname", "PC_" + SystemInfo.deviceName);
            }
            else
            { string nickName = "wan";
                if (mJavaClass != null)
                {
                    nickName = mJavaClass.CallStatic<string>("getNickNameT");
                }
                else
                {
                    nickName = "";
                }

                return nickName;
            }
        }
    }
    //修改昵称
    internal void UpdateNickName(string nickName, string phoneNum, Action<bool, string> callback)
    {
        // When offline, the callback is answered at once and not stored. Otherwise it replaces any
        // pending nickname callback, so only the latest caller hears the reply.
        if (!IsHaveInternet)
        {
            ShowAlertTip("网络无连接!");
            if (callback != null)
            {
                callback(false, "网络无连接");
            }
            return;
        }
        mUpdateNicknameCallback = callback;
        if (Application.isEditor)
        {
            StartCoroutine(TestUpdateNickName(nickName, phoneNum));
        }
        else if (mJavaClass != null)
        {
            mJavaClass.CallStatic("updateUserT", nickName, phoneNum, "IsNameOK");
        }
        else
        {
            // Without the native class, IsNameOK("") runs. It treats an empty reply as success, so
            // the callback receives (true, "").
            IsNameOK("");
        }
    }

    IEnumerator TestUpdateNickName(string nickname, string phone)
    {
        WWWForm form = GetBasicForm();
        // The phone field is sent only when non-empty; the nickname is always sent.
        if (!string.IsNullOrEmpty(phone))
        {
            form.AddField("phone", phone);
        }
        form.AddField("nickname", nickname);
        var request = new WWW("http://accounts.example:8100/user/updateUser", form);
        yield return request;
        SendMessage("IsNameOK", request.text);
    }
    void IsNameOK(string res)
    {
        // Status is compared as text by concatenating it with an empty string. MiniJSON yields the
        // number 1 as a long, and 1 + "" gives "1", so numeric and string statuses both match.
        USDKUtils.LogOnTestChannel("修改昵称服务器返回:" + res);
        if (string.IsNullOrEmpty(res))
        {
            if (mUpdateNicknameCallback != null)
            {
                mUpdateNicknameCallback(true, res);
            }
            return;
        }

        bool isSuccess = false;
        try
        {
            Dictionary<string, object> json = MiniJSON.Json.Deserialize(res) as Dictionary<string, object>;
            if (json != null && json.ContainsKey("status"))
            {
                // Status "0" shows the sensitive-word tip, status "1" counts as success, and any
                // other status or a parse exception reports failure. The stored callback is not
                // cleared afterwards.
                if (json["status"] + "" == "0")
                {
                    ShowAlertTip("用户名带有敏感词，请重新输入！");
                }
                else if (json["status"] + "" == "1")
                {
                    isSuccess = true;
                    // This key and the value 1 are what IsNicknameMofifed checks.
                    UPlayerUtils.Save("is_user_nickname_has_modify___-1111", 1);
                    if (Application.isEditor)
                    {
                        if (json.ContainsKey("nickname"))
                        {
                            UPlayerUtils.Save("nickname", json["nickname"].ToString());
                        }
                    }
                }
            }

        }
        catch
        {

        }

        // 调用回调函数
        if (mUpdateNicknameCallback != null)
        {
            mUpdateNicknameCallback(isSuccess, res);
        }
    }

    /// <summary>
    /// 是否已经修改了昵称
    /// </summary>
    internal bool IsNicknameMofifed
    {
        get
        {
            // True only after a successful nickname update on this device's preferences.
            return UPlayerUtils.GetInt("is_user_nickname_has_modify___-1111", 0) == 1;
        }
    }

    /// <summary>
    /// 获取cdkey兑换信息
    /// </summary>
    /// <param name="cdKey"></param>
    internal void GetCDKeyData(string cdKey, Action<bool, string> callback)
    {
        // Follows the same pattern as UpdateNickName: when offline, it answers immediately without
        // storing the callback. On platforms other than the editor and Android, the callback is
        // never invoked.
        if (!IsHaveInternet)
        {
            ShowAlertTip("网络异常，请检查你的网络！");
            if (callback != null)
            {
                callback(false, "网络异常");
            }
            return;
        }
        mGotCDKeyResult = callback;
        if (Application.isEditor)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param["cdkey"] = cdKey;
            StartCoroutine(TestOnPC("http://accounts.example:8100/bigbear/getCDKey", "OnGotCDKeyData", param));

        }
        else
        {

            USDKUtils.LogOnTestChannel("getCDKey start");
            if (Application.platform == RuntimePlatform.Android)
            {
                if (mJavaClass == null)
                {
                    if (mGotCDKeyResult != null)
                    {
                        mGotCDKeyResult(false, "");
                    }
                    return;
                }
                mJavaClass.CallStatic("getCDKeyT", cdKey, "OnGotCDKeyData");
            }
        }
    }

    void OnGotCDKeyData(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            ShowAlertTip("无效的操作！");
            if (mGotCDKeyResult != null)
            {
                mGotCDKeyResult(false, data);
            }

            return;
        }
        USDKUtils.LogOnTestChannel("onGotCDKeyData:" + data);
        // The reward is applied before this method checks status; giveUserReward makes its own
        // status check and shows its own tips.
        giveUserReward(data);

        Dictionary<string, object> json = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
        // Only status "1" reports success to the caller. Any other status reports failure with the
        // raw reply.
        if (json != null && json.ContainsKey("status") && json["status"] + "" == "1")
        {

            if (mGotCDKeyResult != null)
            {
                mGotCDKeyResult(true, data);
            }
            return;
        }
        if (mGotCDKeyResult != null)
        {
            mGotCDKeyResult(false, data);

        }
    }

    //获取广告页面
    internal void GetAdPage()
    {
        // The player stats are pushed first so the native ad page sees current values.
        SetParamJson();
        CallMethod("getAdPage");
    }

    internal void OpenWebPage(string data = "", string linkType = "normal")
    {
        // When offline, the method shows a tip and returns without opening anything or calling
        // back.
        if (!IsHaveInternet)
        {
            ShowAlertTip("网络异常");
            return;
        }
        if (Application.isEditor)
        {
            // The editor builds a portal URL from the app id, the fixed uid and the channel id and
            // opens it in the browser.
            string url = ("http://portal.example:8100/bear/index.php?m=Top");
            url += "&appid=" + appId;
            url += "&" + "uid=" + "100000001";
            url += "&channel_id=" + getChannelID();
            Application.OpenURL(url);
        }
        else
        {
            // On a device, the stats are pushed, then data and linkType go to the native page
            // through ShowWebPage.
            SetParamJson();
            ShowWebPage(data, linkType);
        }
    }

    void ShowWebPage(string data, string id)
    {
        // Player data must be set before showWebPage opens the page that reads it.
        CallMethod("setPlayerData", data);
        CallMethod("showWebPage", id);
    }

    internal void OpenOnlineChatRoom(int vipLevel)
    {
        if (Application.isEditor)
        {
            // The nickname and VIP level are placed in the query string as they are.
            Application.OpenURL("http://chatroom.example/?nickname=" + NickName + "&vip=" + vipLevel + "&sex=1");
            return;
        }
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("onlineChatRoom", vipLevel);
        }
    }

    // MESSAGE

    internal void SetMailCountListener(Action<int> listener)
    {
        // Registering queries the unread count at once, so the listener fires immediately with the
        // current count. It fires again only when GetNeverReadMailNum runs.
        mMailCountEvent = listener;
        GetNeverReadMailNum();
    }

    internal void ShowMailDialog(string linkType = "normal")
    {
        SetParamJson();
        CallMethod("getMailPage");
    }

    int GetUnReadMailNum()
    {
        if (mJavaClass != null)
        {
            // Synchronous native query; it returns 0 when there is no native class.
            return mJavaClass.CallStatic<int>("getNeverReadMailNum");
        }

        return 0;
    }

    void GetNeverReadMailNum()
    {
        int num = GetUnReadMailNum();
        if (mMailCountEvent != null)
        {
            mMailCountEvent(num);
        }
    }

    void addUserItem(string data)
    {
        // Forwards a reward JSON string to giveUserReward.
        giveUserReward(data);
    }

    internal void GetTotelPriceFromServer(DateTime start, DateTime end, Action<string> _getTotalPriceCallback)
    {

        // The editor answers at once with "10" and does not store the callback.
        if (Application.isEditor)
        {
            if (_getTotalPriceCallback != null)
            {
                _getTotalPriceCallback("10");
            }
            return;
        }
        mOnGotTotelPriceFromServerCB = _getTotalPriceCallback;
        // Year + string concatenates, so month 3 and day 5 give a date string ending in 0305.
        // Month and day are always two digits.
        string startTime = start.Year + start.Month.ToString("D2") + start.Day.ToString("D2");
        string endTime = end.Year + end.Month.ToString("D2") + end.Day.ToString("D2");
        string price;
        if (mJavaClass != null)
        {
            // The native call is synchronous, and its reply goes straight into the parser. Without
            // the native class, the callback is never invoked.
            price = mJavaClass.CallStatic<string>("getTotelPrice", startTime, endTime);
            OnGotTotelPriceFromServer(price);
        }
    }
    void OnGotTotelPriceFromServer(string data)
    {
        // There are three outcomes: a string sum_pay is passed through; a missing key gives ""; a
        // parse exception gives "0". A numeric sum_pay gives null, because 'as string' fails on
        // numbers.
        string price = "";
        if (!string.IsNullOrEmpty(data))
        {
            try
            {
                Dictionary<string, object> json = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
                if (json != null && json.ContainsKey("data"))
                {
                    Dictionary<string, object> dic = json["data"] as Dictionary<string, object>;
                    if (dic != null && dic.ContainsKey("sum_pay"))
                    {
                        price = dic["sum_pay"] as string;
                    }
                }
            }
            catch
            {
                price = "0";
            }
        }

        if (mOnGotTotelPriceFromServerCB != null)
        {
            mOnGotTotelPriceFromServerCB(price);
        }
    }
    void AddItem(string data)
    {
        giveUserReward(data);
    }

    //reduce userItem
    //value == "prop_number"
    void reduceUserItems(string value)
    {
        // The value has the form id_count. "12_3" removes 3 of item 12 and shows a tip with the
        // count. A value without an underscore or with non-numeric parts throws into the empty
        // catch, and ids of 0 or less are ignored.
        USDKUtils.LogOnTestChannel("reduceUserItems:" + value);
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        try
        {
            string[] props = value.Split('_');

            int prop = 0;
            int num = 0;
            prop = int.Parse(props[0]);
            num = int.Parse(props[1]);
            if (prop > 0)
            {

                bool isSuccess = UInnerDataManager.ChangeItemCount(prop, -num);
                if (isSuccess)
                {
                    string itemName = UInnerDataManager.GetItemName(prop);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        // Mathf.Abs keeps the tip positive even when a negative count was passed,
                        // which actually adds items.
                        ShowAlertTip("消耗" + itemName + " x " + Mathf.Abs(num));

                    }
                }
            }
        }
        catch
        { }

    }

    internal void giveUserReward(string data)
    {
        // Reads the status key with the indexer, so a reply without it throws to the caller.
        // Status "0" is rejected with a tip. Rewards come from a "data" array of type_id_value
        // strings, and a non-array value is ignored silently.
        USDKUtils.LogOnTestChannel("giveUserReward:" + data);
        if (string.IsNullOrEmpty(data))
        {
            ShowAlertTip("无效的操作！");
            return;
        }
        Dictionary<string, object> json =
            MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
        if (json == null)
        {
            Debug.LogError("Json解析为空? " + data);
            return;
        }
        if (json["status"] + "" == "0")
        {
            ShowAlertTip("无效的操作！");
            return;
        }

        if (json.ContainsKey("data"))
        {
            List<System.Object> l = json["data"] as List<System.Object>;
            if (l == null) return;
            ParseReward(l.ToArray());
            // Listeners get the whole raw JSON reply, and only when a data array was found.
            if (OnGotServerRewardData != null)
            {
                OnGotServerRewardData(data);
            }
        }
    }

    void ParseReward(System.Object[] datas)
    {
        // Each entry is type_key_value. Type 1 adds items, type 2 upgrades an item, and type 3
        // unlocks levels. "1_5_10" adds 10 of item 5. Entries with fewer than three parts are
        // skipped, and non-numeric parts parse as 0.
        string rewardInfo = "";

        for (int i = 0; i < datas.Length; i++)
        {
            if (datas[i] == null) continue;
            string[] values = datas[i].ToString().Split('_');
            if (string.IsNullOrEmpty(datas[i].ToString()) || values.Length < 3) continue;

            //奖励ID
            int rewardType = -1;
            int key = -1;
            int value = -1;
            string itemName;
            int.TryParse(values[0], out rewardType);
            int.TryParse(values[1], out key);
            int.TryParse(values[2], out value);

            switch (rewardType)
            {
                //道具
                case 1:
                    itemName = UInnerDataManager.GetItemName(key);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        rewardInfo += "恭喜你获得" + itemName + "x" + value + "\n";
                    }

                    // The count changes even when the item has no name and so no tip line.
                    UInnerDataManager.ChangeItemCount(key, value);
                    break;
                //升级
                case 2:
                    itemName = UInnerDataManager.GetItemName(key);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        rewardInfo += "恭喜你升级" + itemName + " x " + value + "级\n";
                    }
                    UInnerDataManager.UpgradeItemLevel(key, value);
                    break;
                case 3:
                    int currentIndex = GetGameLevel(true);
                    // A level unlock applies only when it is above the current highest level.
                    // "3_0_8" unlocks up to level 8 only if the maximum is below 8.
                    if (currentIndex < value)
                    {
                        UInnerDataManager.OpenLevel(value);
                        rewardInfo += "恭喜你解锁关卡到" + value + "\n";
                    }
                    break;

            }

        }
        // All lines are shown in one tip, even when no entry matched and the text is empty.
        ShowAlertTip(rewardInfo);
    }

    void CallMethod(string method)
    {
        // Each overload is a no-op without the native class. The argument's C# type decides which
        // Java method signature JNI looks up.
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic(method);
        }
    }

    void CallMethod(string method, string param)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic(method, param);
        }
    }

    void CallMethod(string method, int param)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic(method, param);
        }
    }

    void CallMethod(string method, float param)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic(method, param);
        }
    }

    /// <summary>
    /// 活动页面
    /// </summary>
    /// <returns></returns>
    internal bool ShowActivityPage(bool autoAlertTip = true)
    {
        // getPage starts true, so without the native class this returns true and shows no tip.
        bool getPage = true;
        SetParamJson();
        if (mJavaClass != null)
        {
            getPage = mJavaClass.CallStatic<bool>("getActivityPage");
        }
        if (!getPage && autoAlertTip)
        {
            // When the native side reports no page, connectivity picks which tip to show.
            if (IsHaveInternet)
            {
                ShowAlertTip("活动暂未开启，敬请期待");
            }
            else
            {
                ShowAlertTip("数据异常，请检查你的网络");
            }
        }
        return getPage;
    }

    /// <summary>
    /// 显示推广位
    /// </summary>
    /// <param name="position"></param>
    internal void ShowInitAdBuyPosition(int position)
    {
        if (mJavaClass != null)
        {
            // Forwards the position to the native SDK; it does nothing without the native class.
            mJavaClass.CallStatic("showInitAdByPositionT", position);
        }
    }

    void CallDiscount(string data, Action<bool> callback)
    {
        // The callback and flag must be set before discount runs, because FeedBackPayResult checks
        // the flag.
        mOnCallDiscountCallback = callback;
        isCallDiscount = true;
        discount(data);
    }

    void discount(string data)
    {
        // Calling discount directly, without CallDiscount, still applies rewards on success but
        // reports to no callback.
        DealDiscount(data, OnDiscountPayResult);
    }

    private void DealDiscount(string data, Action<UPayResult, int, int> onPayResult)
    {
        try
        {
            // The reply is expected to look like {"chargeId":15,"data":"1_5_10","reqCode":2}.
            // Without chargeId nothing is bought. Any exception is swallowed, so no pay result
            // arrives, and a pending discount callback is not answered.
            Dictionary<string, object> jsonData =
                MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
            if (jsonData.ContainsKey("chargeId"))
            {
                int chargeId = int.Parse(jsonData["chargeId"].ToString());
                if (jsonData.ContainsKey("data"))
                {
                    rewardItem = jsonData["data"].ToString();
                }
                if (jsonData.ContainsKey("reqCode"))
                {
                    reqCode = int.Parse(jsonData["reqCode"].ToString());
                }
                // The purchase result comes back through onPayResult, normally
                // OnDiscountPayResult.
                UPayment.Instance.StartBuyCharge(chargeId, onPayResult, null, ULogData.Get(UPayReason.购买物品, -1, -1, -2));
            }
        }
        catch
        { }
    }

    void OnDiscountPayResult(UPayResult result, int param1, int param2)
    {
        // Rewards are applied only on a successful charge, from the list DealDiscount saved.
        if (result.code == UPayResultCode.计费成功)
        {
            if (!string.IsNullOrEmpty(rewardItem))
            {
                ParseReward(rewardItem);
            }
        }

        FeedBackPayResult(result.code == UPayResultCode.计费成功);
    }

    void FeedBackPayResult(bool result)
    {
        if (isCallDiscount)
        {
            if (mOnCallDiscountCallback != null)
            {
                mOnCallDiscountCallback(result);
            }
        }
        // The state is reset after every result, so one CallDiscount receives at most one answer.
        isCallDiscount = false;
        mOnCallDiscountCallback = null;
    }

    void ParseReward(string data)
    {
        // The list is comma-separated, for example "1_5_10,3_0_8". Listeners then get this raw
        // comma string, unlike giveUserReward, which passes JSON.
        string[] propArray = data.Split(',');
        ParseReward(propArray);

        if (OnGotServerRewardData != null)
        {
            OnGotServerRewardData(data);
        }
    }

    void IsCanDoCharge(string data)
    {
        if (mJavaClass != null)
        {
            //dataList[0]=:11,12,13,14,dataList[1]:15,dataList[2]:backfunc
            string[] dataList = data.Split('|');
            string ids = dataList[0];
            string idOfCharge = dataList[1];

            string backFun = dataList[2];

            bool canDoCharge = CheckChargeValidate(ids);
            mJavaClass.CallStatic(backFun, idOfCharge, canDoCharge);
        }
    }

    private bool CheckChargeValidate(string validateStr)
    {
        // Rules are comma-separated type_id_condition entries, and the first rule that allows the
        // charge returns true. An empty list allows the charge. Entries with fewer than three
        // parts are skipped. No passing rule returns false, and an exception returns true.
        if (string.IsNullOrEmpty(validateStr))
        {
            return true;
        }
        //valid data check
        string[] immunityArray = validateStr.Split(',');
        int valiCount = immunityArray.Length;
        int type = -1;
        int idOfPay = -1;
        int chargingTime = -1;
        string[] vaidateData;
        try
        {
            for (int k = 0; k < valiCount; k++)
            {
                //类型_ID_条件
                string vaidate = immunityArray[k];
                vaidateData = vaidate.Split('_');
                if (vaidateData.Length < 3)
                {
                    continue;
                }
                // TryParse sets 0 on failure, so a non-numeric type becomes type 0 and allows the
                // charge.
                int.TryParse(vaidateData[0], out type);
                int.TryParse(vaidateData[1], out idOfPay);
                int.TryParse(vaidateData[2], out chargingTime);

                switch (type)
                {
                    //支持任意
                    case 0:
                        {
                            return true;
                        }
                    //物品
                    case 1:
                        {
                            //没有该物品
                            int itemCount = UInnerDataManager.GetItemCount(idOfPay);
                            // With "1_7_0,2_4_5", item 7 held twice moves on to the next rule.
                            // Item 4 at level 3, below 5, then returns true.
                            if (itemCount <= 0)
                            {
                                return true;
                            }
                            break;
                        }
                    //关卡
                    case 2:
                        {
                            //小于
                            int level = UInnerDataManager.GetItemLevel(idOfPay);
                            if (level < chargingTime)
                            {
                                return true;
                            }
                            break;
                        }
                    //计费点
                    case 3:
                        {
                            //未计费成功过
                            return UPayment.Instance.GetPaySuccessTimes(idOfPay) <= 0 ? true : false;
                        }
                }
            }
        }
        catch
        {
            return true;
        }
        return false;
    }

    internal void GetGameRank(Action<string> callBack)
    {
        // When offline, the method shows a tip and never calls back. In the editor the request
        // adds the app id to the query string.
        if (!IsHaveInternet)
        {
            ShowAlertTip("网络异常");
            return;
        }

        OnGotRankDataCB = callBack;
        if (Application.isEditor)
        {
            StartCoroutine(TestOnPC("http://accounts.example:8100/bigbear/getAddRank/?app_id=" + appId, "OnGotRankInfo"));
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (mJavaClass == null)
            {
                // A device without the native class answers at once with an empty string.
                // Platforms other than the editor and Android get no reply.
                OnGotRankInfo("");
                return;
            }
            mJavaClass.CallStatic("getAddRankT", "0", "OnGotRankInfo");
        }
    }

    void OnGotRankInfo(string data)
    {
        // Passes the raw reply through unparsed.
        if (OnGotRankDataCB != null)
        {
            OnGotRankDataCB(data);
        }
    }

    //提交分数
    internal void submitRankScore(int score)
    {
        // Offline submissions are dropped silently.
        if (!IsHaveInternet) return;

        string startTime = "0";

        string scoreRank = "";
        // The score is sent with startTime fixed at "0", the current nickname, and the current
        // local time in the distance field. The empty callback name asks for no reply.
        Dictionary<string, object> values = new Dictionary<string, object>();
        values["score"] = score;
        values["startTime"] = startTime;
        values["nickname"] = NickName;
        values["distance"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        scoreRank = MiniJSON.Json.Serialize(values);

        if (mJavaClass != null)
            mJavaClass.CallStatic("addRankDataT", scoreRank, "");
    }

    internal void GameArchive(string data, Action<bool, string> callback)
    {
        // No connectivity check is made. On a device without the native class, the stored callback
        // is never invoked.
        OnGameArchiveCB = callback;
        if (Application.isEditor)
        {

            Dictionary<string, string> param = new Dictionary<string, string>();
            param["data"] = data;
            StartCoroutine(TestOnPC("http://accounts.example:8100/Newgame/gameArchive", "OnGameArchiveResult", param));

            return;
        }

        if (mJavaClass != null)
            mJavaClass.CallStatic("gameArchiveT", data, "OnGameArchiveResult");
    }

    void OnGameArchiveResult(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            if (OnGameArchiveCB != null)
            {
                OnGameArchiveCB(false, data);
            }
            return;
        }

        try
        {
            Dictionary<string, object> json = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
            // Only status "1" succeeds. A numeric 1 from MiniJSON is a long whose ToString gives
            // "1", so it matches.
            if (json != null && json.ContainsKey("status") && json["status"].ToString() == "1")
            {
                if (OnGameArchiveCB != null)
                {
                    OnGameArchiveCB(true, data);
                }
            }
            else
            {
                if (OnGameArchiveCB != null)
                {
                    OnGameArchiveCB(false, data);
                }

            }

        }
        catch
        {
            if (OnGameArchiveCB != null)
            {
                OnGameArchiveCB(false, data);
            }
        }
    }

    internal void ShowSDKRank(string type = "0")
    {
        // The editor only logs; a device opens the native rank page for the given type.
        if (Application.isEditor)
        {
            Debug.Log("该排行榜需要在手机上可见！");
            return;
        }
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getRankPage", type);
        }
    }

    // 子渠道客户端打点开关接口对接
    internal void initLogFlag(Action<string> callback)
    {
        // Only the editor feeds a canned reply: status 1 with seven flags set to 1. On a device
        // the reply must arrive later through onGotInitLog.
        initLogFlagCallback = callback;
        if (Application.isEditor)
        {
            string defaultStatData = "{\"status\":1,\"data\":[1,1,1,1,1,1,1]}";
            onGotInitLog(defaultStatData);
        }
    }

    void onGotInitLog(string data)
    {
        // Invokes without a null check, so initLogFlag must have stored a callback first.
        initLogFlagCallback(data);
    }

    // 通用方法
    internal void CallCommonMethod(string methodKey, Dictionary<string, string> param, Action<string> callback)
    {
        // Parameters are serialized as a JSON object of strings, or an empty string when null. In
        // the editor mJavaClass is null, so the call is only logged and the callback never fires.
        callbacks[methodKey] = callback;
        string newParam = "";
        if (param != null)
        {
            newParam = MiniJSON.Json.Serialize(param);
        }

        if (Application.isEditor)
        {
            HowinLog.Log("调用SDK方法 :" + methodKey + "(" + newParam + ")");
        }
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("commonMethodT", methodKey, newParam, "CallCommonMethodCallback");
        }
    }

    private void CallCommonMethodCallback(string param)
    {
        // Replies are routed by their "name" field. Entries stay in the dictionary, so repeated
        // replies reuse the same callback. An exception thrown inside a callback is swallowed by
        // the empty catch.
        if (param == null || string.IsNullOrEmpty(param))
        {
            return;
        }
        try
        {
            Dictionary<string, object> json = MiniJSON.Json.Deserialize(param) as Dictionary<string, object>;
            if (json != null && json.ContainsKey("name"))
            {
                string methodKey = json["name"].ToString();
                if (callbacks.ContainsKey(methodKey))
                {
                    if (callbacks[methodKey] != null)
                    {
                        callbacks[methodKey](param);
                    }
                }
            }
        }
        catch
        { }
    }

    /// <summary>
    /// 给渠道发送错误信息
    /// </summary>
    /// <param name="msg"></param>
    internal void recordErrorLog(string msg)
    {
        if (mJavaClass != null)
        {
            // Sends the message to the native SDK; it does nothing without the native class.
            mJavaClass.CallStatic("recordErrorLog", msg);
        }
    }

    /// <summary>
    /// 获取apk的签名时间
    /// </summary>
    /// <returns></returns>
    internal string GetPackageSignTime()
    {
        return mPackageInstancelTime;
    }

    IEnumerator ReadConfig()
    {
        // Reads a text file packed inside the APK through a jar:file URL. Nothing is stored if the
        // load reports an error.
        var filePath = "jar:file://" + Application.dataPath + "!/assets/payment_res/apk_info.txt";

        var www = new WWW(filePath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            StreamReader sr = null;
            MemoryStream xmlcfg = null;
            try
            {
                xmlcfg = new MemoryStream(www.bytes);

                sr = new StreamReader(xmlcfg);

                string temp = "";

                while ((temp = sr.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(temp))
                    {
                        continue;
                    }
                    // Only the first line starting with "time" is used. Backslashes are removed,
                    // and the text between the first and second '=' is kept, so "time=abc" stores
                    // "abc".
                    if (temp.StartsWith("time"))
                    {
                        temp = temp.Replace("\\", "");
                        string[] strs = temp.Split('=');
                        if (strs.Length > 1)
                        {
                            mPackageInstancelTime = strs[1];
                        }
                        break;
                    }


                }

            }
            catch
            { }
            finally
            {
                if (xmlcfg != null)
                {
                    xmlcfg.Close();
                }

                if (sr != null)
                {
                    sr.Close();
                }
            }
        }
    }

    /// <summary>
    /// 控制是否让玩家看到抽奖转轮
    /// </summary>
    /// <returns></returns>
    internal bool CanShowLottery()
    {
        // The server's RandomControl value wins whenever present. Otherwise the default is true in
        // the editor, and on a device it is true only after more than seven whole days since the
        // package time.
        if (Application.isEditor)
        {
            return USDKUtils.UServerData.GetServerParamB("RandomControl", true);
        }
        else
        {
            //签到时长是否大于七天
            bool defaultValue = GetSignedDay() > 7;
            return USDKUtils.UServerData.GetServerParamB("RandomControl", defaultValue);

        }

    }

    internal int GetSignedDay()
    {
        DateTime signedTime = DateTime.Now;
        try
        {
            // A null or unparseable package time falls back to now, which gives 0 days.
            signedTime = DateTime.Parse(GetPackageSignTime());
        }
        catch
        {
            signedTime = DateTime.Now;
        }
        // Days counts whole days only, so 7 days and 23 hours gives 7, which does not pass the
        // check in CanShowLottery.
        return DateTime.Now.Subtract(signedTime).Days;
    }

    /// <summary>
    /// 是否使用2BUI
    /// </summary>
    /// <returns></returns>
    internal bool UseValidateUI()
    {
        // The forced channels always return true; for others the server's ShowBtUI value decides,
        // defaulting to true.
        if (IsForceValidateUIChannel) return true;


        return USDKUtils.UServerData.GetServerParamB("ShowBtUI", true);
    }

    internal bool IsForceValidateUIChannel
    {
        get
        {
            // True when any one of the four channel checks on USDKUtils.UChannelID matches.
            if (USDKUtils.UChannelID.IsOppo)
                return true;
            if (USDKUtils.UChannelID.Is4399)
                return true;
            if (USDKUtils.UChannelID.IsHuawei) return true;
            if (USDKUtils.UChannelID.IsVIVO) return true;
            return false;
        }
    }

    private void LeShiLoginStatus(string status)
    {
        // Only the text "1" reports success. A non-numeric status parses as 0 and reports failure.
        int _new = 0;
        int.TryParse(status, out _new);
        if (_new == 1)
        {
            OnChannelLoginResult(true);
        }
        else
        {
            OnChannelLoginResult(false);
        }
    }

    /// <summary>
    /// Reports success without reading any reply.
    /// </summary>
    private void LoginQHSuccess()
    {
        OnChannelLoginResult(true);
    }

    private void LoginAZSuccess()
    {
        OnChannelLoginResult(true);
    }

    private void OnChannelLoginResult(bool isLoginSuccess)
    {
        // All channel login results go through this one method to the static listener.
        if (OnChannelLoginListener != null)
        {
            OnChannelLoginListener(isLoginSuccess);
        }
    }

    /// <summary>
    /// Set by outside code; the login methods above invoke it with the result.
    /// </summary>
    internal static Action<bool> OnChannelLoginListener;

    internal int GetGameLevel(bool isMaxLeve)
    {
        // With true, it returns the highest unlocked level. With false, it returns the current
        // level during play and -9999 otherwise.
        if (isMaxLeve)
        {
            return UInnerDataManager.MaxLevel;
        }
        else
        {
            //正在游戏中
            if (UInnerDataManager.IsGaming)
            {
                return UInnerDataManager.CurrentLevel;
            }
            else
            {
                return -9999;
            }
        }
    }

    private void ShowAlertTip(string tip)
    {
        // Every user tip in this class goes through the UPanelManager singleton, including the
        // empty text ParseReward can pass.
        USingletonMono<UPanelManager>.Instance.ShowTips(tip);
    }
}
