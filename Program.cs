using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: registers the game's scenes, then hands over to the engine's frame loop, which reads
/// the user's commands from standard input.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        RegisterScenes();
        EngineHost.GameState = GameState;
        return EngineHost.Run(Console.In);
    }

    /// <summary>
    /// Scene 0, the boot scene, holds the services that last the whole game (the world map among
    /// them) and loads scene 2, the game scene, where the menus sit over the start road.
    /// </summary>
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene(0, "Boot", BuildBoot);
        EngineHost.RegisterScene(2, "Game", BuildGame);
    }

    /// <summary>The state line of the screen command.</summary>
    static string GameState()
    {
        return "GameState: " + Master.GameState + "  distance: " + (int)DynamicData.RunDistance
            + "  score: " + (int)DynamicData.RunScore + "  coins: " + DataManager.getCount((int)EItemID.Coin);
    }

    static void BuildBoot()
    {
        GameHelper.isGame = true;
        new GameObject("ProjectControl").AddComponent<ProjectControl>();
        new GameObject("SDKSupport").AddComponent<SDKSupport>();
        new GameObject("DataController").AddComponent<DataController>();
        new GameObject("ServerDataControl").AddComponent<ServerDataControl>();
        new GameObject("PushControl").AddComponent<PushControl>();
        new GameObject("MusicManager").AddComponent<MusicManager>();
        new GameObject("UAssetBundleManager").AddComponent<UAssetBundleManager>();
        new GameObject("PromotionManager").AddComponent<PromotionManager>().Initialize();

        // The operations SDK: payment, its SDK bridge and the Java callback receiver sit on one object.
        GameObject sdk = new GameObject("UAldenia");
        GameObject.DontDestroyOnLoad(sdk);
        sdk.AddComponent<UJavaInterface>();
        sdk.AddComponent<UPayment>();
        sdk.AddComponent<UCheckLUG>();
        sdk.AddComponent<UAldenia>().initSDK();

        Object.Instantiate(Resources.Load<GameObject>("Prefab/UIMapManager"));
        new GameObject("BRAREDORInterface").AddComponent<BRAREDORInterface>().GotoGameScene();
    }

    /// <summary>
    /// The game scene: the scene's services, the level's managers, the player, its camera and the
    /// skills; the road pools and the start road come with AssetManager. The UI reaches the game
    /// through GameUIInterface, and the roles are lined up on the start road.
    /// </summary>
    static void BuildGame()
    {
        Object.Instantiate(Resources.Load<GameObject>("Prefab/UResourcePool"));
        new GameObject("RoleManager").AddComponent<RoleManager>();
        new GameObject("ADManager").AddComponent<ADManager>();
        BRAREDORInterface ui = new GameObject("BRAREDORInterface").AddComponent<BRAREDORInterface>();

        GameObject control = new GameObject("Control");
        control.AddComponent<GameControl>();
        control.AddComponent<GroundManager>();
        control.AddComponent<TutorialManager>();
        control.AddComponent<LevelModelManager>();
        control.AddComponent<GameOpenning>();
        control.AddComponent<EnemyManager>();
        control.AddComponent<PlebManager>();
        new GameObject("SkillManager").AddComponent<SkillManager>();
        Object.Instantiate(Resources.Load<GameObject>("Players/Prefab/Player")).name = "Player";
        Object.Instantiate(Resources.Load<GameObject>("Prefab/GameCamera"));
        new GameObject("AssetManager").AddComponent<AssetManager>();

        ui.SetUIInterface(new GameUIInterface());
        ui.InitAllRoles(RoleManager.instance.cur_RoleId);
    }
}
