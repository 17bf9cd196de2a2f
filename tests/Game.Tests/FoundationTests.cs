/*
 * Tests the base services the game builds on: config table queries in UDataManager, language
 * texts, the resource pool's preload, spawn and release, the tick timer, and a whole program start
 * driven by a command script. Unlike the other test classes, these tests do not call
 * TestSetup.Boot.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FoundationTests
{
    [Fact]
    public void ConfigTablesLoadAndAnswerQueries()
    {
        List<UDataSoundProp> all = UDataManager.Find<UDataSoundProp>();
        // The sound prop table has 14 rows, and filtering its group column on Music gives 2, the
        // first being MenuBGM.
        Assert.Equal(14, all.Count);

        List<UDataSoundProp> music = UDataManager.Find<UDataSoundProp>(UDataSoundProp.group_声音组, "Music");
        Assert.Equal(2, music.Count);
        UDataSoundProp bgm = music[0];
        Assert.Equal("MenuBGM", bgm.name);
        Assert.True(bgm.loop);
        Assert.Equal(0.8f, bgm.volume);

        // A missing id such as 999 gives null, and the untyped GetValueById returns the same
        // instance for 10101 as the typed query.
        Assert.Equal("Effect", UDataManager.GetValueById<UDataSoundGroup>(10002).name);
        Assert.Equal(4, UDataManager.GetValueById<UDataSoundGroup>(10002).count);
        Assert.Null(UDataManager.GetValueById<UDataSoundGroup>(999));
        Assert.Same(bgm, UDataManager.GetValueById(10101));
    }

    [Fact]
    public void FindByFieldComparesTheFieldsTextForm()
    {
        // bool fields are registered through ToString, so "True" finds them and "1" does not
        Assert.Equal(2, UDataManager.Find<UDataSoundProp>(UDataSoundProp.preload_预加载, "True").Count);
        Assert.Empty(UDataManager.Find<UDataSoundProp>(UDataSoundProp.preload_预加载, "1"));
        // The id column is matched by its text as well, so "10001" finds one group.
        Assert.Single(UDataManager.Find<UDataSoundGroup>(UDataBase.id_物品ID, "10001"));
    }

    [Fact]
    public void LanguageTextsFollowTheChosenLanguage()
    {
        Assert.Equal("zh_Hans", ULanguageManager.GetLang());
        Assert.Equal("名字格式不正确\n请重新输入", ULanguageManager.GetString("Format_Error"));
        // A missing key gives an empty string, not the key.
        Assert.Equal(string.Empty, ULanguageManager.GetString("NoSuchKey"));

        ULanguageManager.SetLanguage(SystemLanguage.English);
        Assert.Equal("en", ULanguageManager.GetLang());
        // After switching to English, TipText1 is empty, and switching back by code restores its
        // zh_Hans text.
        Assert.Equal(string.Empty, ULanguageManager.GetString("TipText1"));
        ULanguageManager.SetLanguage("zh_Hans");
        Assert.Equal("获得", ULanguageManager.GetString("TipText1"));

        // a label names its key and shows the text when it starts
        var label = new GameObject("label");
        label.AddComponent<UnityEngine.UI.Text>();
        label.AddComponent<ULanguageItem>().key = "TipText2";
        // One frame lets the ULanguageItem start and fill its Text from the key.
        EngineHost.Frame();
        Assert.Equal("请先购买该角色", label.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ResourcePoolPreloadsALimitedNumberPerFrameThenSpawnsAndReleases()
    {
        // the game scene's pool items load first
        UResourceManager.StartLoad(p => { }, () => { });
        EngineHost.Wait(1);
        // With 2 loads per frame and 5 copies of the new item, progress reads 0, then 2/5 = 0.4,
        // 4/5 = 0.8, and 1 once the fifth loads, all within 5 frames.
        UResourceManager.maxCountPerFrame = 2;
        UResourceManager.AddPoolItem(new UResourceItem("Test", "Item", "Test/PoolItem", 5));
        var progress = new List<float>();
        bool over = false;
        UResourceManager.StartLoad(p => progress.Add(p), () => over = true);

        for (int i = 0; i < 5 && !over; i++) EngineHost.Frame();

        Assert.True(over);
        Assert.Equal(new[] { 0f, 0.4f, 0.8f, 1f }, progress);

        GameObject item = UResourceManager.Spawn("Test", "Item");
        Assert.True(item.activeSelf);
        // The clone's name carries the group and item after TAG:, which ReSpawn uses to return it
        // to its pool.
        Assert.Equal("PoolItem(Clone) TAG:Test_Item", item.name);
        Assert.NotNull(item.transform.Find("Body"));
        Assert.Contains(item, UResourceManager.GetSpawnedObjects());

        // a pooled object finds its way back by its name
        UResourceManager.ReSpawn(item);
        Assert.False(item.activeSelf);
        Assert.DoesNotContain(item, UResourceManager.GetSpawnedObjects());

        // ReleaseGroup destroys the pooled objects, and after the frame Unity's overloaded ==
        // reports the destroyed item as null.
        UResourceManager.ReleaseGroup("Test");
        EngineHost.Frame();
        Assert.True(item == null);
        // not allowed to make more when the pool is empty
        Assert.Null(UResourceManager.Spawn("Test", "Item"));
    }

    [Fact]
    public void DynamicSpawnMakesAnObjectWhenThePoolIsEmpty()
    {
        // With the last argument set, DynamicSpawn makes a new object when nothing is pooled; a
        // prefab path that does not load gives null.
        GameObject made = UResourceManager.DynamicSpawn(new UResourceItem("Test", "Dynamic", "Test/PoolItem", 0, true));
        Assert.NotNull(made);
        Assert.True(made.activeSelf);
        Assert.Null(UResourceManager.DynamicSpawn(new UResourceItem("Test", "Missing", "Test/NoSuchPrefab", 0, true)));
    }

    [Fact]
    public void TimerTicksThenCallsItsEndAndDestroysItself()
    {
        var calls = new List<string>();
        UTimerTick timer = UTimerTick.Get("timer");
        // Over 1 second at 0.25 a tick, three ticks report loop counts 1 to 3 with false, then the
        // end reports 3 with true and the timer destroys itself.
        timer.Begin(1f, 0.25f, false, (loops, done) => calls.Add(loops + ":" + done));

        EngineHost.Wait(1.1f);

        Assert.Equal(new[] { "1:False", "2:False", "3:False", "3:True" }, calls);
        Assert.True(timer == null);
    }

    [Fact]
    public void TimerPausedWithoutTimeWaitsForResume()
    {
        var calls = new List<bool>();
        UTimerTick timer = UTimerTick.Get("paused");
        timer.Begin(0.5f, 10f, false, (loops, done) => calls.Add(done));
        // Pause with 0 holds the timer until Resume; after that, 0.6 seconds passes the 0.5
        // duration and the end fires once.
        timer.Pause(0);
        EngineHost.Wait(1f);
        Assert.Empty(calls);
        timer.Resume();
        EngineHost.Wait(0.6f);
        Assert.Equal(new[] { true }, calls);
    }

    [Fact]
    public void TheStartBootsRunsCommandsAndEnds()
    {
        // RunStart runs the program with this command script, which waits 2 seconds, dumps the
        // screen and quits, and the returned output holds the start log and the dump.
        string output = TestSetup.RunStart("wait 2\nscreen\nquit\n");
        Assert.Contains("ProjectCtrl Start.", output);
        Assert.Contains("-- screen --", output);
    }
}
