/*
 * Declares the eight calls an SDK layer makes back into the game; implementers supply every one,
 * as the interface holds no state.
 */
using System.Collections.Generic;

/// <summary>
/// SDK 回调游戏的接口：服务器奖励、界面模式、玩家数据、邮件数、关卡、分数、跳转、提示
/// </summary>
public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);
    void UseUIMode(int modeId);
    string GetUserData();
    void OnMailCountChanged(int count);
    int GetGameLevel(bool isMax);
    int GetMaxScore();
    void JumpPage(string data);
    void ShowTips(string tip);
}
