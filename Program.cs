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
        return EngineHost.Run(Console.In);
    }

    /// <summary>Scene 0, the boot scene, holds the objects that start the game.</summary>
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene(0, "Boot", BuildBoot);
    }

    static void BuildBoot()
    {
        new GameObject("ProjectControl").AddComponent<ProjectControl>();
        new GameObject("UResourcePool").AddComponent<UResourcePool>();
    }
}
