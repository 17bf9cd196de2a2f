/*
 * Static helpers for level mode, followed by the interface and the enums and structs that level
 * code uses. The helpers split '#' and ',' separated strings into item lists and int lists, roll a
 * percentage chance, read the clock to whole seconds and estimate a text width from per-character
 * weights. The interface gathers the screens, purchases, rewards, audio and guide steps that level
 * mode calls into. The enums name pages, buttons, sounds, level states, difficulties, goals, entry
 * results and drop kinds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModelLevelUtil
{
    public static List<Item> ChangeStringToItems(string str)
    {
        return new List<Item>();
    }

    /// <summary>
    /// Makes one list per '#' segment, each built by ChangeStringToItems, so "a#b" gives an array
    /// of two lists. A trailing '#' adds a final entry built from an empty string. Null or empty
    /// input returns null rather than an empty array, so callers must check for null before
    /// indexing.
    /// </summary>
    public static List<Item>[] ChangeStringToItemListArray(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] item = str.Split('#');
        List<Item>[] lists = new List<Item>[item.Length];
        for (int i = 0; i < item.Length; i++)
        {
            lists[i] = ChangeStringToItems(item[i]);
        }
        return lists;
    }

    /// <summary>
    /// Parses each comma-separated piece with int.Parse, so "3,10,7" gives [3, 10, 7]. Whitespace
    /// around a number is accepted. An empty piece, such as from "1,,2" or a trailing comma, throws
    /// FormatException. A null string throws before any parsing.
    /// </summary>
    public static List<int> ChangeStringToIntList(string str)
    {
        string[] strs = str.Split(',');
        List<int> list = new List<int>();
        foreach (var v in strs)
        {
            list.Add(int.Parse(v));
        }

        return list;
    }

    /// <summary>
    /// 整点随机概率
    /// </summary>
    /// <returns><c>true</c>, if probability was 概率d, <c>false</c> otherwise.</returns>
    public static bool Probability(int i)
    {
        // Succeeds when i is above a roll drawn from 0 to 99, so the chance is i percent: 0 never
        // succeeds, 50 gives 50%, and 100 or more always succeeds.
        if (i <= UnityEngine.Random.Range(0, 100))
            return false;
        return true;
    }
    /// <summary>
    /// Builds a new DateTime from the parts of DateTime.Now down to the second, dropping
    /// milliseconds and ticks. The result has Kind Unspecified instead of Local, which matters if
    /// it is later converted between time zones.
    /// </summary>
    public static DateTime GetNowTime()
    {
        DateTime dt = DateTime.Now;
        return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
    }
    /// <summary>
    /// Sums a weight per character and scales it by size, truncating toward zero. ASCII letters
    /// weigh 0.7, anything Char.IsDigit accepts weighs 0.5, and all else (spaces, punctuation, CJK)
    /// weighs 1. Example: "Ab1" at size 20 is (0.7 + 0.7 + 0.5) × 20 = 38. An empty string gives 0,
    /// and a null string throws when enumerated.
    /// </summary>
    public static int countStringLength(string s, int size)
    {
        float len = 0;
        foreach (char item in s)
        {
            if (isLetter(item))
            {
                len += 0.7f;
            }
            else if (Char.IsDigit(item))
            {
                len += 0.5f;
            }
            else
            {
                len += 1;
            }
        }
        return (int)(len * size);
    }
    /// <summary>
    /// Only the 52 ASCII letters pass, so accented or other non-Latin letters take the full weight
    /// of 1 in countStringLength.
    /// </summary>
    private static bool isLetter(char c)
    {
        if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
        {
            return true;
        }
        return false;
    }
}


/// <summary>
/// Level code talks to the rest of the game only through these members, so an implementation must
/// supply every one, including the callback-taking ones like startSpeak, ShowNotice and
/// ShowStrenth.
/// </summary>
public interface ModelLevelInterface
{

    /// <summary>
    /// 充值成功购买道具
    /// </summary>
    void PurchaseDiamond();

    /// <summary>
    /// 金币不足购买金币
    /// </summary>
    void PurchaseCoin();

    /// <summary>
    /// 进入活动
    /// </summary>
    void EnterModelLevel();

    /// <summary>
    /// 停止无尽玩法的活动计时
    /// </summary>
    void EndEndless();

    void GameOver();

    /// <summary>
    /// 关卡挑战结束，根据结果做处理
    /// </summary>
    void OnGameOver(int code);

    /// <summary>
    /// 无论关卡挑战成功还是失败，刷新角色,角色不换出战，更换角色时刷新
    /// </summary>
    void UpdatePlayer(bool isFirstTime);

    /// <summary>
    /// 关卡挑战失败，通过视频继续挑战
    ///
    /// 回调代理
    /// </summary>
    void ContinueGame();

    /// <summary>
    /// 挑战零星关卡，到时间未消灭所有怪，跳转到复活界面
    ///复活流程
    /// </summary>
    void ChallengeZeroStar();

    /// <summary>
    /// 是否显示引导助手
    /// </summary>
    /// <returns></returns>
    bool shouldShowHelp();

    /// <summary>
    /// 胜利失败界面关闭回调 获取双倍奖励操作
    /// </summary>
    void GamePanelOnClose();

    /// <summary>
    /// 本地和服务器都算胜利失败
    /// </summary>
    void SendGameOverLog(bool result);

    /// <summary>
    /// 停止战斗BGM
    /// </summary>
    void StopBGMWhenModelLevelGameOver();

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    void BackModelLevelListAndShow();

    /// <summary>
    /// 播放音效
    /// </summary>
    void PlayGameResultVoice();

    /// <summary>
    /// 活动界面音效
    /// </summary>
    void PlayMusic(PlayMusicID type);

    /// <summary>
    /// 达到星级
    /// </summary>
    /// <param name="star">Star.</param>
    void OnReachStar(int star);

    void ShowPropUI();
    int GetCoinAdd(bool withAdd);
    void BackToMenu();

    //endlesslevelui新手引导
    bool ShowFingerInButton();
    //获取上一关的数据，决定关卡描述界面展示升级按钮的状态 取破纪录记录
    bool ShowUpgradeBtnInLevelDesc(int level);
    /// <summary>
    /// EndlessLevelUI点击升级
    /// </summary>
    void ShowUpgradeAll();

    bool DropBox();

    string GetDropBoxRate();
    float getRewardNumic();

    float getRewardRate();

    float getLettryFreeNumic();

    void startSpeak(int speakId, CallBack_Void_B c);

    bool isSpeak(int speakId);


    void clearAllStar();
    /// <summary>
    /// 显示公告板
    /// </summary>
    /// <param name="message"></param>
    void ShowNotice(string message,string payAnnotate, CallBack_Void_B onPageResult);

    Item GetCardVipReward();

    string GetPayItemAnnotate(UPayItem payItem);

    void showSecondGame();

	int getCurRoleID();

	void setGameBuyShow (bool bl);

	bool isGameBuyShow();

	void ShowGameBuy (int id,int type);

	int getGameBuyID ();

	void setGameBuyID (int id);

	void ShowGameBuyRole (int id,int type);

    bool ShowBallonPackage (CallBack_Void_B c);

	void ShowUIMain ();
    void ShowVIP (PayPosCustom payPos, int l, int d);
    void ShowCompanion (bool isGame, CallBack_Void callback);
    
	void HideGameRun ();
	void RefreshResultButton (ButtonPayConfig b1, ButtonPayConfig b2, Vector3 b1Start, Vector3 b1One, string b2S);

    float CalcRewardResult(float rewardNum);

    float CalcScoreResult();

    int CalcLuckyResult();

    void treasureOpen(GameObject obj, CallBack_Void callback, bool isStop, bool isParticle);

    void tresureInit(GameObject obj);

    float CalcDropPrababityResult (float v);
    int CalcDropAddResult (int v);

    bool isShowFragment (List<Item> list, GameObject normal, GameObject fragment);

    void PlayGameFishAudio(bool isSuccess);

    bool isGuiding (GameObject obj);

    void ShowGuidNextStep (GameObject obj);

    void showPackage (GameObject obj, float f);

	void clearFishData();

    void RefreshModelButton(GameObject mb);

    bool isShoot(int level);

    void ShowFishGame();

    void ShowResultUnlockUpgrade (int index);

    void ShowRoleCompaionPet(ModelLevelReward reward,int level);

    bool isShowStrenth ();

    void ShowStrenth (CallBack_Void callback1, CallBack_Void callback2);

    void initModel (GameObject obj, Item itemID);

    void setParticle (GameObject obj, int layer);

    void HideSpeak();
                                                    
    void modelLevelPushHlper(GameObject obj, bool isRole, string start, CallBack_Void callback);

    bool isTouchEnmey();

    void ShowPackageRole();

    void StopUIAudio();

    bool isRun();

    void ShowPushpackage ();

    void ShowRandomPackage ();
}
/// <summary>
/// Values are fixed numbers with gaps, so reordering or adding members leaves existing numbers
/// unchanged.
/// </summary>
public enum ModelLevelPageID
{
    大地图 = 7,
    关卡描述界面 = 20,
    关卡结算界面 = 21,
    翻牌界面 = 22,
}
/// <summary>
/// Explicit, non-contiguous numbers, so a member keeps its value when others are added or moved.
/// </summary>
public enum ModelLevelButtonID
{
    选关界面无尽按钮 = 13,
    星级奖励按钮 = 14,
    选关界面十连抽按钮 = 15,
    关卡描述领取VIP按钮 = 17,
    关卡描述我要变强按钮 = 18,
    关卡结算领取VIP按钮 = 28,
    关卡结算升级按钮 = 29,
    关卡按钮 = 38,
    VIP卡牌 = 40,
    领取全部按钮 = 41,
}

/// <summary>
/// Starts at 0, so an unset PlayMusicID reads as the first member.
/// </summary>
public enum PlayMusicID
{
    获得奖励 = 0,
    切换界面 = 1,
    按钮点击 = 2,
    返回按钮 = 3,
}

/// <summary>
/// 关卡的状态枚举 启用 禁用  不可用
/// </summary>
public enum LevelStatue
{
    /// <summary>
    /// Close is 0 and so is the default of an unset field.
    /// </summary>
    Close,
    Open,
    Lock
}

/// <summary>
/// 关卡的模式难度选择
/// </summary>
[Serializable]
public enum ModeDegree
{
    /// <summary>
    /// Easy is 0, the default for a field that was never assigned.
    /// </summary>
    Easy,
    Normal,
    Hard,
}
/// <summary>
/// Numbering starts at 1, so default(UIModeType) is 0, which matches no member; check for it where
/// a value may be unset.
/// </summary>
[Serializable]
public enum UIModeType
{
    NormalShow = 1,
    TimeAdd = 2,
    TimeLimit = 3,
    PropRace = 4,
}
/// <summary>
/// Also starts at 1, so a zero value names no goal type.
/// </summary>
public enum levelTypeInUI
{
    GetPickup = 1,  //吃相同的食物
    GetProp = 2,
    GetObstacle = 3,
    RunDistance = 4,  //奔跑距离
    RunTime = 5,
    KillBoss = 6,
    CatchNPC = 7,
    CatchRide = 8,
    BuffPropMatch = 9,
    BossWar = 10,
    GetCoin = 11,
}
public enum LevelCompleteType
{
    Distance,
    Time
}

[Serializable]
public enum EnterGameResult
{
    /// <summary>
    /// Success is 0, so an unassigned EnterGameResult reads as success rather than as a failure
    /// reason.
    /// </summary>
    Success,
    Last_Level_Not_Complete,
    Lock_Physical,
    Lock_Star,
}

public enum DropType
{
    Coin,
    Prop,
    Diamond_Pay,
    PetGift,
}

/// <summary>
/// Holds six counts as value fields; being a struct, it is copied on assignment and each count
/// starts at 0.
/// </summary>
[Serializable]
public struct Privilege
{
    public int coinNumber;
    public int diamondNumber;
    public int collectNumber;
    public int magnetNum;
    public int shildNum;
    public int doubleCoinNum;
}

/// <summary>
/// Internal, so it is visible only within its own assembly; None is 0 and is the default.
/// </summary>
internal enum   ModelLevelRewardType
{
    None,
    Weapon,
    Normal,
}
