/*
 * Plays runs in-process. TestSetup.StartRun loads scene 2, starts a run and by default clears the
 * items off every road; EngineHost.Wait and Frame then advance the frame loop, and
 * EngineHost.Execute feeds in swipes and taps. TestSetup.Ahead puts one pooled object on the
 * current road, in the player's lane, a set distance ahead, so each test meets only what it
 * places. State is read straight off PlayerControl, its character, DynamicData and
 * Master.GameState between waits.
 */
using UnityEngine;
using Xunit;

/// <summary>A run in the game scene the start builds, driven by the frame loop and the stand-in's input.</summary>
public class RunTests
{
    [Fact]
    public void TheRunGrowsWithTimeAndLaysPooledRoadsAlongTheTrack()
    {
        PlayerControl player = TestSetup.StartRun();
        // These baselines are taken after StartRun's own waits, so only the next three seconds are
        // measured.
        float distance = DynamicData.RunDistance, time = DynamicData.RunTime;
        Ground first = GroundManager.instance.curGround;
        EngineHost.Wait(3);
        // At least 80 units in 3 s means a speed of about 26.7 per second or more.
        Assert.True(DynamicData.RunDistance - distance >= 80);
        // Run time follows the frame clock to within 0.1 s either way.
        Assert.InRange(DynamicData.RunTime - time, 2.9f, 3.1f);
        Assert.True(DynamicData.RunScore >= DynamicData.RunDistance);
        Ground ground = GroundManager.instance.curGround;
        // Three seconds carry the player onto a later road. Both it and the one after it must be
        // pooled Road_1_ pieces.
        Assert.NotEqual(first, ground);
        Assert.StartsWith("Road_1_", ground.name);
        Assert.StartsWith("Road_1_", ground.nextGround.name);
        Spline path = ground.trackNodes[0];
        // The player's position, projected onto the road's first track spline and back, lands
        // within 0.1 of itself, so the player is on that track.
        Assert.True(Vector3.Distance(path.GetPointAtDistance(path.GetDistanceAtPoint(player.trans.position)).position, player.trans.position) < 0.1f);
    }

    [Fact]
    public void SwipesChangeLaneWithinThreeJumpAndRoll()
    {
        PlayerControl player = TestSetup.StartRun();
        // Each swipe is followed by half a second so the lane change finishes before the next one.
        EngineHost.Execute("swipe left");
        EngineHost.Wait(0.5f);
        Assert.Equal(-1, player.character.trackId);
        EngineHost.Execute("swipe left");
        EngineHost.Wait(0.5f);
        // A second left swipe from lane -1 stays at -1.
        Assert.Equal(-1, player.character.trackId);
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Execute("swipe right");
            EngineHost.Wait(0.5f);
        }
        // Three right swipes from -1 go to 0, then 1, then stay at 1.
        Assert.Equal(1, player.character.trackId);

        EngineHost.Execute("swipe up");
        EngineHost.Wait(0.3f);
        Assert.True(player.character.isJump);
        // 0.3 s into the jump the spline height is above 1, and by 1.3 s it is back at 0.
        Assert.True(player.splineRun.height > 1);
        EngineHost.Wait(1);
        Assert.False(player.character.isJump);
        Assert.Equal(0, player.splineRun.height);

