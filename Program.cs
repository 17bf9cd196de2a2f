using System;
using UnityEngine;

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

    /// <summary>Scene 0, the boot scene, holds the objects that start the game.</summary>
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene(0, "Boot", BuildBoot);
    }

    /// <summary>The state line of the screen command.</summary>
    static string GameState()
    {
        return "GameState: " + Master.GameState + "  distance: " + (int)DynamicData.RunDistance
            + "  score: " + (int)DynamicData.RunScore + "  coins: " + DataManager.getCount((int)EItemID.Coin);
    }

    static void BuildBoot()
    {
        new GameObject("ProjectControl").AddComponent<ProjectControl>();
        new GameObject("UResourcePool").AddComponent<UResourcePool>();
        new GameObject("SDKSupport").AddComponent<SDKSupport>();
        new GameObject("DataController").AddComponent<DataController>();
        new GameObject("ServerDataControl").AddComponent<ServerDataControl>();
        new GameObject("PushControl").AddComponent<PushControl>();
        new GameObject("MusicManager").AddComponent<MusicManager>();
        new GameObject("RoleManager").AddComponent<RoleManager>();
        new GameObject("BRAREDORInterface").AddComponent<BRAREDORInterface>();
        new GameObject("ADManager").AddComponent<ADManager>();
        new GameObject("UAssetBundleManager").AddComponent<UAssetBundleManager>();
        new GameObject("PromotionManager").AddComponent<PromotionManager>().Initialize();

        // The operations SDK: payment, its SDK bridge and the Java callback receiver sit on one object.
        GameObject sdk = new GameObject("UAldenia");
        GameObject.DontDestroyOnLoad(sdk);
        sdk.AddComponent<UJavaInterface>();
        sdk.AddComponent<UPayment>();
        sdk.AddComponent<UCheckLUG>();
        sdk.AddComponent<UAldenia>().initSDK();
    }
}
