/*
 * Callback handler for the SDK. Server data first triggers ad initialisation, then applies each
 * reward item to local data. Other callbacks log their input, return fixed values or pass tips to
 * the panel manager.
 */
using static GMGSDK;
using System.Collections.Generic;
using UnityEngine;
using static USDKUtils;

public class SDKCallbackImpl : SDKCallback
{
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.LogError("ADInit ");
        DataController.instance.ADInit();
        // Item rewards add to counts, role rewards add levels and CostItem subtracts, so a
        // CostItem of count 2 calls addCount(id, -2); level unlock and CostPart types are only
        // logged.
        for (int i = 0; i < items.Count; i++)
        {
            switch (items[i].type)
            {
                case GRewardType.GRewardType_Item://货币
                    DataManager.addCount(items[i].itemId, items[i].count);
                    break;
                case GRewardType.GRewardType_Role://人物
                    DataManager.addLevel(items[i].itemId, items[i].count);
                    break;
                case GRewardType.GRewardType_Level:
                    Debug.LogError("解锁到指定关卡" + items[i].count);
                    break;
                case GRewardType.GRewardType_After_Level:
                    Debug.LogError("解锁后面关卡");
                    break;
                case GRewardType.GRewardType_All_Level:
                    Debug.LogError("开启全关卡");
                    break;
                case GRewardType.GRewardType_CostItem:
                    DataManager.addCount(items[i].itemId, -items[i].count);
                    break;
                case GRewardType.GRewardType_CostPart:
                    Debug.LogError("类型未知");
                    break;
                default:
                    Debug.LogError("类型未知");
                    break;
            }
        }
        Debug.LogError("OnGotServerData:" + data);
    }

    public void UseUIMode(int modeId)
    {
        Debug.LogError("UseUIMode:" + modeId);
    }
    public string GetUserData()
    {
        // A constant string is returned; saved player data is not read here.
        return "100_1_0,101_0_0,2_1000_0,3_0_0,4_1_0,8_1_0,20_0_0";
    }
    public void OnMailCountChanged(int count)
    {
        Debug.LogError("onMailCountChanged:" + count);
    }

    public int GetGameLevel(bool isMax)
    {
        // Always 0, whatever isMax is.
        return 0;
    }

    public int GetMaxScore()
    {
        // Reads rank entry 1000, the same entry whose name and icon MainUI uses.
        return DataManagerRank.getDataByID(1000).score;
    }
    public void JumpPage(string data)
    {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
    }

    public void ShowTips(string tip)
    {
        USingletonMono<UPanelManager>.Instance.ShowTips(tip);
    }

}
