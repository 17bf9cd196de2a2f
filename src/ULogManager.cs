/*
 * Builds play, spend, payment and page-change logs and passes each field to an Android Java class
 * when one is loaded. It also records every field in a dictionary that is printed as JSON when the
 * log is sent. Each log follows one order: InitLog resets the dictionary and starts the Java log,
 * CallMethod sets the fields one by one, and SendLog sends it. Initialize must run first: it
 * requests the server log flags and subscribes to UPayment's pay event, so successful payments
 * produce a payment log. Play, spend and payment logs are skipped when there is no internet.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;


/// <summary>
/// 日志管理
/// </summary>
internal class ULogManager {

    /// <summary>
    /// One entry per log type from the server reply; type n is read at index n-1, and a value of 1
    /// means on.
    /// </summary>
    private int[] logsFlag;
    /// <summary>
    /// Stays null off Android, in GP builds, or if the Java class fails to load; Java calls are
    /// then skipped, but logData is still filled.
    /// </summary>
    private AndroidJavaClass mLogJavaCls;

    /// <summary>
    /// Holds the fields of the log being built and is recreated by each InitLog, so CallMethod
    /// needs InitLog to have run first.
    /// </summary>
    private Dictionary<string, object> logData;

    /// <summary>
    /// 游戏初始化时调用
    /// </summary>
    internal void Initialize() {
        UAldenia.Instance.initLogFlag(onGotInitLog);

        UPayment.Instance.OnPayEvent += OnPayResult;
        if (Application.platform == RuntimePlatform.Android && !USDKLinker.Instance.isGPGame) {
            // A load failure is swallowed, which leaves mLogJavaCls null.
            try {
                mLogJavaCls = new AndroidJavaClass("com.joym.gamecenter.sdk.offline.api.LogAPI");
                
            }
            catch {
            }
            HowinLog.Log("mLogJavaCls:" + mLogJavaCls);
        }
    }

    /// <summary>
    /// 检测An给的日志类型是否开启
    /// </summary>
    private bool IsLogOn(ULogType logType) {
        // Example: with flags [1,0], type 1 is on, type 2 is off, and type 3 fails the length
        // check.
        return logsFlag != null && (int)logType <= logsFlag.Length && logsFlag[(int)logType - 1] == 1;
    }

    /// <summary>
    /// 网络日志
    /// </summary>
    internal void onGotInitLog(string data) {
        // Expects JSON with status 1 and a data list. Any error inside the try is caught and
        // ignored, and an empty list leaves the flags unchanged.
        if (string.IsNullOrEmpty(data)) {
            return;
        }
        Dictionary<string, object> dict = Json.Deserialize(data) as Dictionary<string, object>;
        try {
            if (dict["status"] + "" == "1") {
                List<object> results = dict["data"] as List<object>;
                if (results.Count > 0) {
                    logsFlag = new int[results.Count];
                    for (int i = 0; i < results.Count; i++) {
                        logsFlag[i] = int.Parse(results[i] + "");
                    }
                }
            }
        }
        catch (System.Exception e) {
        }
    }

    private void InitLog(ULogType type) {
        logData = new Dictionary<string, object>();

        if (mLogJavaCls != null) {
            // Starts the Java-side log of this type before any setter is called.
            mLogJavaCls.CallStatic("initLogT", (int)type);
        }
    }

    private void SendLog(ULogType type) {
        if (mLogJavaCls != null) {
            // Asks the Java side to send the log and names OnSendLogResult as the result callback.
            mLogJavaCls.CallStatic("sendLogT", (int)type, "OnSendLogResult");
        }
        if (logData == null) {
            HowinLog.Log("日志信息为空?");
        } else {
            HowinLog.Log("sendLog : " + Json.Serialize(logData));
        }
    }

    private void OnSendLogResult(string result) {
    }

    /// <summary>
    /// Each overload calls the Java static method named by method with the value. A Java error is
    /// logged and the method carries on, then the value is stored in logData under the method name.
    /// </summary>
    private void CallMethod(string method, string param) {
        if (mLogJavaCls != null) {
            try {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception e) {
                HowinLog.Warning("调用日志方法(string) :: " + method + " 发生了错误。" + (e == null ? "" : e.Message));
            }
        }
        logData[method] = param;
    }

    private void CallMethod(string method, int param) {
        if (mLogJavaCls != null) {
            try {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception e) {
                HowinLog.Warning("调用日志方法(int) :: " + method + " 发生了错误。" + (e == null ? "" : e.Message));
            }
        }
        logData[method] = param;
    }

    private void CallMethod(string method, float param) {
        if (mLogJavaCls != null) {
            try {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception e) {
                HowinLog.Warning("调用日志方法(float) :: " + method + " 发生了错误。" + (e == null ? "" : e.Message));
            }
        }
        logData[method] = param;
    }


    internal void SendStartGameLog() {
        // The start of a run reuses the death log with result code -100, -1 for revive count,
        // distance and score, and 0 for time and coins.
        SendPlayLog(-100, -1, -1, -1, 0, 0);
    }

    internal void SendGameOverLog(bool isWin, int revieveCount, float distance, float score, int gameTimeSeconds, int coinCollection) {
        // A win maps to result code 1 and a loss to 0.
        SendPlayLog(isWin ? 1 : 0, revieveCount, distance, score, gameTimeSeconds, coinCollection);
    }

    private void SendPlayLog(int code, int revieveCount, float distance, float score, int gameTimeSeconds, int coinCollection) {
        if (!UAldenia.Instance.IsHaveInternet) {
            return;
        }
        /*死亡日志*/
        InitLog(ULogType.死亡日志);
        // Score and distance are truncated to int before sending, so 123.9 becomes 123.
        CallMethod("setDeathScore", (int)score);
        CallMethod("setDeathDistance", (int)distance);
        CallMethod("setDeathRoadName", UAldenia.Instance.GetGameLevel(false));
        CallMethod("setDeathRevieveCount", revieveCount);
        CallMethod("setDeathCoinCollection", coinCollection);
        CallMethod("setDeathGameTime", gameTimeSeconds);
        CallMethod("setDeathResult", code);
        SendLog(ULogType.死亡日志);
    }

    internal void sendConsumeLog(int costCoinOrDiamondCount, int costItemId, ULogData data) {
        if(!UAldenia.Instance.IsHaveInternet) {
            return;
        }
        // Data that fails the check is still logged after the error message; only null data is
        // replaced, with reason 无 and item -1.
        if(ULogData.IsNullOrEmpty(data)) {
            string itemName = UInnerDataManager.GetItemName(costItemId);
            HowinLog.Error("调用消费 " + costCoinOrDiamondCount + "个" + itemName + " 的日志数据不规范，请检查输出LOG");
            if(data == null) {
                data = ULogData.Get(UPayReason.无, -1, -1);
            }
        }
        /*消费日志*/
        InitLog(ULogType.消费日志);
        // Reason and target item are sent together as "type_forItemId", e.g. "3_1001".
        CallMethod("setConsumeHeroId", GetData(data));
        CallMethod("setConsumeCardNum", costItemId);
        CallMethod("setConsumeItemId", data.forItemId);
        CallMethod("setConsumeDistance", UAldenia.Instance.GetGameLevel(false));
        CallMethod("setConsumeDiamondNum", costCoinOrDiamondCount);
        CallMethod("setConsumePath", data.pageName);
        CallMethod("setConsumeMaxLevel", UAldenia.Instance.GetGameLevel(true));
        SendLog(ULogType.消费日志);
    }

    internal void sendPaymentLog(int chargeId, ULogData data) {
        if (!UAldenia.Instance.IsHaveInternet) {
            return;
        }
        if(ULogData.IsNullOrEmpty(data)) {
            HowinLog.Error("调用计费点"+chargeId+ " 的日志数据不规范，请检查输出LOG");
            if(data == null) {
                data = ULogData.Get(UPayReason.无, -1, -1);
            }
        }
        float payCount;
        try {
            // If the charge lookup throws, nothing is sent; the exception is only logged.
            payCount = UPaymentConfigManager.GetCharge(chargeId).money;
            /*付费日志*/
            InitLog(ULogType.计费日志);
            CallMethod("setChargeId", chargeId);
            CallMethod("setChargeHeroId", GetData(data));
            CallMethod("setChargeMoney", payCount);
            CallMethod("setChargeLevel", UAldenia.Instance.GetGameLevel(false));
            CallMethod("setChargePath", data.pageName);
            CallMethod("setChargeMaxLevel", UAldenia.Instance.GetGameLevel(true));
            SendLog(ULogType.计费日志);
        }catch(System.Exception e) {
            HowinLog.Log("sendPaymentLog Exception ====" + e.StackTrace);
        }
    }

    /// <summary>
    /// Unlike the other logs this one has no internet check. isPage sends page type 1, otherwise 2.
    /// </summary>
    internal void SendPageLog(bool isPage, string from, string to, string mark) {
        /*界面跳转日志*/
        HowinLog.Log("发送界面跳转日志 ： " + from + "__" + to + "__" + mark);
        InitLog(ULogType.页面跳转日志);
        CallMethod("setPageType", isPage ? 1 : 2);
        CallMethod("setPageFrom", from);
        CallMethod("setPageTo", to);
        CallMethod("setPageRemark", mark);
        SendLog(ULogType.页面跳转日志);
    }

    /// <summary>
    /// Null data gives "-1_-1".
    /// </summary>
    private string GetData(ULogData data) {
        if(data == null) {
            return "-1_-1";
        } else {
            return data.type + "_" + data.forItemId;
        }
    }

    /// <summary>
    /// Subscribed in Initialize. Only successful payments are logged, using the log data UPayment
    /// held for that payment.
    /// </summary>
    private void OnPayResult(bool result, int charId, float money, ULogData data) {
        if (result) {
            sendPaymentLog(charId, data);
        }
    }

    /// <summary>
    /// Only decreases of coins or diamonds are logged as spends, with the amount made positive: a
    /// change of -50 coins logs a spend of 50.
    /// </summary>
    private void OnItemCountChangeEvt(int itemId,int changeNum, ULogData data) {
        if (itemId == (int)EItemID.Coin || itemId == (int)EItemID.Diamond) {
            if(changeNum < 0) {
                sendConsumeLog(-changeNum, itemId, data);
            }
        }
    }
}
