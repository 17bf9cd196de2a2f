using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in runs one scene on one thread, as Unity does: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test run gets its own save folder and its own server stand-in on a free loopback port,
/// with the hosts setting pointing the game's hosts at it; the game boots once, as the start does.
/// </summary>
static class TestSetup
{
    public static string SaveDir;
    public static string HostsFile;
    public static GameServer Server;
    static bool booted;

    [ModuleInitializer]
    internal static void Init()
    {
        SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", SaveDir);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new GameServer(port, Path.Combine(AppContext.BaseDirectory, "data"));
        HostsFile = Path.Combine(SaveDir, "hosts.txt");
        File.WriteAllText(HostsFile, "accounts.example:8100 127.0.0.1:" + port + "\napi.example:8100 127.0.0.1:" + port + "\nres.example 127.0.0.1:" + port
            + "\ngmgsdk.example 127.0.0.1:" + port + "\nimages.example 127.0.0.1:" + port + "\nbanners.example 127.0.0.1:" + port + "\n");
        Environment.SetEnvironmentVariable("GAME_HOSTS_FILE", HostsFile);
    }

    /// <summary>Loads the boot scene once, as the start does, and lets its first frames run.</summary>
    public static void Boot()
    {
        if (booted) return;
        booted = true;
        Program.RegisterScenes();
        EngineHost.LoadScene(0);
        EngineHost.Wait(0.5f);
    }

    /// <summary>Runs the body with the server stand-in stopped, then starts it again on its port.</summary>
    public static void WithServerDown(Action body)
    {
        int port = Server.Port;
        Server.Dispose();
        try
        {
            body();
        }
        finally
        {
            Server = new GameServer(port, Path.Combine(AppContext.BaseDirectory, "data"));
        }
    }

    /// <summary>A save folder of its own, for a start from nothing.</summary>
    public static string NewSaveDir()
    {
        string dir = Path.Combine(SaveDir, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Runs the start in its own process with these commands on its standard input.</summary>
    public static string RunStart(string commands, string saveDir = null, bool network = true)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Game.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            WorkingDirectory = SaveDir,
        };
        info.Environment["GAME_PERSISTENT_DATA_PATH"] = saveDir ?? SaveDir;
        if (!network) info.Environment["GAME_NETWORK"] = "off";
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(commands);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return output;
        }
    }

    /// <summary>
    /// Loads the game scene afresh and starts a run with this role, the player owning this pet and
    /// this mount (0: none) and no other, whatever earlier tests bought; the run takes them on. The
    /// roads are without their items, so that only what a test puts on the road is met, or with the
    /// items their segments lay.
    /// </summary>
    public static PlayerControl StartRun(int role = 100, int pet = 0, int mount = 0, bool roadItems = false)
    {
        Boot();
        foreach (UDataBase owned in DataManagerPetConfig.getDataByCondition(p => true).Concat<UDataBase>(DataManagerMount.getDataByCondition(m => true)))
            DataManager.addCount(owned.id, (owned.id == pet || owned.id == mount ? 1 : 0) - DataManager.getCount(owned.id));
        EngineHost.LoadScene(2);
        RoleManager.instance.cur_RoleId = role;
        EngineHost.Wait(1);
        GameControl.instance.OnClickStartGame();
        EngineHost.Wait(0.6f);
        Assert.Equal(GameState.Running, Master.GameState);
        if (roadItems)
            return PlayerControl.Instance;
        foreach (System.Collections.Generic.List<GameObject> pooled in AssetManager.instance.dicArrys[0].Values)
            foreach (GameObject road in pooled)
                road.GetComponent<Ground>().items = new RoadChunkGenerator.SegmentItem[0];
        for (Ground ground = GroundManager.instance.curGround; ground != null; ground = ground.nextGround)
        {
            ground.ClearItems();
            ground.items = new RoadChunkGenerator.SegmentItem[0];
        }
        return PlayerControl.Instance;
    }

    /// <summary>A pooled thing put on the current road in the player's lane, distance ahead.</summary>
    public static GameObject Ahead(PlayerControl player, string group, string key, float distance)
    {
        GameObject obj = UResourceManager.Spawn(group, key);
        obj.transform.parent = GroundManager.instance.curGround.transform;
        obj.transform.position = player.trans.position + player.trans.forward * distance;
        return obj;
    }
}