        EngineHost.Execute("swipe down");
        EngineHost.Wait(0.1f);
        // The roll is on at 0.1 s and over by 1.6 s.
        Assert.True(player.character.isRoll);
        EngineHost.Wait(1.5f);
        Assert.False(player.character.isRoll);
    }

    [Fact]
    public void CoinsAddToTheRunAndPropsLastTheirTime()
    {
        PlayerControl player = TestSetup.StartRun();
        int coins = UGameDataManager.getVali(GameData.PickUp_Id);
        float score = DynamicData.RunScore;
        // A coin group is placed 20 ahead. After 1.5 s at least 4 coins must be counted, and the
        // score must have risen by at least 80.
        TestSetup.Ahead(player, "Build", "CoinGroup", 20);
        EngineHost.Wait(1.5f);
        Assert.True(UGameDataManager.getVali(GameData.PickUp_Id) >= coins + 4);
        Assert.True(DynamicData.RunScore - score >= 40 + 40);

        float speed = player.speed;
        TestSetup.Ahead(player, "Pickup", "2", 5);
        EngineHost.Wait(1);
        Assert.True(player.character.isSpeedUp);
        Assert.True(player.speed > speed);
        // The speed-up, picked up 5 ahead, has ended by 11 s.
        EngineHost.Wait(10);
        Assert.False(player.character.isSpeedUp);

        TestSetup.Ahead(player, "Pickup", "4", 5);
        EngineHost.Wait(0.5f);
        Assert.True(player.character.isShield);
        // The shield takes the obstacle's hit, so the shield is spent but the run goes on.
        TestSetup.Ahead(player, "Obstacle", "1", 5);
        EngineHost.Wait(0.5f);
        Assert.False(player.character.isShield);
        Assert.Equal(GameState.Running, Master.GameState);
    }

    [Fact]
    public void PropsOnRoadsLaidAgainStillTakeEffectAndTheHudShowsTheRun()
    {
        // Roads keep their items here. Over 1800 frames, each prop's time summed from
        // Time.deltaTime must exceed 12 s, more than one 10 s pick-up gives.
        PlayerControl player = TestSetup.StartRun(roadItems: true);
        float speedUp = 0, magnet = 0;
        for (int frame = 0; frame < 60 * 30; frame++)
        {
            EngineHost.Frame();
            speedUp += player.character.isSpeedUp ? Time.deltaTime : 0;
            magnet += player.character.isMagnet ? Time.deltaTime : 0;
        }
        // each lasts 10 s from its last pick-up
        Assert.True(speedUp > 12, "speed-up " + speedUp);
        Assert.True(magnet > 12, "magnet " + magnet);

        GameUI hud = UPanelBase<GameUI>.Instance;
        int score = int.Parse(hud.scoreText.text);
        Assert.Equal(UGameDataManager.getVali(GameData.PickUp_Id).ToString(), hud.coinText.text);
        // The dump must show the HUD's time text directly above its coin text.
        Assert.Contains("text: " + hud.timeText.text + "\n  text: " + hud.coinText.text, EngineHost.Screen());
        EngineHost.Wait(1);
        Assert.True(int.Parse(hud.scoreText.text) > score);
        Assert.True(int.Parse(hud.timeText.text) >= 61);
    }

    [Fact]
    public void AnObstacleOrEnemyHurtsAFallZoneKillsAndTheRevivePanelFollows()
    {
        PlayerControl player = TestSetup.StartRun();
        TestSetup.Ahead(player, "Monster", "1", 5);
        EngineHost.Wait(0.5f);
        // One monster hit brings health to 0 in a run with no props.
        Assert.Equal(0, player.character.healthy.HealthyValue);
        Assert.True(player.IfDie);
        Assert.Equal(GameState.Die, Master.GameState);
        EngineHost.Wait(2);
        // Two seconds after the death the revive panel is not up. By three seconds it is, and the
        // state is Pause.
        Assert.False(UPanelBase<ReviveUI>.Instance != null && UPanelBase<ReviveUI>.Instance.gameObject.activeInHierarchy);
        EngineHost.Wait(1);
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.True(UPanelBase<ReviveUI>.Instance.gameObject.activeInHierarchy);
        EngineHost.Execute("tap ReviveUI.OnClickReviveBtn");

        // StartRun loads a fresh scene, so the fall-zone case starts clean after the revive tap.
        player = TestSetup.StartRun();
        TestSetup.Ahead(player, "Build", "FallZone", 5);
        EngineHost.Wait(0.5f);
        Assert.Equal(DeathType.掉落死亡, player.deathType);
        Assert.Equal(GameState.Die, Master.GameState);
    }
}
