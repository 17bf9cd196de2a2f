/*
 * Answers the level mode's hooks by forwarding to the game's panels, BRAREDORInterface,
 * UGameDataManager, DataManagerLevel and the server parameters; hooks the game has no feature for
 * return fixed defaults or do nothing. Hooks that take a callback still invoke it at once, so the
 * level mode's flow goes on as if the step had run. OnGameOver is where a finished level leaves,
 * and BackToMenu goes through it with code 0. The only state kept is the game-buy flag and id,
 * which hold whatever the last setter call stored until the matching getter reads them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the level mode's host hooks (ModelLevelInterface): the result screens end a
/// level through OnGameOver, the drop box asks the server's parameters, and the rest reach the
/// menus, the run and the data. Hooks for features this game does not have answer as a host
/// without them.
/// </summary>
public class GameModelLevelInterface : ModelLevelInterface
{
    /// <summary>
    /// Set and read only through setGameBuyShow/isGameBuyShow and setGameBuyID/getGameBuyID;
    /// nothing else here changes them.
    /// </summary>
    private bool gameBuyShow;
    private int gameBuyId;

    /// <summary>
    /// Both purchase hooks open the same prop shop panel, whatever the currency.
    /// </summary>
    public void PurchaseDiamond() { PropUI.Show(); }
    public void PurchaseCoin() { PropUI.Show(); }

    /// <summary>The level mode opens on its world map.</summary>
    public void EnterModelLevel() { UIMapManager.instance.ShowMap(); }

    public void EndEndless() { }
    public void GameOver() { UPanelBase<GameUI>.Instance.ShowGameOverUI(); }

    /// <summary>
    /// How a level's result screen leaves: 0 back to the menu and its music through the role
    /// camera, 4 on to the next level's run, any other code (an offer the screen pushed) to the menu
    /// with the prop shop.
    /// </summary>
    public void OnGameOver(int code)
    {
        // The run is reset for every code before the branch decides where to go, so both the next
        // run and the menu start from a restarted road.
        BRAREDORInterface.instance.mInf.RestartGame();
        if (code == 4)
        {
            // For example, after level 3 next is 4; if the level table has a level 4 the saved
            // level id becomes 4, otherwise it stays 3 and the start below replays level 3.
            int next = UGameDataManager.getVali(GameData.GameLevel_Id) + 1;
            if (DataManagerLevel.getDataByLevel(next) != null)
                UGameDataManager.setVal(GameData.GameLevel_Id, next);
            BRAREDORInterface.instance.OnClickStartGame();
            return;
        }
        // Every code other than 4 clears the saved level id to 0 before going back.
        UGameDataManager.setVal(GameData.GameLevel_Id, 0);
        MusicManager.instance.PlayMenuBGM();
        // The menu and, for a nonzero code, the prop shop open only in the callback, that is after
        // the role animation has finished playing in reverse.
        BRAREDORInterface.instance.mInf.ShowRoleAnim(true, () =>
        {
            MainUI.Show(true);
            if (code != 0)
                PropUI.Show();
        });
    }

    public void UpdatePlayer(bool isFirstTime) { }
    public void ContinueGame() { BRAREDORInterface.instance.PlayerResurrection(); }
    public void ChallengeZeroStar() { ReviveUI.Show(); }
    public bool shouldShowHelp() { return false; }
    public void GamePanelOnClose() { }
    /// <summary>
    /// The log carries the revive count, distance, score, run time cut to an integer and the coins
    /// picked up this run.
    /// </summary>
    public void SendGameOverLog(bool result) { USDKUtils.ULogSender.SendGameOverLog(result, UGameDataManager.getVali(GameData.Resurrect_Count), DynamicData.RunDistance, DynamicData.RunScore, (int)DynamicData.RunTime, UGameDataManager.getVali(GameData.PickUp_Id)); }
    public void StopBGMWhenModelLevelGameOver() { }
    public void BackModelLevelListAndShow() { UIMapManager.instance.ShowMap(); }
    public void PlayGameResultVoice() { MusicManager.instance.PlayUpgradeMenu(); }
    public void PlayMusic(PlayMusicID type) { }
    public void OnReachStar(int star) { }
    public void ShowPropUI() { PropUI.Show(); }
    /// <summary>
    /// withAdd does not change the result: the coins picked up this run are returned either way.
    /// </summary>
    public int GetCoinAdd(bool withAdd) { return UGameDataManager.getVali(GameData.PickUp_Id); }
    public void BackToMenu() { OnGameOver(0); }
    public bool ShowFingerInButton() { return false; }
    public bool ShowUpgradeBtnInLevelDesc(int level) { return false; }
    public void ShowUpgradeAll() { }

    /// <summary>Whether the level map may drop a box; the server's "ShowDropBox" parameter.</summary>
    public bool DropBox() { return USDKUtils.UServerData.GetServerParamB("ShowDropBox", false); }

    /// <summary>The box's rates, "coin_prop_pay_gift_show", from the server's "DropBoxRate" parameter.</summary>
    public string GetDropBoxRate() { return USDKUtils.UServerData.GetServerParamS("DropBoxRate", null); }

    public float getRewardNumic() { return 0; }
    public float getRewardRate() { return 1; }
    public float getLettryFreeNumic() { return 0; }
    /// <summary>
    /// No speech is played; the callback, if given, is told false at once.
    /// </summary>
    public void startSpeak(int speakId, CallBack_Void_B c) { if (c != null) c(false); }
    public bool isSpeak(int speakId) { return false; }

    public void clearAllStar()
    {
        // Walks levels 1, 2, 3 upward and stops at the first level the table does not return,
        // writing 0 stars under the key of the level's id followed by "LevelStar".
        UDataLevelConfig data;
        for (int level = 1; (data = DataManagerLevel.getDataByLevel(level)) != null; level++)
            UPlayerUtils.Save(data.id + "LevelStar", 0);
    }

    /// <summary>
    /// The message is shown as a plain tip through the panel manager.
    /// </summary>
    public void ShowNotice(string message, string payAnnotate, CallBack_Void_B onPageResult) { USingletonMono<UPanelManager>.Instance.ShowTips(message); }
    public Item GetCardVipReward() { return null; }
    public string GetPayItemAnnotate(UPayItem payItem) { return ""; }
    public void showSecondGame() { }
    public int getCurRoleID() { return RoleManager.instance.cur_RoleId; }
    public void setGameBuyShow(bool bl) { gameBuyShow = bl; }
    public bool isGameBuyShow() { return gameBuyShow; }
    public void ShowRandomPackage() { }
    public void ShowGameBuy(int id, int type) { PropUI.Show(); }
    public int getGameBuyID() { return gameBuyId; }
    public void setGameBuyID(int id) { gameBuyId = id; }
    public void ShowGameBuyRole(int id, int type) { RoleUI.Show(); }
    public bool ShowBallonPackage(CallBack_Void_B c) { return false; }
    public void ShowUIMain() { MainUI.Show(true); }
    public void ShowVIP(PayPosCustom payPos, int l, int d) { }
    public void ShowCompanion(bool isGame, CallBack_Void callback) { if (callback != null) callback(); }
    /// <summary>
    /// The HUD may not exist outside a run, so it is hidden only when an instance is there.
    /// </summary>
    public void HideGameRun() { if (UPanelBase<GameUI>.Instance != null) UPanelBase<GameUI>.Instance.HidePanelSelf(false); }
    public void RefreshResultButton(ButtonPayConfig b1, ButtonPayConfig b2, Vector3 b1Start, Vector3 b1One, string b2S) { }
    public float CalcRewardResult(float rewardNum) { return rewardNum; }
    public float CalcScoreResult() { return DynamicData.RunScore; }
    public int CalcLuckyResult() { return 0; }
    public void treasureOpen(GameObject obj, CallBack_Void callback, bool isStop, bool isParticle) { if (callback != null) callback(); }
    public void tresureInit(GameObject obj) { }
    public float CalcDropPrababityResult(float v) { return v; }
    public int CalcDropAddResult(int v) { return v; }
    public bool isShowFragment(List<Item> list, GameObject normal, GameObject fragment) { return false; }
    public void PlayGameFishAudio(bool isSuccess) { }
    public bool isGuiding(GameObject obj) { return false; }
    public void ShowGuidNextStep(GameObject obj) { }
    public void showPackage(GameObject obj, float f) { }
    public void clearFishData() { }
    public void RefreshModelButton(GameObject mb) { }
    public bool isShoot(int level) { return false; }
    public void ShowFishGame() { }
    public void ShowResultUnlockUpgrade(int index) { }
    public void ShowRoleCompaionPet(ModelLevelReward reward, int level) { }
    public bool isShowStrenth() { return false; }
    /// <summary>
    /// Only callback2 is invoked, and at once.
    /// </summary>
    public void ShowStrenth(CallBack_Void callback1, CallBack_Void callback2) { if (callback2 != null) callback2(); }
    public void initModel(GameObject obj, Item itemID) { }
    /// <summary>
    /// Puts obj on the given layer through HowinMonoUtil.SetLayer.
    /// </summary>
    public void setParticle(GameObject obj, int layer) { HowinMonoUtil.SetLayer(obj, layer); }
    public void HideSpeak() { }
    public void modelLevelPushHlper(GameObject obj, bool isRole, string start, CallBack_Void callback) { if (callback != null) callback(); }
    public bool isTouchEnmey() { return false; }
    public void ShowPackageRole() { RoleUI.Show(); }
    public void StopUIAudio() { }
    /// <summary>
    /// True only in Running; Combo shares that value, so a combo also counts as running.
    /// </summary>
    public bool isRun() { return Master.GameState == GameState.Running; }
    public void ShowPushpackage() { }
}
