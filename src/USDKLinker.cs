/*
 * Builds one settings object from a JSON text resource the first time Instance is read, then
 * caches it. An integer flag reads as true only when it equals 1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SDK 接入参数，读自 Resources/SDK/USDKLinker：应用ID、渠道号、是否 GP 版本，以及 PC 上的联网与参数模拟
/// </summary>
public class USDKLinker
{
    private static USDKLinker instance;

    public int appId;
    public string chanelId = "";
    public bool isGPGame;
    public bool testInternetPC;
    public string testParamKey = "";
    public string testParamValue = "";

    public static USDKLinker Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new USDKLinker();
                TextAsset text = Resources.Load<TextAsset>("SDK/USDKLinker");
                Dictionary<string, object> json = text == null ? null : MiniJSON.Json.Deserialize(text.text) as Dictionary<string, object>;
                if (json == null)
                {
                    HowinLog.Error("找不到 SDK 接入参数 SDK/USDKLinker");
                    // The empty instance stays cached, so a missing file leaves the field defaults
                    // in place and is reported only once.
                    return instance;
                }
                // Each value is read through ToString and then parsed, so the file may hold it as
                // a JSON number or as numeric text.
                instance.appId = int.Parse(json["appId"].ToString());
                instance.chanelId = json["chanelId"].ToString();
                instance.isGPGame = int.Parse(json["isGPGame"].ToString()) == 1;
                instance.testInternetPC = int.Parse(json["testInternetPC"].ToString()) == 1;
                instance.testParamKey = json["testParamKey"].ToString();
                instance.testParamValue = json["testParamValue"].ToString();
            }
            return instance;
        }
    }
}
