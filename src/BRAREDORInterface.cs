/*
 * A singleton MonoBehaviour that game and menu code call for player stats, role selection,
 * pausing, resurrection and scene changes. Awake publishes the component as instance and installs
 * a TestUIInterface as mInf. Most state-changing calls are forwarded to that interface, so
 * replacing it through SetUIInterface changes what they do. Scene changes run as coroutines on
 * this object: they save game data where needed and load build index 2 asynchronously, keeping the
 * operation in async. Attack power is summed from role, equipment, wing and mount data, while many
 * other queries return fixed values.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using static USDKUtils;
using static GameHelper;
public class BRAREDORInterface :MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. Static callers such as OnPayEvent, and the pet animation coroutine, reach
    /// mInf through it, so it must be set before they run.
    /// </summary>
    public static BRAREDORInterface instance;
	
    public UIInterface mInf;
	//模拟道具获取效果
	public Item acquriedToyCard;
	/// <summary>
	/// Starts at 1 and becomes 2 when LoadGameScene or LoadLevelModelScene begins. LoadMenuScene
	/// leaves it unchanged, so getLoadScene reports the last game load, not a menu load.
	/// </summary>
	private int loadScene = 1;
	
	
	//消费id存储
	private int vipResurrectCount = 0;

	/// <summary>
	/// Stays -1 until set through AcquriedToyCardDistance. It is separate from the card distance
	/// kept by TestUIInterface.
	/// </summary>
	int acquiredToyCardDistance = -1;
	
	//Gmg接口内部使用，判断是否进行校验
	int disCheck = 1;
	//是否播放1000x音效
    bool isPre1000 = true;
	//新增  是否显示测试坐骑,改变坐骑选择流程
    private bool isTestPet = false;

	//选中的普通小熊ID，最终会更新mInf中的播放者id
	private int SelectRoleId=0;

	//保存加载场景aatic，以便进行加载进度预估
	private AsyncOperation async;

    private int upgradeRoleId;

    
	public void SetUIInterface(UIInterface inf)
	{
		mInf = inf;
		
	}
	
	void Awake () {
        Debug.LogError("Awake");
        // instance is set before mInf, and the interface installed here replaces any set earlier,
        // so SetUIInterface only sticks when called after this Awake.
        instance = this;
		SetUIInterface(new TestUIInterface());
	}
	
	//参数为角色当前生命值
	public void OnPlayerHurt(int health){}
	public int GetPlayerMaxHealth(){return 1;}
	
	//角色攻击力，抗击力
	public int GetPlayerMaxAttack(){
		int att = 0;
        // The role comes from the saved Role_Id and the mount from Driver_Id. roleData is used
        // without a null check, unlike the three add-ons below.
        UDataRole roleData = DataManagerRole.getDataByID(UGameDataManager.getVali(GameData.Role_Id));
        // Each term is cast to int before summing, so fractions are dropped per part: base 12.7,
        // equipment 5.9, wing 4 and mount 3 give 12 + 5 + 4 + 3 = 24.
        att =  ((int)DataManagerRole.getAttackByLevel(roleData, DataManager.getLevel(roleData)));
        UDataEquip uDataEquip = DataManagerRole.getEquipCurrent(roleData);
        if (uDataEquip != null)
        {
            att += ((int)DataManagerEquip.getAttackByLevel(uDataEquip, DataManager.getLevel(uDataEquip)));
        }
        UDataWingsConfig uDataWingsConfig = DataManagerRole.getWing(roleData);
        if (uDataWingsConfig != null)
        {
            att += DataManagerWing.getAttack(uDataWingsConfig);
        }
        UDataMountConfig uDataMountConfig = DataManagerMount.getDataByID(UGameDataManager.getVali(GameData.Driver_Id));
        if (uDataMountConfig != null)
        {
            att += DataManagerMount.getAttackByLevel(uDataMountConfig, DataManager.getLevel(uDataMountConfig));
        }
        return att;
    }
    public int GetPlayerDebris(){ return -1; }
	//叛人奔跑时间
	public string GetPlayerRunTime(){return null;}
	//叛人奔跑距离和获得分数
	public int GetPlayerRunScore(){return -1;}
	//叛人奔跑距离和获得的双倍 分数,目前外部没有使用
	public int GetPlayerRunScoreAdd(){return GetPlayerRunScoreWithAdd() - GetPlayerRunScore();}
	//叛人奔跑距离和获得的双倍 总分数
	public int GetPlayerRunScoreWithAdd(){return Mathf.FloorToInt(GetPlayerRunScore());}
	
	//小熊 id 为 小熊类型，从 0-4
	public void UnlockRole(int roleId , bool sendLog = false ) {
	}
	public bool IsRoleUnlock(int roleId ) {
		return true;
	}

	public int GetRoleMaxLevel() {
		return 5;
	}

	public int GetRoleLevel(int roleId) {
		return 1;
	}
	
	public void UpgradeMax(int roleId) {
	}
    //最多可能有5 小熊
    public void UpgradeRole(int roleId)
    {
     
		
        // The road and role are rebuilt only when IsRowing finds a loaded scene other than "Menu".
        if (IsRowing())
        {
            mInf.createRoadAndRole(true);
        }
    }

    public int GetRolesNum()
    {
        return 5;
    }

    public GameObject GetMaxRoleModel()
    {
        return null;
    }

    public GameObject GetBoatModelByLevel(int level)
    {
        return null;
    }

    //选中id为roleId的小熊,id从 0 - 4 ,同UnlockRole
    public void SelectRole(int roleId)
    {
		// Stored without a range check; GetSelectedRoleId returns it unchanged, starting from 0.
		SelectRoleId = roleId;
    }

    //重新进入大厅后，保持最后没有改变的小熊Id
    public int GetSelectedRoleId()
    {
		return SelectRoleId;
    }

    //游戏暂停，包括小船的状态
    public bool PauseGame()
    {
        return mInf.PauseGame();
    }

    //gm之前的小熊kfc需要继续播放音乐
    public void ResumeGame(bool isResumeMusic = false)
    {
        if (isResumeMusic)
        {
			if(MusicManager.instance)
			{
			}
        }

        mInf.ResumeGame();
    }

    //原地复活
    public void PlayerResurrection()
    {
        mInf.Resurrection();
    }
    


    //队伍出发
    public void GotoGameScene()
    {
		//保存游戏数据记录
		DataController.instance.SaveGameData ();

        // Saving runs synchronously first, so it completes before the scene load is requested.
        StartCoroutine(LoadGameScene());

        
    }

    public int getLoadScene()
    {
        return loadScene;
    }


	IEnumerator LoadGameScene()
	{
		// Set before the load is requested, so getLoadScene already reports 2 while loading is
		// under way.
		loadScene = 2;
		async = Application.LoadLevelAsync(2);
		
		// Yielding the AsyncOperation resumes the coroutine only after the load finishes; nothing
		// follows it.
		yield return async;
	}

	

    public void GoToLevelModelScene()
    {
        StartCoroutine(LoadLevelModelScene());
    }
    IEnumerator LoadLevelModelScene()
    {
        DataController.instance.SaveGameData ();

        loadScene = 2;
        async = Application.LoadLevelAsync(2);

        yield return async;
        
    }


    //队伍返航
    public void GotoMenuScene(int menu_map_activity_select)
    {
        // Restores normal time before the menu load so the next scene does not start with a slowed
        // or frozen clock.
        Time.timeScale = 1;
        StartCoroutine(LoadMenuScene(menu_map_activity_select));
    }

    IEnumerator LoadMenuScene(int menu_map_activity_select)
    {
        // Waiting one frame lets the caller finish before the menu music starts and scene 2, where
        // the menus sit, loads again.
        yield return null;
        if (MusicManager.instance != null)
        {
			MusicManager.instance.PlayMenuBGM();
        }
        async = Application.LoadLevelAsync(2);
        yield return async;
    }
    

    //场景加载进度
    public float GetLevelLoadProgress()
    {
        // Progress comes from mInf, not from async; with TestUIInterface it is always 0.6.
        return instance.mInf.getLoadAssetPercent();
    }

    public int GetItemTotalCount()
    {
        return 0;
    }

    public bool IsMute
    {
        // A missing key counts as muted because the default is 1; the setter writes 1 or 0.
        get { return UPlayerUtils.GetInt("IsMute", 1) == 1; }
        set { UPlayerUtils.Save("IsMute", value ? 1 : 0); }
    }


    //解锁指定小熊，指定是小熊类型
    public void PayUnlockRole(int roleId , bool force = false )
    {
    }
	
    //当前情况是否能免费复活，暂时不会调用
    public bool CanFreeResurrect()
    {
				return  false;
    }
	
	public bool isFirstFreeResurrect()
	{
		return true;
	}
    //复活，马上调用，需要支付会有访问收费点后才会调用保证每一次都免费为true ， 传入值无效(不用看为什么)
    public void PayPlayerResurrection(bool force = false)
    {
        // CanFreeResurrect returns false, so the paid branch is the one taken.
        if (CanFreeResurrect())
        {
            ++vipResurrectCount;
			PlayerResurrection();
        }
        else
        {
            int cost = getResurrectCost();
            int payId = 0;
            // Costs up to 70 map to tier 70 and higher ones to 180: getResurrectCost returns 0,
            // giving 70, while a cost of 100 would give 180.
            if (cost <= 70)
            {
                payId = 70;
            }
            else
            {
                payId = 180;
            }
            
            UPayItem payConfigItem = new UPayItem();
        }
    }
    
	//当前状况复活所需金额
    public int getResurrectCost()
    {
        if (CanFreeResurrect())
        {
            return 0;
        }
        else
            return 0;
    }
    /// <summary>
    /// 付费成功之后的回调
    /// </summary>
    /// <param name="requestCode"></param>
    /// <param name="resultCode"></param>
    /// <param name="chargeId"></param>
    public void OnPayResult(int requestCode, int resultCode, int chargeId,bool alreadyAddToUserData) {
    
    }


    //游戏暂停或者恢复
    public void ReverseGameState()
    {
        mInf.ReverseGameState();
    }

    //极光云。玩家返航回主界面时，保存游戏当前状态
    public void SaveGameStateAndPause()
    {
        mInf.SaveGameStateAndPause();
    }

    //登陆验证，如果可以进入游戏。就返回true
    public bool IsGameRunState()
    {
        return mInf.IsGameRunState();
    }

    public int GetNextCardDistance()
    {
        return 0;
    }

	public int AcquriedToyCardDistance
	{
		
		set {acquiredToyCardDistance = value;}
		
		
		get { return acquiredToyCardDistance; }
	}
	//Gmg接口内部使用，判断是否进行校验
	public int DisCheck 
	{
		
		set {
			disCheck = value;
		}


		get { return disCheck; }
	}

    public bool IsPre1000
    {

        set
        {
            isPre1000 = value;
        }


        get { return isPre1000; }
    }
	
	public  bool IsRowing()
    {
        HowinLog.Log("now scene is " + Application.loadedLevelName);
        // Any scene other than "Menu" counts as rowing, and the scene name is logged on every
        // call.
        if (Application.loadedLevelName != "Menu" )
        {
            return true;
        }
        else
        {
            return false;

        }
        

    }

	public Vector3 GetEnemyPosition()
	{
        return new Vector3(0,0,0);
	}

	public void SetEnemyPosition(Vector3 enemyPosition, int distance) {

    }

    public void SetEnemyPosition(int distance) {

    }

    public void SetIsShowEnemy(bool isShow) {
    }


    public void CreateClickItem(Vector3 createPosition, int id, float lifeTime)
    {
    }

	public void TapClickItem(int id=0)
	{
	}

	public void ShowBlankView(float time)
	{
	}

    public void ShowBlackView(float time)
    {
    }

    public void ShowWaterView(float time = 0.5f)
    {
    }


	public bool IsAllRoleUnlock(){
		// Checks ids 0–4, matching the five roles from GetRolesNum, and returns false at the first
		// locked role.
		for(int roleId=0; roleId<5;roleId++){
			if(!IsRoleUnlock(roleId))
			{
				return false;
			}
		}
		
		return true;
	}
	
	public bool IsAllRoleUpgradeToMax(){
		for(int roleId=0; roleId<5;roleId++){
			// Compares against a literal 5 rather than GetRoleMaxLevel, which also returns 5.
			// Because GetRoleLevel returns 1, role 0 ends the loop with false.
			if(GetRoleLevel(roleId) < 5)
			{
				return false;
			}
		}
		
		return true;
	}


    public void PlayPlayerAni()
    {
        // The string overloads are paired because StopCoroutine by name only stops coroutines
        // started by name. A repeated call therefore cancels a pending delayed animation before
        // starting a new one.
        StopCoroutine("PlayPlayerAnim");
        StartCoroutine("PlayPlayerAnim");
    }

    IEnumerator PlayPlayerAnim()
    {
        yield return new WaitForSeconds(0.01f);
        // The integer Random.Range excludes its maximum, so the animation id is 1 or 2.
        mInf.PlayRoleChoiceAnima(UnityEngine.Random.Range(1, 3));
    }


    //宠物引导 opertorType petId 保持不变
    public void PlayPetAnim(int petId)
	{
        StopCoroutine("doPlayIdleAni");
        // The string form passes petId as the coroutine's single argument; the stop before it
        // cancels any pending call.
        StartCoroutine("doPlayIdleAni",petId);
	}

	IEnumerator doPlayIdleAni(int id)
	{
        HowinLog.Log("doPlayIdleAni start");
		yield return new WaitForSeconds(0.01f);
		BRAREDORInterface.instance.mInf.PlayChoiceAnima(id);
        HowinLog.Log("doPlayIdleAni end");

	}

    IEnumerator PlayNeedPetAnim()
    {
        yield return new WaitForSeconds(0.1f);

        BRAREDORInterface.instance.mInf.PlayNeedPetAni();
    }


    /// <summary>
    /// 播放测试坐骑提示
    /// </summary>
    [ContextMenu("坐骑引导")]
    public void ShowTestPetPanl()
    {
        HowinLog.Log("showTestPet");
        IsTestPet = true;
    }

    /// <summary>
    /// 游戏进行中隐藏道具接口
    /// </summary>
    public void HidePropInGameRun()
    {
    }

    public bool IsTestPet
    {
        get
        {
            return isTestPet;
        }
        set
        {
            isTestPet = value;
        }
    }
	
	public bool ShowTipUI(bool IsWin)
	{
		return true;
	}

    public int GetTopDepth()
    {
        return 0;
    }

    public static void OnPayEvent(bool isReq)
    {
        // Only a request acts: a running game is saved and paused through mInf. This needs
        // instance to be set, and false does nothing.
        if (isReq)
        {
            if (instance.IsGameRunState())
            {
                instance.SaveGameStateAndPause();
            }
        }
    }
    #region  驾驶游戏中风
    public void ShowTrail(Vector3 position, int trailId = 0)
    {
    }

    public void SetPropInfo(string spriteName)
    {
    }
    #endregion
    #region 特权系统

	public void UsePrivilege()
	{
	}
    #endregion


	/// <summary>
	/// 太空岛模式开始
	/// </summary>
	public void InitAllRoles(int defaultID)
	{
		mInf.InitAllRoles (defaultID);
	}
    public void SwitchRole(int playerId, Action handleFinish)
    {
		// handleFinish goes straight to mInf; with TestUIInterface it runs before this call
		// returns.
		mInf.SwitchRole(playerId,handleFinish);
    }

    public void OnClickStartGame()
    {
        mInf.OnClickStartGame();
	}
}
