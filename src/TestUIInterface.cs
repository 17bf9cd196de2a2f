/*
 * Implements UIInterface with fixed answers and mostly empty actions; BRAREDORInterface installs
 * it in Awake. Load progress is 0.6, the game always reports itself as running and pausable, and
 * skill and prop use reports success. Only a few members act: overCg messages the Control object,
 * some calls log through HowinLog, and the role callbacks run at once.
 */
using UnityEngine;

using System.Collections.Generic;

public class TestUIInterface : UIInterface
{
    /// <summary>
    /// Backs acquiredToyCardDistance, starting at 100. It is separate from BRAREDORInterface's own
    /// card distance field.
    /// </summary>
    int cardDistance = 100;
    
	public int getResurrectCount(){return 1;}
	public int getPlayerItemDropAdd(){ return 0;}
	public bool getIsRowing() { return true; }
	public void setXiaobaiDistance(int distance) { }
    public bool UseRoleSkill(int skillID, bool release) { return false; }
	public string getStartTime() { return "0"; }
	public bool isTutorial() { return false; }
	public void addPet() { }
	public int getDistance() { return -1; }
	public bool isDoubleCoin() { return false; }
	public bool isPowerUpShark() { return false; }
	public bool isPowerUpDophin() { return false; }
	public void equipMagnet() { }
	public void equipShield() { }
	public void rideShark() { }
    public int getPowerUpItemNum() { return 0; }
    public int getRideSharkPropNum() { return 0; }
    public int getRideDolphinPropNum() { return 0; }
	/// <summary>
	/// Needs an active GameObject named Control, since Find returns null otherwise.
	/// DontRequireReceiver only suppresses the error when no component on that object has an OverCG
	/// method.
	/// </summary>
	public void overCg() { 	GameObject.Find ("Control").SendMessage ("OverCG", SendMessageOptions.DontRequireReceiver); }
	public string getObstacleName() { return "ObstacleName"; }
	public string getPlayerRunTime() { return ""; }
	public int getPlayerScore() { return -1; }
	public void createRoadAndRole(bool bl) { }
	public void Resurrection() { }
	/// <summary>
	/// This fixed value is what BRAREDORInterface.GetLevelLoadProgress reports.
	/// </summary>
	public float getLoadAssetPercent() {  return 0.6f;}
	public bool isAssetLoading() { return true; }

	public void PlayHumanAnima (GameObject player)
	{
	}

	public void playHumanHello(GameObject player)
	{
	}

	public int getSingleRoundCoin()
	{return 100;}
	public int getPlayerSingleRoundCurrencyWithoutEncode()
	{
		return 100;}
	public void addCoin(int num)
	{	}
	public void setDoubleCoin(bool bl)
	{}

    public int acquiredToyCardDistance
    {
        get
        {
            return cardDistance;
        }
        set
        {
            cardDistance = value;
        }
    }
	
	#region -----------修改存储内容-----------
	
	/// <summary>
	/// 新增: 返回： itemid:总价
	/// </summary>
	/// <returns>The item.</returns>
	public Dictionary<int,Item> costItem()
	{
		return null;
	}
	#endregion
	
    
	//PhoneChargeSDK 里程碑通知类型：徽章
    public Item acquiredToyCard {
		// The setter discards its value, so reads always give null.
		get { return null; }
		set { }
	}

	//PhoneChargeSDK 里程碑判断标准
    public int disCheck {
		// Reads always give 1000, whatever was assigned.
		get { return 1000; }
		set { }
	}

    public bool isPre1000 {
		// Reads always give false, while BRAREDORInterface keeps its own isPre1000 that starts
		// true.
		get { return false; }
		set { }
	}

    public void OnRide()
	{
	}
	public bool PauseGame()
	{
   
		// Reports success with no effect, and BRAREDORInterface.PauseGame passes this result on.
		return true;
	}

	//极光云。GameView的游戏状态
	public void ReverseGameState()
	{
	}

	//极光云。玩家返航回主界面时，保存游戏当前状态
	public void SaveGameStateAndPause()
	{

	}


	//登陆验证，如果可以进入游戏。就返回true
	public bool IsGameRunState()
	{
		// Always true, so OnPayEvent saves and pauses on every pay request.
		return true;
	}

    public void ResumeGame()
	{

	}

    public void ConsumeGame()
    {
    }

	public bool UseProp(TypeProp type, float duration)
	{
		duration = 10;
		return true;
	}

	/// <summary>
	/// 播放小熊准备动画
	/// </summary>
	/// <param name="petId">小熊Id</param>
	public void PlayChoiceAnima(int petId)
	{
        HowinLog.Log(" call local PlayChoiceAnima");
	}

	/// <summary>
	/// 播放角色准备动画
	/// </summary>
	/// <param name="aniId">角色id</param>
	public void PlayRoleChoiceAnima(int aniId)
	{
        HowinLog.Log(" call local PlayRoleChoiceAnima");
	}

	/// <summary>
	/// 播放题目状态下，所需小熊引导动画
	/// </summary>
	public void PlayNeedPetAni()
	{
		return;
	}

    public string GetSkillName(int petId)
    {
        return null;
    }

    public float GetSkillCDTime(int petid, int evoLevel)
    {
        return 0;
    }

    public bool UseSkill(int skillId, int level, ref float duration)
    {
        // duration is passed by ref, so the caller's variable becomes 20.
        duration = 20;
        return true;
    }
    
    public int getSkillItemId(int skillId)
    {
		// The same item id, 11, is returned for every skill.
		return 11;
    }

    public void PlayRoleFailAnim()
    {
    }

    public void UseBufferProp()
    {
        // Writes an error-level log entry on each call.
        HowinLog.Error("Use default bufferprop");
    }

    public bool UseDriverSkill(int skillID)
    {
		return false;
    }

    public void OnClickRetreat()
    {

    }
	public void setCallsAndDistance(int count,int money)
	{

	}

    public void UseRedPaperProp()
    {
        
    }

    public int[][] getRankInfo()
    {
        return null;
    }

    /// <summary>
    /// 接力小游戏开始
    /// </summary>
    /// <returns></returns>
    public bool setRelay(bool bl)
    {
        return false;
    }

    public bool IsIdlePlaying(GameObject pet)
    {
        return false;
    }
    public void playIdleAni(GameObject obj, int idle)
    {
    }

    public bool isTouchPetAvilable(GameObject obj)
    {
        return true;
    }

	public bool isTouchEnemyUI(){
		return false;
	}

    public void ShowSmallVideo(GameObject vedioRenderer, int itemId)
    {

    }

    public void Show(GameObject objVideo, int playerItemID, int petItemID, int driverItemID, UDataType type = default(UDataType))
    {
    }


    public void StartGame()
    {
    }

    public float getCurNum() { return 0; }
    public bool isShoot(int levelType) { return false; }
    public bool isRun() { return true; }
    public bool IsShowMountButton() { return false; }
    public void OnClickStartGame() { HowinLog.Log(" call local OnClickStartGame"); }
    public void InitAllRoles(int defaultID) { }
    /// <summary>
    /// No animation here: handleFinished runs at once.
    /// </summary>
    public void ShowRoleAnim(bool reverse, System.Action handleFinished) { if (handleFinished != null) handleFinished(); }
    /// <summary>
    /// Runs handleFinish synchronously when it is non-null, so callers of
    /// BRAREDORInterface.SwitchRole get the callback before that call returns.
    /// </summary>
    public void SwitchRole(int playerId, System.Action handleFinish) { if (handleFinish != null) handleFinish(); }
    public void RestartGame() { }
}
