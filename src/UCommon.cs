/*
 * Thin static pass-throughs to the UAldenia singleton for more games, customer service, the
 * activity page, connectivity and redeem codes. HaveMoreGame reads USDKUtils server data instead,
 * and InitOperator guards its call with a flag.
 */
using System;

/// <summary>
/// 常用的运营功能：更多游戏、客服、活动页、网络、运营初始化、兑换码，转给 UAldenia
/// </summary>
public static class UCommon
{
    /// <summary>
    /// 服务器开启了更多游戏图标
    /// </summary>
    public static bool HaveMoreGame
    {
        get { return USDKUtils.UServerData.isOpenChannelIcon; }
    }

    public static void StartMoreGame()
    {
        UAldenia.Instance.OpenWebPage();
    }

    public static void OpenKefu()
    {
        UAldenia.Instance.OpenKefu();
    }

    public static bool ShowActivityPage(bool autoAlertTip)
    {
        return UAldenia.Instance.ShowActivityPage(autoAlertTip);
    }

    public static bool IsHaveInternet
    {
        get { return UAldenia.Instance.IsHaveInternet; }
    }

    /// <summary>
    /// 运营SDK还没初始化时初始化
    /// </summary>
    public static void InitOperator()
    {
        // Repeated calls reach initSDK only while isAlreadyInited is still false.
        if (!UAldenia.isAlreadyInited)
        {
            UAldenia.Instance.initSDK();
        }
    }

    public static void GetCDKeyData(string code, Action<bool, string> callback)
    {
        UAldenia.Instance.GetCDKeyData(code, callback);
    }
}
