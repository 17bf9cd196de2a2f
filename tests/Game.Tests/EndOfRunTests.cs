/*
 * Drives the end-of-run panels through the engine's frame loop: the revive countdown, the
 * game-over panel with its coin doubling, a level's clear and fail panels, and the world map. Most
 * tests start a run, die against a monster placed ahead by DieInRun, wait simulated seconds, then
 * read the screen text dump or tap a panel method through EngineHost.Execute. Several tests write
 * saved level and star keys first, so their results depend on the save at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The panels at the end of a run, as the program opens them, on the frame loop.</summary>
public class EndOfRunTests
{
    /// <summary>
    /// A run of the level (0: endless) that ends against an enemy, with these coins picked up first.
    /// The test's enemy then goes back to the pool, as one on a laid road does when the road is put
    /// away, so that a run started again from the start road does not meet it.
    /// </summary>
    static PlayerControl DieInRun(int level, int coins = 0)
    {
        TestSetup.Boot();
        // The level is set before StartRun, so the run is started with it.
        UGameDataManager.setVal(GameData.GameLevel_Id, level);
        PlayerControl player = TestSetup.StartRun();
        UGameDataManager.addVal(GameData.PickUp_Id, coins);
        // A monster 5 ahead ends the run, and 3.5 seconds is long enough for the game to reach
        // Pause.
        GameObject enemy = TestSetup.Ahead(player, "Monster", "1", 5);
        EngineHost.Wait(3.5f);
        Assert.Equal(GameState.Pause, Master.GameState);
        UResourceManager.ReSpawn(enemy);
        return player;
    }

    static string Screen() => EngineHost.Screen();

    [Fact]
    public void TheReviveCountdownRevivesWithAnItemOrTheAdAndTheRunGoesOn()
    {
        DieInRun(0);
        // Item 4 is set to exactly 1, so a revive that spends it leaves 0.
        DataManager.addCount(4, 1 - DataManager.getCount(4));
        EngineHost.Wait(1.5f);
        // After 1.5 seconds the countdown shows its 4 sprite.
        Assert.Contains("sprite: UI_daojishi_4", Screen());
        EngineHost.Execute("tap ReviveUI.OnClickReviveBtn");
        Assert.Equal(0, DataManager.getCount(4));
        Assert.Equal(GameState.Running, Master.GameState);
        EngineHost.Wait(2);
        Assert.False(PlayerControl.Instance.IfDie);
        // the revived run goes on at the road's speed
        float distance = DynamicData.RunDistance;
        EngineHost.Wait(1);
        // A gain of at least 20 in one second shows the run moving again after the revive.
        Assert.True(DynamicData.RunDistance - distance >= 20);

        DieInRun(0);
        // Item 4 is now 0, yet tapping revive still resumes the run.
        EngineHost.Execute("tap ReviveUI.OnClickReviveBtn");
        Assert.Equal(GameState.Running, Master.GameState);
    }

    [Fact]
    public void AFallZoneReviveComesBackOnTheRoadAheadAndRunsOn()
    {
        PlayerControl player = TestSetup.StartRun();
        // A fall zone 5 ahead kills the player; after the revive the player must be more than 40
        // from the zone, so it comes back past it.
        Vector3 zone = TestSetup.Ahead(player, "Build", "FallZone", 5).transform.position;
        EngineHost.Wait(3.5f);
        EngineHost.Execute("tap ReviveUI.OnClickReviveBtn");
        EngineHost.Wait(2);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.False(player.IfDie);
        Assert.True(Vector3.Distance(player.trans.position, zone) > 40);
    }

    [Fact]
    public void GameOverShowsTheRunRanksItAndContinuesGoesHomeOrDoublesTheCoinsOnce()
    {
        // The stored best is read before the run so the rank check can compare it with this run's
        // score.
        int best = DataManagerRank.getDataByID(1000).score;
        DieInRun(0, 12);
        var logs = new System.Collections.Generic.List<string>();
        Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += onLog;
        // Logs are caught over the 6 seconds in which the game-over panel opens and its log line
        // is written.
        EngineHost.Wait(6);
        Application.logMessageReceived -= onLog;
        // the 12 and any coin the run met on its way (coins a skill laid in an earlier run are still out)
        int runCoins = UGameDataManager.getVali(GameData.PickUp_Id);
        Assert.True(runCoins >= 12);
        // The log line must start with the win=False prefix and end with this run's coin total.
        Assert.Contains(logs, l => l.StartsWith("[GMGSDK] GameOverLog win=False") && l.EndsWith("coins=" + runCoins));
        GameOverUI over = UPanelBase<GameOverUI>.Instance;
        Assert.Equal(runCoins, over.coin);
        // The rank store keeps the higher of the old best and this score.
        Assert.Equal(System.Math.Max(best, over.score), DataManagerRank.getDataByID(1000).score);
        Assert.True(URank.highestScore >= over.score);
        string screen = Screen();
        Assert.Contains("[GameOverUI]", screen);
        // digits are laid out from the last
        string Digits(int n) => string.Concat(n.ToString().Reverse().Select(d => "sprite: UI_shuzi_" + d + "\n  "));
        Assert.Contains(Digits(runCoins) + "text: 金币翻倍", screen);
        Assert.DoesNotContain("[ReviveUI]", screen);
        int coins = DataManager.getCount((int)EItemID.Coin);
        // Tapping the ad button adds the run's coins to the saved coins a second time.
        EngineHost.Execute("tap GameOverUI.OnClickADBtn");
        Assert.Equal(coins + runCoins, DataManager.getCount((int)EItemID.Coin));
        // the double is paid once: its button goes
        Assert.Contains(Digits(2 * runCoins) + "text: 再来一局", Screen());

        // the next run's death counts down again, and home leaves nothing of the run open
        EngineHost.Execute("tap GameOverUI.OnClickContinueBtn");
        // Continue starts a new run, which is running 1.5 seconds later.
        EngineHost.Wait(1.5f);
        Assert.Equal(GameState.Running, Master.GameState);
        TestSetup.Ahead(PlayerControl.Instance, "Monster", "1", 5);
        // The second death shows the countdown after 5 seconds, and after 5 more the revive panel
        // is gone without a tap.
        EngineHost.Wait(5);
        Assert.Contains("sprite: UI_daojishi_4", Screen());
        EngineHost.Wait(5);
        Assert.DoesNotContain("[ReviveUI]", Screen());
        // Home goes back to the Start state, and after a second the main panel is up with no
        // revive panel left.
        EngineHost.Execute("tap GameOverUI.OnClickHomePanel");
        Assert.Equal(GameState.Start, Master.GameState);
        EngineHost.Wait(1);
        Assert.True(UPanelBase<MainUI>.Instance.gameObject.activeInHierarchy);
        Assert.DoesNotContain("[ReviveUI]", Screen());
    }

    [Fact]
    public void ClearingALevelLightsItsStarsAddsTheRewardsAndOpensTheNext()
    {
        TestSetup.Boot();
        // With KaiJiaCurLevelId saved as 1, picking up 30 completes level 1 within 0.1 seconds.
        UPlayerUtils.Save("KaiJiaCurLevelId", 1);
        UGameDataManager.setVal(GameData.GameLevel_Id, 1);
        TestSetup.StartRun();
        int diamonds = DataManager.getCount(1);
        UGameDataManager.addVal(GameData.PickUp_Id, 30);
        EngineHost.Wait(0.1f);
        Assert.Equal(GameState.LevelComplete, Master.GameState);
        EngineHost.Wait(2);
        TaskSuccessUI clear = UPanelBase<TaskSuccessUI>.Instance;
        Assert.True(clear.gameObject.activeInHierarchy);
        // The clear adds 5 to item 1, makes level 2 the next challenge and saves 3 stars under
        // 2001LevelStar.
        Assert.Equal(diamonds + 5, DataManager.getCount(1));
        Assert.Equal(2, ModelLevelCompleteManager.instance.NextChallengeLevel());
        Assert.Equal(3, UPlayerUtils.GetInt("2001LevelStar"));
        // The stars light over time: none at first, one after 4.1 seconds, and all three 2 seconds
        // later.
        Assert.DoesNotContain(clear.starObjLst, s => s.activeSelf);
        EngineHost.Wait(4.1f);
        Assert.Equal(1, clear.starObjLst.Count(s => s.activeSelf));
        EngineHost.Wait(2);
        Assert.Equal(3, clear.starObjLst.Count(s => s.activeSelf));
        // a death after the clear ends the level no more
        TestSetup.Ahead(PlayerControl.Instance, "Monster", "1", 5);
        // A monster after the clear kills the player within 9 seconds, yet no revive panel opens
        // and item 1 does not change.
        EngineHost.Wait(9);
        Assert.True(PlayerControl.Instance.IfDie);
        Assert.DoesNotContain("[ReviveUI]", Screen());
        Assert.Equal(diamonds + 5, DataManager.getCount(1));

        // Next level starts a running run on level 2.
        EngineHost.Execute("tap TaskSuccessUI.OnNextLevelBtnClick");
        EngineHost.Wait(1.5f);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Equal(2, LevelModelManager.Instance.levelID);
    }

    [Fact]
    public void AWorseClearKeepsTheBestStarsAndLevelAndItsMenuPlaysTheMenuMusic()
    {
        TestSetup.Boot();
        // The save already holds level 3 and 3 stars; this run of level 1 still ends on the
        // success panel and leaves both keys as they were.
        UPlayerUtils.Save("KaiJiaCurLevelId", 3);
        UPlayerUtils.Save("2001LevelStar", 3);
        DieInRun(1, 12);
        EngineHost.Wait(6);
        Assert.True(UPanelBase<TaskSuccessUI>.Instance.gameObject.activeInHierarchy);
        Assert.Equal(3, UPlayerUtils.GetInt("2001LevelStar"));
        Assert.Equal(3, UPlayerUtils.GetInt("KaiJiaCurLevelId"));
        EngineHost.Execute("tap TaskSuccessUI.OnMenuBtnClick");
        // The menu button on this panel starts MenuBGM.
        Assert.True(USoundManager.IsPlaying("MenuBGM"));
    }

    [Fact]
    public void FailingALevelShowsItsResultAnOfferAndTheWayOut()
    {
        TestSetup.Boot();
        // Coins are set to 5000 so that a coin-priced offer can be paid.
        DataManager.addCount((int)EItemID.Coin, 5000 - DataManager.getCount((int)EItemID.Coin));
        DieInRun(1, 4);
        EngineHost.Wait(6);
        TaskFailUI fail = UPanelBase<TaskFailUI>.Instance;
        Assert.True(fail.gameObject.activeInHierarchy);
        Assert.DoesNotContain(fail.starObjLst, s => s.activeSelf);
        // The fail panel lights no stars and shows the run score as a whole number and the count
        // of item 1.
        Assert.Equal(((int)DynamicData.RunScore).ToString(), fail.gradeText.text);
        Assert.Equal(DataManager.getCount(1).ToString(), fail.dimonCountText.text);
        Assert.True(fail.buyBtnObj.activeSelf || fail.oneKeyUpGradeBtnObj.activeSelf || fail.oneKeyEvelutionBtnObj.activeSelf);
        // Exactly one of the three offer buttons is active.
        Assert.Equal(1, new[] { fail.buyBtnObj, fail.oneKeyUpGradeBtnObj, fail.oneKeyEvelutionBtnObj }.Count(b => b.activeSelf));

        // buying the offer goes through the game's payment: coins, or money that comes back unpaid
        int coins = DataManager.getCount((int)EItemID.Coin);
        var logs = new System.Collections.Generic.List<string>();
        Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += onLog;
        EngineHost.Execute("tap TaskFailUI.OnBuyBtnClick");
        EngineHost.Wait(0.2f);
        Application.logMessageReceived -= onLog;
        // Buying either spends coins or leads to a not paid log line from the money path.
        Assert.True(DataManager.getCount((int)EItemID.Coin) < coins || logs.Any(l => l.Contains("not paid")));

        EngineHost.Execute("tap TaskFailUI.OnMenuBtnClick");
        // The menu button resets GameLevel_Id to 0, and the main panel opens a second later.
        Assert.Equal(0, UGameDataManager.getVali(GameData.GameLevel_Id));
        EngineHost.Wait(1);
        Assert.True(UPanelBase<MainUI>.Instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheWorldMapPagesThroughItsMapsWithTheSavedLevelsOnShowAndBackLeavesIt()
    {
        TestSetup.Boot();
        UPlayerUtils.Save("KaiJiaCurLevelId", 2);
        // 2001LevelStar holds level 1's stars, as the clear test shows, and KaiJiaCurLevelId makes
        // level 2 the next to play.
        UPlayerUtils.Save("2001LevelStar", 2);
        ModelLevelUIController.ModelLevelImpl = new GameModelLevelInterface();
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        LevelSymbolItem[] levels = LevelMapUI.Instance.items.ToArray();
        // The first page shows levels 1 and 2: level 1 with two lit stars and one dark, and level
        // 2 with its stars hidden and its guide particle on.
        Assert.Equal(new[] { "1", "2" }, levels.Select(l => l.num.text));
        Assert.Equal(new[] { "gq_liangxingxing", "gq_liangxingxing", "gq_anxingxing" }, levels[0].stars.Select(s => s.sprite.name));
        Assert.False(levels[1].stars[0].gameObject.activeSelf);
        Assert.True(levels[1].guidParticle.activeSelf);
        // the screen reads each node: its number, its stars, its body lit when open
        Assert.Contains("[LevelMapUI]\n  text: 1\n  sprite: gq_liangxingxing\n  sprite: gq_liangxingxing\n  sprite: gq_anxingxing\n"
            + "  material: LevelLight\n  text: 2\n  material: LevelLight\n", Screen());

        // ShowNext turns to a page holding only level 3, dark and without the guide, and ShowPre
        // returns to the two-level page.
        EngineHost.Execute("tap UIMapManager.ShowNext");
        Assert.Equal(new[] { "3" }, LevelMapUI.Instance.items.Select(l => l.num.text));
        Assert.False(LevelMapUI.Instance.items[0].guidParticle.activeSelf);
        Assert.Contains("[LevelMapUI]\n  text: 3\n  material: LevelDark\n", Screen());
        EngineHost.Execute("tap UIMapManager.ShowPre");
        Assert.Equal(2, LevelMapUI.Instance.items.Count);
        // Escape closes the map and brings back the main panel.
        EngineHost.Execute("key Escape");
        Assert.DoesNotContain("[LevelMapUI]", Screen());
        Assert.True(UPanelBase<MainUI>.Instance.gameObject.activeInHierarchy);

        // the map opens on the page of the next level to play
        UPlayerUtils.Save("KaiJiaCurLevelId", 3);
        // With level 3 saved as next, entering again opens on level 3's page, now lit, once a
        // frame has run.
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        EngineHost.Frame();
        Assert.Contains("[LevelMapUI]\n  text: 3\n  material: LevelLight\n", Screen());
        EngineHost.Execute("key Escape");
    }
}
