/*
 * Tests the game's UI, tween and sound layers against a hosted engine. Each test boots through
 * TestSetup.Boot in the constructor, then acts through the panel, image, tween and audio managers.
 * It checks object state or the text dump from EngineHost.Screen. Time moves forward with
 * EngineHost.Wait, so the timing checks rely on waits adding up past delays, tween lengths and
 * clip lengths.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests
{
    public UITests() { TestSetup.Boot(); }

    /// <summary>
    /// Counts the AudioSource components that are playing anywhere under the named group's
    /// transform, so a test can see how many channels are busy.
    /// </summary>
    static int Playing(string group) => USoundManager.Trans.Find(group).GetComponentsInChildren<AudioSource>().Count(a => a.isPlaying);

    [Fact]
    public void PanelsOpenByNameHideAndTheBackKeyGoesToTheTopOne()
    {
        GameObject about = UPanelManager.Instance.OpenPanel(AboutUI.c_name);
        Assert.NotNull(AboutUI.Instance);
        Assert.True(about.activeInHierarchy);
        Assert.Contains("[AboutUI]", EngineHost.Screen());
        UPanelManager.Instance.HidePanel(AboutUI.c_name, false);
        Assert.False(about.activeSelf);
        Assert.DoesNotContain("[AboutUI]", EngineHost.Screen());

        ExitGameUI.Show();
        GameObject exit = ExitGameUI.Instance.gameObject;
        Assert.True(exit.activeInHierarchy);
        EngineHost.Execute("key Escape");
        // Unity's overloaded == treats a destroyed object as null, so this checks that Escape
        // destroyed the top panel rather than only hiding it.
        Assert.True(exit == null);
    }

    [Fact]
    public void TipsShowForAShortTime()
    {
        UPanelManager.Instance.ShowTips("你好");
        Assert.Contains("text: 你好", EngineHost.Screen());
        EngineHost.Wait(2.5f);
        Assert.DoesNotContain("text: 你好", EngineHost.Screen());
    }

    [Fact]
    public void SpritesAreSetByNameAndAnUnknownNameLeavesTheImageBlank()
    {
        var image = new GameObject("image").AddComponent<Image>();
        ImageUtil.SetSprite(image, "coin");
        Assert.Equal("coin", image.sprite.name);

        var errors = new List<string>();
        // Only Error-level messages are collected, and the handler is removed right after the call
        // so that later logging doesn't land in this list.
        Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
        Application.logMessageReceived += onLog;
        ImageUtil.SetSprite(image, "no_such_sprite");
        Application.logMessageReceived -= onLog;
        Assert.Null(image.sprite);
        Assert.Contains(errors, e => e.Contains("no_such_sprite"));
    }

    [Fact]
    public void TweensMoveScaleAndShakeOverGameTime()
    {
        Transform t = new GameObject("tweened").transform;
        bool started = false, done = false;
        t.DOLocalMove(new Vector3(10, 0, 0), 1f).SetDelay(0.5f).OnStart(() => started = true).OnComplete(() => done = true);
        // The 0.5 s delay means nothing starts by 0.4 s. At 1.0 s the move is halfway through its
        // 1 s run, so x sits strictly between the ends. At 1.6 s it has finished, exactly at
        // (10,0,0).
        EngineHost.Wait(0.4f);
        Assert.False(started);
        EngineHost.Wait(0.6f);
        Assert.True(started);
        Assert.InRange(t.localPosition.x, 0.1f, 9.9f);
        EngineHost.Wait(0.6f);
        Assert.True(done);
        Assert.Equal(new Vector3(10, 0, 0), t.localPosition);

        // From() starts at the given scale and comes back to the current one
        t.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.5f).From();
        // From() applies the start scale at once, before any time passes.
        Assert.Equal(new Vector3(0.8f, 0.8f, 1f), t.localScale);
        EngineHost.Wait(0.6f);
        Assert.Equal(Vector3.one, t.localScale);

        t.DOShakePosition(0.5f, 2f);
        EngineHost.Wait(0.2f);
        Assert.NotEqual(new Vector3(10, 0, 0), t.localPosition);
        EngineHost.Wait(0.4f);
        // A 0.5 s shake is over after 0.6 s in total and leaves the transform at its starting
        // position.
        Assert.Equal(new Vector3(10, 0, 0), t.localPosition);
    }

    [Fact]
    public void MusicToggleMutesEverySoundAndIsKeptInTheSave()
    {
        bool before = MusicManager.instance.isMusic;
        MusicManager.instance.Toogle();
        Assert.Equal(!before, MusicManager.instance.isMusic);
        // Turning music off (before true) should give volume 0 and save 0; turning it on should
        // give 1 for both.
        Assert.Equal(before ? 0f : 1f, USoundManager.GetVolume("Music"));
        Assert.Equal(before ? 0 : 1, PlayerPrefs.GetInt("MusicManager_isMusic", 1));
        // A second toggle puts the starting state back, so other tests see the same setting.
        MusicManager.instance.Toogle();
        Assert.Equal(before, MusicManager.instance.isMusic);

        MusicManager.instance.PlayMenuBGM();
        Assert.True(USoundManager.IsPlaying("MenuBGM"));
        MusicManager.instance.PlayBGM1();
        Assert.False(USoundManager.IsPlaying("MenuBGM"));
        Assert.True(USoundManager.IsPlaying("GameBGM"));
    }

    [Fact]
    public void SoundsTakeChannelsByPriorityFadeAndPause()
    {
        for (int i = 0; i < 4; i++) USoundManager.Play("Hurt");
        Assert.Equal(4, Playing("Effect"));
        // a lower priority sound finds no channel
        USoundManager.Play("Jump");
        Assert.False(USoundManager.IsPlaying("Jump"));
        // 1.2 s is long enough for all four Hurt clips to run out.
        EngineHost.Wait(1.2f);
        // one-shot clips end with their length
        Assert.Equal(0, Playing("Effect"));

        USoundManager.Play("Jump");
        USoundManager.PauseAll();
        Assert.Equal(0, Playing("Effect"));
        USoundManager.ResumeAll();
        // Only the one Jump sound paused above comes back.
        Assert.Equal(1, Playing("Effect"));

        MusicManager.instance.PlayMenuBGM();
        bool faded = false;
        USoundManager.FadeOut("MenuBGM", 0.5f, () => faded = true);
        EngineHost.Wait(0.7f);
        Assert.True(faded);
        Assert.False(USoundManager.IsPlaying("MenuBGM"));
    }
}
