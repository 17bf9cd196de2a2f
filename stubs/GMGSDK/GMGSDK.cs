// Stand-in for the publisher's ad and log SDK (GMGSDK). No ad network is here: an ad or video
// request answers as a device with no ad does (failed, no fill), no banner ever shows, there is no
// promotion data, and every log call is written to standard output.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GMGSDK
{
    static void Log(string what) => Debug.Log("[GMGSDK] " + what);

    public static void ShowAdAndVideo(int site, Action<bool, PushType, AdPlayResultCode, int> callback)
    {
        Log("ShowAdAndVideo site=" + site + ": no ad");
        callback?.Invoke(false, PushType.Video, AdPlayResultCode.NoAd, 0);
    }
    public static bool HasBannerShow() => false;
    public static void ShowBanner(int site, Action<bool> callback)
    {
        Log("ShowBanner site=" + site + ": no ad");
        callback?.Invoke(false);
    }
    public static void ResumeBanner() { }
    public static void HideBanner() { }
    public static void DestroyBanner() { }

    public static void SendGameOverLog(bool isWin, int reviveCount, float distance, float score, int gameTimeSeconds, int coins)
        => Log("GameOverLog win=" + isWin + " revive=" + reviveCount + " distance=" + distance + " score=" + score + " time=" + gameTimeSeconds + " coins=" + coins);
    public static void SendConsumeLog(bool isCost, int itemId, int count, int price, int currencyId)
        => Log("ConsumeLog cost=" + isCost + " item=" + itemId + " count=" + count + " price=" + price + " currency=" + currencyId);
    public static void SendStartGameLog() => Log("StartGameLog");
    public static void SendGamePromotionLog(int pos, int id) => Log("GamePromotionLog pos=" + pos + " id=" + id);
    /// <summary>The promotion list, or null when the server can't be reached; a click opens the download link.</summary>
    public static void GetGamePromotionData(bool single, int type, Action<List<GameShowData>> callback)
    {
        var www = new WWW("http://gmgsdk.example/promotion?single=" + (single ? 1 : 0) + "&type=" + type);
        if (!string.IsNullOrEmpty(www.error) || !(MiniJSON.Json.Deserialize(www.text) is List<object> items))
        {
            Log("GetGamePromotionData: none");
            callback?.Invoke(null);
            return;
        }
        var list = new List<GameShowData>();
        foreach (Dictionary<string, object> item in items)
        {
            string url = item["downloadUrl"].ToString();
            list.Add(new GameShowData
            {
                id = Convert.ToInt32(item["id"]), title = item["title"].ToString(), description = item["description"].ToString(),
                downloadUrl = url, icon = item["icon"].ToString(), img = item["img"].ToString(), banner = item["banner"].ToString(),
                clickEvt = pos => Application.OpenURL(url),
            });
            if (single) break;
        }
        Log("GetGamePromotionData: " + list.Count);
        callback?.Invoke(list);
    }
}

public enum PushType { Video, Interstitial, 一击必杀, 宠物, 武器 }
public enum AdPlayResultCode { Success, NoAd, CDing, VipUser }
public enum GRewardType
{
    GRewardType_Item = 1, GRewardType_Role = 2, GRewardType_Level = 3, GRewardType_After_Level = 4,
    GRewardType_All_Level = 5, GRewardType_CostItem = 6, GRewardType_CostPart = 7
}
public class GRewardItem
{
    public GRewardType type;
    public int itemId;
    public int count;
}
public class GameShowData
{
    public int id;
    public string title, description, downloadUrl, icon, img, banner;
    public Action<int> clickEvt;
}
/// <summary>The SDK's ad positions.</summary>
public enum ADData { AD_AddCoin = 1, AD_OverPanel = 2, AD_GameoverCoin = 3 }
