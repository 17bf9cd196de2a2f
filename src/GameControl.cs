/*
 * Singleton that starts a level. Awake registers the instance, writes inspector test ids into game
 * data outside game mode, and caches layer ids. Start prepares the level model, the tutorial and
 * the skybox, then starts the asset load, which runs a chain of callbacks: OnRoadLoaded starts the
 * PreloadingResource coroutine, which registers preload counts and raises
 * AssetManager.loadedAssetPercent from 0.5 to 0.9. UResourceManager.StartLoad then takes it to
 * 0.99, and OnSpawnLoaded initializes the ground and either sets progress to 1 and waits for an
 * outside start call, or starts the road at once.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour
{	
	/// <summary>
	/// Assigned in Awake, so the last GameControl to wake is the one other code reaches.
	/// </summary>
	public static GameControl instance;

	public GroundManager groundManger;
	public AssetManager assetManager;

	public TutorialManager tutorialManager;
	public SkillInterface skillInf;
	public PlayerControl playerControl;
	public ShipsControl shipsControl;

	/// <summary>
	/// Names are appended to "SkyBox/" and loaded from Resources in Start.
	/// </summary>
	public string enemyLevelSkybox;
	public string runLevelSkybox;
	public bool canUseSkill = false;
	public bool isSkillPush = false;
	public bool isShowSkillAccEffect = false;

	/// <summary>
	/// 技能参数
	/// </summary>
	[HowinInspectorTag("测试数据")]
	[HowinInspectorLabel("人物ID")]
	[HowinInspectorBoxStart(false)]
	public int playerId;//人物ID
	[HowinInspectorLabel("坐骑ID")]
	public int driverId;//坐骑ID
	[HowinInspectorLabel("宠物id")]
	public int petId;// 宠物id
	[HowinInspectorLabel("携带坐骑")]
	public bool isMount;

	[HowinInspectorLabel("关卡id")]
	public int levelId;//关卡ID

	[HowinInspectorBoxEnd]
	[HowinInspectorLabel("关卡类型（没有配置信息，才使用）")]
	public LevelType type;

	[HideInInspector]
	public int enemyLayer;//计算碰撞用

	[HideInInspector]
	public int obstaceLayer;

	[HideInInspector]
	public int groundLayer;
	
	public void SetSkillInterface(SkillInterface inf)
	{
		skillInf = inf;
	}


	void Awake()
	{
		instance = this;
		//非游戏模式下参数都是假的，为了测试
		if (!GameHelper.isGame)
		{
			// Outside game mode these inspector values overwrite the stored role, driver, level
			// and pet ids, so later lookups read the test setup.
			UGameDataManager.setVal(GameData.Role_Id, playerId);
			UGameDataManager.setVal(GameData.Driver_Id, driverId);
			UGameDataManager.setVal(GameData.GameLevel_Id, levelId);
			UGameDataManager.setVal(GameData.Pet_Id, petId);
		}
		enemyLayer = LayerMask.NameToLayer("Enemy");
		obstaceLayer = LayerMask.NameToLayer("Obstacle");
		groundLayer = LayerMask.NameToLayer("Ground");
	}

	void Start()
	{
		tutorialManager = TutorialManager.instance;
		groundManger = GroundManager.instance;
		assetManager = AssetManager.instance;

		LevelModelManager.Instance.Initialize();
		if(groundManger != null)
		groundManger.InitLevelModel(LevelModelManager.Instance.levelID);
		tutorialManager.Init();

		//根据关卡的类型加载天空盒
		if(LevelModelManager.Instance.IsEnemyLevel())
			RenderSettings.skybox = Resources.Load<Material>("SkyBox/"+enemyLevelSkybox);
		else RenderSettings.skybox = Resources.Load<Material>("SkyBox/"+runLevelSkybox);

		// Loading continues asynchronously through OnRoadLoaded; the lines below run before it
		// finishes.
		assetManager.LoadAsset(OnRoadLoaded);
	
#region 实例化角色
		playerControl = PlayerControl.Instance;
		if (playerControl != null)
			playerControl.characterData.onStartGame();
#endregion
		// The game state becomes Start and the multiplier returns to 1 right away, while assets
		// are still loading.
		Master.GameState = GameState.Start;
		CharacterState.speedMultiplier = 1f;
	}
	
	void OnRoadLoaded()
	{
		// Started by name, so the same string is needed to stop it with StopCoroutine.
		StartCoroutine("PreloadingResource");
	}
	
	IEnumerator PreloadingResource()
	{
		// The file name comes from the level id, so level 12 reads "PreloadingData/Level12"; with
		// no data, progress jumps straight to 0.9.
		PreloadingData preloadingData = XMLReader<PreloadingData>.ImportXMLDataInPlayingMode("PreloadingData/Level" + GroundManager.instance.levelID);

		if (preloadingData != null)
		{
			// Total entries over all five lists, used as the divisor for progress; when it is zero
			// no loop runs, so nothing divides by it.
			int all = preloadingData.buildDataList.Count + preloadingData.obstacleDataList.Count +
			preloadingData.enemyDataList.Count + preloadingData.defendObstacledataList.Count +
			preloadingData.bossDataList.Count;
			int loadCount = 0;

			//加载道具
			for (int i = 0; i < preloadingData.buildDataList.Count; i++)
			{
				UResourceManager.AddItemCount(PrefabGroupNameConfig.BuildName,
						preloadingData.buildDataList[i].buildName, preloadingData.buildDataList[i].count);
				// Every fifth entry updates progress and yields a frame: 10 of 40 entries gives
				// 0.5 + 0.4 * 10 / 40 = 0.6. The float factor comes first, so no integer division
				// happens.
				if (++loadCount % 5 == 0)
				{
					AssetManager.instance.loadedAssetPercent = 0.5f + 0.4f * loadCount / all;
					yield return 0;
				}
			}

			//加障碍物
			for (int i = 0; i < preloadingData.obstacleDataList.Count; i++)
			{
				UResourceManager.AddItemCount(PrefabGroupNameConfig.ObstacleName,
					preloadingData.obstacleDataList[i].obstacleID.ToString(), preloadingData.obstacleDataList[i].count);
				if (++loadCount % 5 == 0)
				{
					AssetManager.instance.loadedAssetPercent = 0.5f + 0.4f * loadCount / all;
					yield return 0;
				}
			}

			//加载敌人
			for (int i = 0; i < preloadingData.enemyDataList.Count; i++)
			{
				UResourceManager.AddItemCount(PrefabGroupNameConfig.MonsterName, preloadingData.enemyDataList[i].enemyID.ToString(),
				preloadingData.enemyDataList[i].count);
				if (++loadCount % 5 == 0)
				{
					AssetManager.instance.loadedAssetPercent = 0.5f + 0.4f * loadCount / all;
					yield return 0;
				}
			}

			//加载防守关卡的
			for (int i = 0; i < preloadingData.defendObstacledataList.Count; i++)
			{
				UResourceManager.AddItemCount(PrefabGroupNameConfig.DefendObstacleName,
					preloadingData.defendObstacledataList[i].obstacleID.ToString(),
					preloadingData.defendObstacledataList[i].count);
				if (++loadCount % 5 == 0)
				{
					AssetManager.instance.loadedAssetPercent = 0.5f + 0.4f * loadCount / all;
					yield return 0;
				}
			}

			//加载boss
			for (int i = 0; i < preloadingData.bossDataList.Count; i++)
			{
				// Bosses are registered by the list element's own ToString with a count of 1.
				UResourceManager.AddItemCount(PrefabGroupNameConfig.BossName, preloadingData.bossDataList[i].ToString(), 1);
				if (++loadCount % 5 == 0)
				{
					AssetManager.instance.loadedAssetPercent = 0.5f + 0.4f * loadCount / all;
					yield return 0;
				}
			}
		}
		AssetManager.instance.loadedAssetPercent = 0.9f;
		UResourceManager.StartLoad(OnResourceLoading, OnSpawnLoaded, true);
	}

	//资源加载进度
	void OnResourceLoading(float progress)
	{
		// Maps loader progress 0 to 1 onto 0.9 to 0.99, so 0.5 gives 0.945; only OnSpawnLoaded in
		// game mode sets 1.
		AssetManager.instance.loadedAssetPercent = 0.9f + progress * 0.09f;
	}

	void OnSpawnLoaded()
	{
		HowinLog.Log("OnSpawnLoaded");
        if (groundManger != null)
			groundManger.Initialize(tutorialManager.IsTutorial);

		if (GameHelper.isGame)
		{
			//让web页面loading消失
			AssetManager.instance.loadedAssetPercent = 1;
			//等待Unity API的开始命令
		}
		else
		{
            // Outside game mode no outside start call comes, so the road starts here.
            OnClickStartGame();
		}

	}

	/// <summary>
	/// In the game a run opens the run's combo and mount display, and the player, once it holds its
	/// role, takes on the player's own role, pet and mount (-1: none) and the role's weapon (its
	/// equipment's place from 1; 0: none) through the synced game data.
	/// </summary>
	public void OnClickStartGame()
	{
        StartRoad.instance.OnStart();
		if (GameHelper.isGame)
		{
			GameRunUI.Show();
			int roleId = RoleManager.instance.cur_RoleId;
			UGameDataManager.setVal(GameData.Role_Id, roleId);
			UGameDataManager.setVal(GameData.Pet_Id, DataManager.getDataCurrent(UDataType.Pet));
			UGameDataManager.setVal(GameData.Driver_Id, DataManager.getDataCurrent(UDataType.Mount));
			UGameDataManager.setVal(GameData.Weapon_Id, DataManagerRole.getEquipCurrentIndex(DataManagerRole.getDataByID(roleId)) + 1);
		}
	}

	void OnPlayerCreated()
	{
		HowinLog.Log("onPlayerCreateCallback.");
		StartCG();
	}

	public void LoadAttackAttributes()
	{
		if(PlayerControl.Instance == null) return;
		if (GameHelper.isGame)
		{
			// Attack force and crit rate are taken from AdditionManager only in game mode, and the
			// crit result is multiplied by 100.
			PlayerControl.Instance.weaponAttackForce = AdditionManager.instance.CalcAttack();
			PlayerControl.Instance.petCritRate = AdditionManager.instance.CalcCritAddResult() * 100;
		}
		//非游戏模式下数据为假的
		else
		{
		}
	}

	void onShipInit()
	{
		HowinLog.Log("onShipInit");
	}

	void StartCG()
	{
		// Music starts only when a MusicManager instance exists; the opening sequence always
		// starts.
		GameOpenning.instance.StartCG();
		if (MusicManager.instance != null)
		{
			MusicManager.instance.PlayBGM1();
		}
	}

	public void StartGame()
	{
		HowinLog.Log("GameContrl__StartGame");
		// Marks the game as running; the tutorial check below does nothing.
		Master.GameState = GameState.Running;

		if (tutorialManager != null && !tutorialManager.isTutorial)
		{
		}
	}
	
	public void ShowGameUI()
	{
		// Does nothing outside game mode; the tutorial shows its own UI, and other levels build
		// the level model UI and start the level.
		if (!GameHelper.isGame)
			return;

		if (tutorialManager.isTutorial)
		{
			TutorialUI.Show();
		}
		if (!tutorialManager.isTutorial)
		{
			if (LevelModelManager.Instance != null)
			{
				LevelModelManager.Instance.InitLevelModelUI();
			}
			LevelModelManager.Instance.StartLevel();
		}

		//夺宝关卡的话暂时隐藏这些按钮，隐藏武器技能等
		if (BRAREDORInterface.instance != null && LevelModelManager.Instance && LevelModelManager.Instance.type == LevelType.BuffPropMatch)
		{
			// BuffPropMatch levels hide the in-run prop buttons.
			BRAREDORInterface.instance.HidePropInGameRun();
		}

		if (BRAREDORInterface.instance != null)
		{
			//开启特权如果有的话
			BRAREDORInterface.instance.UsePrivilege();
		}

		if (LevelModelManager.Instance != null && LevelModelManager.Instance.IsFishLevel())
		{
		}
	}

}
