/*
 * Gates debug logging and tip popups on the test channel, exposes the log sender, and reads
 * parameters sent by the server. Every channel check goes through UChannelID.Current, which asks
 * UAldenia when its instance exists and otherwise USDKLinker, so the answer can change once
 * UAldenia appears. The typed parameter getters all read the shared serverDynamicData dictionary
 * through GetServerParamS and fall back to the caller's default.
 */
using System.Collections.Generic;

/// <summary>
/// SDK 工具：测试渠道日志与提示、服务器下发的参数、渠道号、日志发送
/// </summary>
public static class USDKUtils
{
    /// <summary>
    /// 只在测试渠道输出
    /// </summary>
    public static void LogOnTestChannel(string msg)
    {
        if (UChannelID.IsTestChannel)
        {
            HowinLog.Log(msg);
        }
    }

    public static void ShowTipsOnTestChannel(string tip)
    {
        if (UChannelID.IsTestChannel)
        {
            // The panel manager singleton is found or created on this first use if the scene has
            // none yet.
            USingletonMono<UPanelManager>.Instance.ShowTips(tip);
        }
    }

    /// <summary>
    /// 日志发送器，即 UAldenia 的日志管理
    /// </summary>
    internal static ULogManager ULogSender
    {
        get { return UAldenia.Instance != null ? UAldenia.Instance.logSender : null; }
    }

    /// <summary>
    /// 服务器下发的数据：packs list 的 param 中的参数，没有时用默认值
    /// </summary>
    public static class UServerData
    {
        public static bool isNeedCurrencyConfirm = false;
        public static bool isOpenChannelIcon = false;
        public static string serverControlData = "";
        /// <summary>
        /// Starts empty, so every getter below returns the caller's default until entries are added
        /// under the matching key.
        /// </summary>
        public static Dictionary<string, string> serverDynamicData = new Dictionary<string, string>();

        public static string GetServerParamS(string key, string defaultValue)
        {
            string value;
            return serverDynamicData.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetServerParamI(string key, int defaultValue)
        {
            int value;
            // A missing key passes null to int.TryParse, which fails, so the default comes back;
            // "12" gives 12, " 12 " also gives 12 because surrounding whitespace is allowed, and
            // "1.5" gives the default.
            return int.TryParse(GetServerParamS(key, null), out value) ? value : defaultValue;
        }

        /// <summary>
        /// "1" 或 "true" 为真，"0" 或 "false" 为假
        /// </summary>
        public static bool GetServerParamB(string key, bool defaultValue)
        {
            string value = GetServerParamS(key, null);
            int number;
            // Integers are tried first: "2" gives true, while "0" and "-1" give false. Only then
            // is "true" or "false" tried, in any letter case. Anything else, or a missing key,
            // gives defaultValue.
            if (int.TryParse(value, out number))
                return number > 0;
            bool flag;
            return bool.TryParse(value, out flag) ? flag : defaultValue;
        }
    }

    /// <summary>
    /// 渠道号
    /// </summary>
    public static class UChannelID
    {
        public const string TEST = "9999999";
        public const string C4399 = "1004399";
        public const string HUAWEI = "1000101";
        public const string OPPO = "1000102";
        public const string VIVO = "1000103";

        public static string Current
        {
            // When UAldenia has no instance, this reads USDKLinker.Instance, so that object must
            // exist for the channel checks to work.
            get { return UAldenia.Instance != null ? UAldenia.Instance.getChannelID() : USDKLinker.Instance.chanelId; }
        }

        public static bool IsTestChannel { get { return Current == TEST; } }
        public static bool Is4399 { get { return Current == C4399; } }
        public static bool IsHuawei { get { return Current == HUAWEI; } }
        public static bool IsOppo { get { return Current == OPPO; } }
        public static bool IsVIVO { get { return Current == VIVO; } }
    }
}
