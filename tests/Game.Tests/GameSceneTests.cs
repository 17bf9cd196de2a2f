/*
 * Drives the game scene, scene 2, in two ways: in-process through TestSetup.Boot,
 * EngineHost.LoadScene and frame-by-frame polling, and out-of-process through TestSetup.RunStart,
 * which feeds a command script to a separate game process and returns its output. That output is
 * split on the screen dump marker, so index 0 holds whatever was printed before the first dump and
 * the screens count from 1. Each out-of-process run starts on a new, empty save folder.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game scene the start loads: the level load, the start road's role line-up and the start of a run.</summary>
public class GameSceneTests
{
    /// <summary>
    /// Appends quit so the process ends after the last command; RunStart asserts a zero exit code,
    /// so a crashed run fails the test.
    /// </summary>
    static string Run(string commands) => TestSetup.RunStart(commands + "quit\n", TestSetup.NewSaveDir());

    /// <summary>
    /// Reads the first number after the distance label in a screen dump; if the label is missing,
    /// the group's Value is empty and int.Parse throws.
    /// </summary>
    static int Distance(string screen) => int.Parse(Regex.Match(screen, @"distance: (\d+)").Groups[1].Value);

    [Fact]
    public void LevelLoadClimbsToOneWithTheRoadsAndTheEndlessPreloadListPooled()
    {
        TestSetup.Boot();
        // The saved level id is set before the scene loads, so the load reads 0.
        UGameDataManager.setVal(GameData.GameLevel_Id, 0);
        EngineHost.LoadScene(2);
        var progress = new List<float>();
        // Thirty frames are sampled. Within them, progress must never drop, must pass a value
        // between 0 and 0.5, must hit exactly 0.5, must pass a value in [0.9, 1) and must end at
        // exactly 1.
        for (int i = 0; i < 30; i++)
        {
            EngineHost.Frame();
            progress.Add(BRAREDORInterface.instance.GetLevelLoadProgress());
        }
        for (int i = 1; i < progress.Count; i++)
            Assert.True(progress[i] >= progress[i - 1]);
        Assert.Contains(progress, p => p > 0 && p < 0.5f);
        Assert.Contains(0.5f, progress);
        Assert.Contains(progress, p => p >= 0.9f && p < 1);
        Assert.Equal(1f, progress[progress.Count - 1]);
        // Sub-roads 1 to 5 of road 1 must be in pool group 0 once loading is done.
        for (int sub = 1; sub <= 5; sub++)
            Assert.True(AssetManager.instance.dicArrys[0].ContainsKey("Road_1_" + sub));
        Assert.Equal(GameState.Start, Master.GameState);

        // two of each thing the roads lay wait in the pool
        var logs = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += onLog;
        var taken = new List<GameObject>();
        // Two of each kind are taken back to back before any is returned, so the assert below
        // fails if taking a second copy logs a message with that prefix.
        foreach (string[] thing in new[] { new[] { "Build", "FallZone" }, new[] { "Build", "CoinGroup" }, new[] { "Obstacle", "1" }, new[] { "Monster", "1" } })
            for (int i = 0; i < 2; i++)
                taken.Add(UResourceManager.Spawn(thing[0], thing[1]));
        Application.logMessageReceived -= onLog;
        // Every taken object goes back to the pool after the handler is removed, so later tests
        // find the pool as it was.
        taken.ForEach(UResourceManager.ReSpawn);
        Assert.DoesNotContain(logs, l => l.StartsWith("池中预存对象不足"));
    }

    [Fact]
    public void StartPushesTheCameraToTheRolePickerWhereSwipesSwitchAndCloseRunsItBack()
    {
        // Screen 1 is taken right after the start tap, 2 after a one-second wait, 3 after the
        // swipe, 4 right after close and 5 after another second.
        string[] screens = Run("tap MainUI.OnStartGameClick\nscreen\nwait 1\nscreen\nswipe left\nwait 1.1\nscreen\n"
            + "tap RoleUI.OnClickClose\nscreen\nwait 1\nscreen\n").Split("-- screen --");
        // The picker is not up at the moment of the tap, only a second later.
        Assert.DoesNotContain("[RoleUI]", screens[1]);
        Assert.Contains("[RoleUI]", screens[2]);
        // a swipe over the picker switches role, wrapping from the first to the last
        Assert.Contains("text: 角色三", screens[3]);
        Assert.DoesNotContain("[MainUI]", screens[4]);
        Assert.Contains("[MainUI]", screens[5]);
    }

    [Fact]
    public void StartingWithAnOwnedRoleRunsTheOpeningThenTheRun()
    {
        // Screen 1 comes right after the start button, 2 after three seconds and 3 one second
        // after that.
        string[] screens = Run("tap MainUI.OnStartGameClick\nwait 1\ntap RoleUI.OnClickStartGameBtn\nscreen\nwait 3\nscreen\nwait 1\nscreen\n").Split("-- screen --");
        Assert.DoesNotContain("[RoleUI]", screens[1]);
        Assert.Contains("GameState: Start", screens[1]);
        Assert.Contains("[GameUI]", screens[2]);
        Assert.Contains("GameState: Running", screens[2]);
        // The run keeps moving, so the distance one second on is greater.
        Assert.True(Distance(screens[3]) > Distance(screens[2]));
    }

    [Fact]
    public void RestartAndHomeFromTheGameOverPutTheRoleBackAtTheStartRoad()
    {
        // Continue restarts the run, so half a second in, the distance is still under 20. Home
        // then brings back the menu with the state at Start.
        string[] screens = Run("tap MainUI.OnStartGameClick\nwait 1\ntap RoleUI.OnClickStartGameBtn\nwait 3\ntap GameUI.ShowGameOverUI\n"
            + "tap GameOverUI.OnClickContinueBtn\nwait 0.5\nscreen\nwait 3\ntap GameUI.ShowGameOverUI\ntap GameOverUI.OnClickHomePanel\nwait 1\nscreen\n").Split("-- screen --");
        Assert.Contains("[GameUI]", screens[1]);
        Assert.True(Distance(screens[1]) < 20);
        Assert.Contains("[MainUI]", screens[2]);
        Assert.Contains("GameState: Start", screens[2]);
    }
}
