/*
 * Casts skills in-process and watches the Skill objects that report playing. Playing() collects
 * every active Skill whose IsPlaySkill is true, so the number and identity of running effects can
 * be checked after taps and waits. Runs come from TestSetup.StartRun with a chosen role, pet and
 * mount, and objects put ahead with TestSetup.Ahead give the skills something to meet. One test
 * drives a separate process through the fail screen, and the last one builds previews on a bare
 * GameObject.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Skills cast in a run through the HUD and the skill interface, and the skill and item previews, on the frame loop.</summary>
public class SkillTests
{
    /// <summary>
    /// FindObjectsOfType skips inactive objects, so pooled effects waiting in the pool are not
    /// counted.
    /// </summary>
    static Skill[] Playing() => Object.FindObjectsOfType<Skill>().Where(s => s.IsPlaySkill()).ToArray();

    [Fact]
    public void TheHudCastsTheRoleSkillWhichKnocksAwayWhatItMeetsOnlyWhileTheRunIsOnAndOnceItsCooldownIsOver()
    {
        TestSetup.Boot();
        EngineHost.LoadScene(2);
        EngineHost.Wait(1);
        // With the scene loaded but no run started, the role-skill call returns false.
        Assert.False(BRAREDORInterface.instance.mInf.UseRoleSkill(300, true));

        PlayerControl player = TestSetup.StartRun();
        ObstacleComponent obstacle = TestSetup.Ahead(player, "Obstacle", "1", 12).GetComponent<ObstacleComponent>();
        EnemyBase enemy = TestSetup.Ahead(player, "Monster", "1", 14).GetComponent<EnemyBase>();
        EngineHost.Execute("tap GameUI.OnClickSkill");
        // Exactly one effect plays, and its clone name carries the role's skill tag.
        Skill effect = Assert.Single(Playing());
        Assert.Equal("Skill1_1(Clone) TAG:skill_role00", effect.name);
        Assert.True(player.characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName("Skill1"));
        EngineHost.Wait(0.5f);
        // Half a second in, the obstacle can no longer take the skill, the monster is deactivated
        // and the run carries on.
        Assert.False(obstacle.CanUseSkill());
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(GameState.Running, Master.GameState);
        EngineHost.Wait(0.5f);
        Assert.Empty(Playing());
        // the table's cooldown of 10 s holds the button; then the effect comes again from the pool
        EngineHost.Execute("tap GameUI.OnClickSkill");
        Assert.Empty(Playing());
        // The cast was at 0 s and the refused tap at 1 s; this wait reaches 10 s, so the next tap
        // plays, reusing the same pooled instance.
        EngineHost.Wait(9);
        EngineHost.Execute("tap GameUI.OnClickSkill");
        Assert.Same(effect, Assert.Single(Playing()));
        EngineHost.Wait(1);

        // In tutorial mode the role skill is refused, and the flag is reset afterwards so later
        // tests are unaffected.
        TutorialManager.instance.isTutorial = true;
        Assert.False(BRAREDORInterface.instance.mInf.UseRoleSkill(300, true));
        TutorialManager.instance.isTutorial = false;
    }

    [Fact]
    public void TheOwnedPetAndMountRideAlongTheHudCastsThePetsSkillAndAMountComingDownOnAnObstacleAttacks()
    {
        // Pet 50 and mount 8001 are the only ones owned, and the run takes both.
        PlayerControl player = TestSetup.StartRun(pet: 50, mount: 8001);
        Assert.NotNull(player.shipsContrl.Pet);
        Assert.True(player.shipsContrl.isHaveDriver);
        Assert.Equal(8001, UGameDataManager.getVali(GameData.Driver_Id));
        // the pet's skill, then its cooldown of 8 s at its first evolution
        EngineHost.Execute("tap GameUI.OnClickPetSkill");
        Assert.Equal("petskill1(Clone) TAG:skill_petskill0", Assert.Single(Playing()).name);
        // At 1.5 s the pet's tap is refused because its 8 s cooldown is still running.
        EngineHost.Wait(1.5f);
        EngineHost.Execute("tap GameUI.OnClickPetSkill");
        Assert.Empty(Playing());

        // Jumping toward an obstacle 22 ahead brings the mount's landing attack by 0.75 s, and
        // health stays at 1.
        TestSetup.Ahead(player, "Obstacle", "1", 22);
        EngineHost.Execute("swipe up");
        EngineHost.Wait(0.75f);
        Assert.Contains(Playing(), s => s.name.StartsWith("driverAttack"));
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Equal(1, player.character.healthy.HealthyValue);
        // the landing attack goes its own reach and ends
        EngineHost.Wait(1);
        Assert.Empty(Playing());

        // at its second level the pet's skill fires twice, half a second apart
        float duration = 0;
        // At level 2 the call reports a duration of 4, and 0.6 s later both casts are playing.
        Assert.True(BRAREDORInterface.instance.mInf.UseSkill(50, 2, ref duration));
        Assert.Equal(4, duration);
        EngineHost.Wait(0.6f);
        Assert.Equal(2, Playing().Length);
    }

    [Fact]
    public void AMountBoughtOnTheFailScreenRidesTheNextRunWithItsDisplayAndItsSkill()
    {
        // Starts level 1 from the map, swipes left once and waits 15 s; the script then works the
        // fail screen's buttons. The first time round it returns to the menu. The second time it
        // dumps the 800-coin offer, buys it, then starts an ordinary run and taps the mount skill.
        const string fail = "tap UIMapManager.ShowMap false\nwait 1\ntap LevelMapUI.OnClickLevel 1\nwait 3\nswipe left\nwait 15\n";
        string output = TestSetup.RunStart("wait 2\n" + fail + "tap TaskFailUI.OnMenuBtnClick\nwait 2\n" + fail + "screen\ntap TaskFailUI.OnBuyBtnClick\nwait 1\n"
            + "tap TaskFailUI.OnMenuBtnClick\nwait 2\ntap MainUI.OnStartGameClick\nwait 1\ntap RoleUI.OnClickStartGameBtn\nwait 3\n"
            + "tap GameUI.OnClickMountSkill\nwait 2\nscreen\nquit\n", TestSetup.NewSaveDir());
        string[] screens = output.Split("-- screen --");
        Assert.Contains("sprite: coin\n  text: X800", screens[1]);
        Assert.Contains("[GameRunUI]\n  text: 坐骑", screens[2]);
        Assert.Contains("text: 坐骑技能", screens[2]);
        // No exception line may appear anywhere in the output.
        Assert.DoesNotContain("[Exception]", output);
    }

    [Fact]
    public void TheCoinLayingSkillLaysRowsOfCoinsOnceTheLevelIsComplete()
    {
        PlayerControl player = TestSetup.StartRun(role: 102);
        // Role 102's skill, cast with a distance of 20, lays no coins while the state is Running.
        // Once the state is set to LevelComplete, at least 6 more Coin objects appear within 0.5
        // s.
        Assert.True(GameControl.instance.skillInf.UseSkill(new SkillV2 { distance = 20 }));
        // Counts the spawned pooled objects whose name starts with Coin.
        int coins() => UResourceManager.GetSpawnedObjects().Count(o => o.name.StartsWith("Coin"));
        int before = coins();
        EngineHost.Wait(0.5f);
        Assert.Equal(before, coins());
        Master.GameState = GameState.LevelComplete;
        EngineHost.Wait(0.5f);
        Assert.True(coins() - before >= 6);
    }

    [Fact]
    public void PreviewsShowTheirModelAndSkillAndGoWhenTheirViewCloses()
    {
        TestSetup.Boot();
        GameObject view = new GameObject("view");
        // Shows role 100's preview on a plain view object.
        BRAREDORInterface.instance.mInf.ShowSmallVideo(view, 100);
        Transform scene = PreviewSkillScene.instance.transform;
        Assert.NotNull(scene.GetComponentInChildren<PlayerModelController>());
        PreviewSkill skill = scene.GetComponentInChildren<PreviewSkill>(true);
        // the role poses, then the skill plays
        for (int frame = 0; frame < 120 && !skill.gameObject.activeSelf; frame++)
            EngineHost.Frame();
        Assert.True(skill.gameObject.activeSelf);
        // Hiding the view closes the preview scene and destroys the skill; a destroyed Unity
        // object compares equal to null.
        view.SetActive(false);
        EngineHost.Wait(0.1f);
        Assert.False(PreviewSkillScene.instance.gameObject.activeSelf);
        Assert.True(skill == null);

        view.SetActive(true);
        // Shows role 100 with pet 50 as a team.
        BRAREDORInterface.instance.mInf.Show(view, 100, 50, 0, UDataType.PET_TEAM);
        PreviewPushScene push = PreviewPushScene.instance;
        Assert.NotNull(push.playerPoint.GetComponentInChildren<PlayerModelController>());
        Assert.NotNull(push.petPoint.GetComponentInChildren<PetModelController>());
        // a mount alone rides the scrolling road
        BRAREDORInterface.instance.mInf.Show(view, 0, 0, 8001, UDataType.DRIVER);
        Assert.NotNull(push.driverPoint.GetComponentInChildren<DriverModelController>());
        // Over one second the container's z grows as the road scrolls.
        float z = push.container.position.z;
        EngineHost.Wait(1);
        Assert.True(push.container.position.z > z);
        view.SetActive(false);
        EngineHost.Wait(0.1f);
        Assert.False(push.gameObject.activeSelf);
        // Hiding the view closes the scene and removes the mount model.
        Assert.Null(push.driverPoint.GetComponentInChildren<DriverModelController>());
    }
}
