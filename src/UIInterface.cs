/*
 * Declares the contract between the UI panels and the gameplay side, plus shared enums for video
 * ad slots, tools, skills, combos, rewards and gestures. ShowRoleAnim is reached from MainUI and
 * RoleUI through BRAREDORInterface.instance.mInf, and its completion callback opens the next
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HowinPlugins;
/// <summary>
/// UI 与外部交互接口
/// </summary>
public interface UIInterface
{
    int getPlayerItemDropAdd();
    bool getIsRowing();
    void setXiaobaiDistance(int distance );
    string getStartTime();
    bool isTutorial();
    void addPet();
    int getDistance();

    bool UseRoleSkill(int skillID,bool release);

    //是否双倍金币
    bool isDoubleCoin();
    //是否喷气
    bool isPowerUpShark();
    //是否加速
    bool isPowerUpDophin();
    //道具个数
    int getPowerUpItemNum();
    int getRideSharkPropNum();
    int getRideDolphinPropNum();
    //结束游戏
    void overCg();

    string getObstacleName();
    //获得跑步时间
    string getPlayerRunTime();

    //获得跑步分数
    int getPlayerScore();
    void createRoadAndRole(bool bl);
    //人物复活
    void Resurrection();
    //地图创建过程
    float getLoadAssetPercent();
    //地图创建完成
    bool isAssetLoading();
    //播放人物表情
    void PlayHumanAnima(GameObject player);
    void playHumanHello(GameObject player);
    //获得玩家单场的金币数
    int getSingleRoundCoin();
    int getPlayerSingleRoundCurrencyWithoutEncode();
    //添加金币数
    void addCoin(int num);
    //中双倍金币
    void setDoubleCoin(bool bl);
    int acquiredToyCardDistance { get; set; }
    Dictionary<int, Item> costItem();


    Item acquiredToyCard { get; set; }
    int disCheck { get; set; }
    bool isPre1000 { get; set; }

    void OnRide();
    bool PauseGame();
    float getCurNum();
    void ReverseGameState();
    void SaveGameStateAndPause();
    bool IsGameRunState();
    void ResumeGame();
    bool UseProp(TypeProp type, float duration);
    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="skillId">技能id</param>
    /// <param name="skillLevel">技能等级</param>
    /// <param name="duration">持续时间</param>
    /// <returns></returns>
    bool UseSkill(int skillId, int skillLevel, ref float duration);
    void PlayChoiceAnima(int petId);
    void PlayRoleChoiceAnima(int aniId);
    void PlayNeedPetAni();
    int getSkillItemId(int skillId);
    float GetSkillCDTime(int petid, int evoLevel);
    void PlayRoleFailAnim();
    void UseBufferProp();
    void UseRedPaperProp();
    bool UseDriverSkill(int skillID);
    void OnClickRetreat();
    void setCallsAndDistance(int count, int money);
    int[][] getRankInfo();
    bool setRelay(bool bl);
    bool IsIdlePlaying(GameObject pet);
    void playIdleAni(GameObject obj, int idle);
    bool isTouchPetAvilable(GameObject obj);
    bool isShoot(int levelType);
    bool isTouchEnemyUI();
    bool isRun();

    void ShowSmallVideo(GameObject vedioRenderer, int itemId);
    void Show(GameObject objVideo, int playerItemID, int petItemID, int driverItemID, UDataType type = UDataType.npc);
    bool IsShowMountButton();



    void OnClickStartGame();

    void InitAllRoles(int defaultID);
    /// <summary>
    /// MainUI passes false on the way to role selection and RoleUI passes true on the way back;
    /// handleFinished opens the next panel.
    /// </summary>
    void ShowRoleAnim(bool reverse, Action handleFinished);
    /// <summary>
    /// RoleUI calls a SwitchRole of this shape and re-enables its input only in handleFinish, so
    /// the callback must run for role selection to keep working.
    /// </summary>
    void SwitchRole(int playerId, Action handleFinish);
    void RestartGame();
}


public enum VideoADPosition
{
    道具界面 = -2,
    /// <summary>
    /// These values are negative, unlike the positive AdombADPosition values also passed to
    /// ADManager.ShowGPAD; ReviveUI uses -3.
    /// </summary>
    复活界面 = -3,
    结算界面 = -4,
}

public enum ToolType
{
    /// <summary>
    /// Values are explicit and not in declaration order.
    /// </summary>
    Null = 0,
    Fly = 8,
    Shield = 3,
    Revive = 4,
    Magnet = 20,
}

public enum AdditionType
{
    NONE,
    NUMBIC,
    Rate
}

public enum TypeModelShow
{
    Default,
    PackageArmorHero,
    MapPet,
    UIPetNext,
    UIPetShowCurrent,
    UIGameSkill,
    UIPetHideParticle
}

public enum SkillTypeV2
{
    None,
    SpeedUp,//加速--喷气背包加速300%
    Fly,//飞行--火箭筒火箭筒飞行300%
    Magnet,//磁铁--能量波吸引加满集气槽
    GrowUp,//成长--变大双倍金币
    ClearObstacle,//清障--清除前方障碍
    Resurrect,//满血复活-火箭背包重生
    DeathGoOn,//免死--喷气背包免死
    ObstacleToGold,//障碍金币--障碍变金币
    Shield,//加血-防护盾
}
public enum ComboType
{
    MeshRoom, Hit, Track, Star, DestroyProp
}

public enum RewardType
{
    Coin,
    Score
}



public enum Gesture
{
    Left,
    Right,
    Up, 
    Down,
    Click,
    Dark,
    ShowTip,
    MeshRoom,
    Slingshot_1,
    SlingShot_2,
    River,
    End,
    None,
    /// <summary>
    /// END and NONE alias End and None with the same values, so one switch cannot list both names
    /// of a value, and ToString may give either name.
    /// </summary>
    END = End,
    NONE = None,
}
