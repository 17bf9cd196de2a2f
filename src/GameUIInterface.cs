/*
 * Lets the menus and panels query and drive the run by forwarding each call to
 * PlayerControl.Instance, GameControl.instance, DynamicData, UGameDataManager, StartRoad and the
 * preview scenes, with many calls returning fixed defaults. Skill casts are built from the skill
 * table by one helper: role and mount skills at level 1, the pet's at the level passed in. Pausing
 * keeps one saved game state: SaveGameStateAndPause records the current state and ResumeGame puts
 * it back, so a pause must be resumed before the next pause for the state to come back as it was.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's side of UIInterface: the menus and panels reach the run through it. The game
/// scene hands it to BRAREDORInterface when it is built.
/// </summary>
public class GameUIInterface : UIInterface
{
    /// <summary>
    /// Starts as Running, so a ResumeGame before any pause sets the game to Running.
    /// </summary>
    private GameState savedState = GameState.Running;

    /// <summary>
    /// Read on every access rather than cached, so it follows whatever PlayerControl.Instance is at
    /// the time.
    /// </summary>
    private static PlayerControl Player
    {
        get { return PlayerControl.Instance; }
    }

    public int getPlayerItemDropAdd() { return 0; }
    /// <summary>
    /// Rowing is reported as having a mount, the same test IsShowMountButton uses.
    /// </summary>
    public bool getIsRowing() { return Player.shipsContrl.isHaveDriver; }
    public void setXiaobaiDistance(int distance) { }
    public string getStartTime() { return UPanelBase<GameUI>.Instance.startTime.ToString(); }
    public bool isTutorial() { return TutorialManager.instance.isTutorial; }
    public void addPet() { Player.shipsContrl.createPet(); }
    public int getDistance() { return (int)DynamicData.RunDistance; }
    /// <summary>
    /// The role's skill is always cast at level 1; release does not enter the cast.
    /// </summary>
    public bool UseRoleSkill(int skillID, bool release) { return GameControl.instance.skillInf.UseSkill(Skill(skillID, 1)); }

    /// <summary>A cast of the skill table's skill at a level: its reach, time, repeats and hurt at that level.</summary>
    private static SkillV2 Skill(int skillId, int level)
    {
        // Every field of the cast comes from this one row, each read at the given level through
        // the row's per-level getters.
        UDataSkill data = DataManagerSkill.getDataByID(skillId);
        return new SkillV2
        {
            skillId = skillId,
            distance = data.GetDistanceByLevel(level),
            duration = data.GetDurationByLevel(level),
            count = data.GetSkillCountByLevel(level),
            hurt = data.GetHurtByLevel(level),
        };
    }
    public bool isDoubleCoin() { return Player.character.isDoubleCoin; }
    public bool isPowerUpShark() { return Player.character.isSpeedUp; }
    public bool isPowerUpDophin() { return Player.character.isAcc; }
    public int getPowerUpItemNum() { return DataManager.getCount((int)ItemIDCustom.StartFly); }
    public int getRideSharkPropNum() { return 0; }
    public int getRideDolphinPropNum() { return 0; }
    /// <summary>
    /// DontRequireReceiver keeps SendMessage from logging an error when no OverCG method receives
    /// it.
    /// </summary>
    public void overCg() { GameControl.instance.SendMessage("OverCG", SendMessageOptions.DontRequireReceiver); }

    public string getObstacleName()
    {
        // Returns an empty name when the current ground has no Obstacles component.
        Obstacles obstacles = GroundManager.instance.curGround.GetComponent<Obstacles>();
        return obstacles == null ? "" : obstacles.GetObstacleName();
    }

    /// <summary>
    /// The run time is cut to an integer before being turned to text.
    /// </summary>
    public string getPlayerRunTime() { return ((int)DynamicData.RunTime).ToString(); }
    public int getPlayerScore() { return (int)DynamicData.RunScore; }
    public void createRoadAndRole(bool bl) { }
    public void Resurrection() { Player.Resurrection(); }
    public float getLoadAssetPercent() { return AssetManager.instance.loadedAssetPercent; }
    /// <summary>
    /// Loading counts as done once the loaded percent reaches 1; any lower value means still
    /// loading.
    /// </summary>
    public bool isAssetLoading() { return AssetManager.instance.loadedAssetPercent < 1; }
    /// <summary>
    /// Animation 2 is played here and 1 for the greeting below, both through the select-role
    /// animation of PlayerModelController.
    /// </summary>
    public void PlayHumanAnima(GameObject player) { player.GetComponent<PlayerModelController>().playSelectRoleAni(2); }
    public void playHumanHello(GameObject player) { player.GetComponent<PlayerModelController>().playSelectRoleAni(1); }
    public int getSingleRoundCoin() { return UGameDataManager.getVali(GameData.PickUp_Id); }
    /// <summary>
    /// The same count as getSingleRoundCoin, the coins picked up this run.
    /// </summary>
    public int getPlayerSingleRoundCurrencyWithoutEncode() { return getSingleRoundCoin(); }
    public void addCoin(int num) { UGameDataManager.addVal(GameData.PickUp_Id, num); }
    public void setDoubleCoin(bool bl) { Player.character.isDoubleCoin = bl; }
    /// <summary>
    /// These properties only hold what callers set, starting at -1, 1 and true.
    /// </summary>
    public int acquiredToyCardDistance { get; set; } = -1;
    public Dictionary<int, Item> costItem() { return new Dictionary<int, Item>(); }
    public Item acquiredToyCard { get; set; }
    public int disCheck { get; set; } = 1;
    public bool isPre1000 { get; set; } = true;
    public void OnRide() { Player.shipsContrl.createDriver(); }

    /// <summary>Pauses a running game where pausing is allowed.</summary>
    public bool PauseGame()
    {
        // Returns false without changing anything when the game is not running or pausing is not
        // allowed.
        if (Master.GameState != GameState.Running || !Master.canPause)
            return false;
        SaveGameStateAndPause();
        return true;
    }

    public float getCurNum() { return LevelModelManager.Instance.targetProgress; }

    /// <summary>
    /// Toggles: a paused game resumes, any other state is saved and paused.
    /// </summary>
    public void ReverseGameState()
    {
        if (Master.GameState == GameState.Pause)
            ResumeGame();
        else
            SaveGameStateAndPause();
    }

    public void SaveGameStateAndPause()
    {
        // The state is recorded before it is overwritten, since ResumeGame restores exactly this
        // value.
        savedState = Master.GameState;
        Master.GameState = GameState.Pause;
        Player.PauseAnimator();
    }

    public bool IsGameRunState() { return Master.GameState == GameState.Running; }

    public void ResumeGame()
    {
        // Restores the saved state, which need not be Running, and restarts the player's animator
        // stopped by the pause.
        Master.GameState = savedState;
        Player.ResumeAnimator();
    }

    public bool UseProp(TypeProp type, float duration) { return Player.skillControl.UseProp(type, duration); }

    /// <summary>The pet's skill: the skill table's row of the pet at a level (its evolution).</summary>
    public bool UseSkill(int skillId, int skillLevel, ref float duration)
    {
        // duration is set from the table even when the pet's skill then fails to cast.
        SkillV2 skill = Skill(skillId, skillLevel);
        duration = skill.duration;
        return GameControl.instance.skillInf.UsePetSkill(skill);
    }

    public void PlayChoiceAnima(int petId) { }
    public void PlayRoleChoiceAnima(int aniId) { Player.characterModelCtrl.playSelectRoleAni(aniId); }
    public void PlayNeedPetAni() { }
    public int getSkillItemId(int skillId) { return skillId; }

    /// <summary>The cooldown of the skill table's skill at a level.</summary>
    public float GetSkillCDTime(int petid, int evoLevel) { return DataManagerSkill.getDataByID(petid).GetCDTimeByLevel(evoLevel); }
    /// <summary>
    /// The player's death animation is played with parameter 0.
    /// </summary>
    public void PlayRoleFailAnim() { Player.OnAnimatorPlay(Player, AnimatorEventType.Dead, 0); }
    public void UseBufferProp() { }
    public void UseRedPaperProp() { }
    /// <summary>
    /// The mount's skill, like the role's, is cast at level 1.
    /// </summary>
    public bool UseDriverSkill(int skillID) { return GameControl.instance.skillInf.UseDriverSkill(Skill(skillID, 1)); }
    public void OnClickRetreat() { }
    public void setCallsAndDistance(int count, int money) { }
    public int[][] getRankInfo() { return null; }
    /// <summary>
    /// Returns whatever PlayerControl.PlayerRelay reports for the requested relay state.
    /// </summary>
    public bool setRelay(bool bl) { return Player.PlayerRelay(bl); }
    public bool IsIdlePlaying(GameObject pet) { return false; }
    /// <summary>
    /// The idle number is not passed on; PetModelController plays its own idle animation.
    /// </summary>
    public void playIdleAni(GameObject obj, int idle) { obj.GetComponent<PetModelController>().playIdleAni(); }
    public bool isTouchPetAvilable(GameObject obj) { return true; }
    public bool isShoot(int levelType) { return false; }
    public bool isTouchEnemyUI() { return false; }
    public bool isRun() { return Master.GameState == GameState.Running; }
    public void ShowSmallVideo(GameObject vedioRenderer, int itemId) { PreviewSkillScene.Show(vedioRenderer, itemId); }

    public void Show(GameObject objVideo, int playerItemID, int petItemID, int driverItemID, UDataType type = UDataType.npc)
    {
        PreviewPushScene.Show(objVideo, playerItemID, petItemID, driverItemID, type);
    }

    /// <summary>
    /// The mount skill button shows only while the player has a mount.
    /// </summary>
    public bool IsShowMountButton() { return Player.shipsContrl.isHaveDriver; }
    /// <summary>
    /// The start, role setup, role animation, role switch and restart calls each go straight to
    /// GameControl or StartRoad.
    /// </summary>
    public void OnClickStartGame() { GameControl.instance.OnClickStartGame(); }
    public void InitAllRoles(int defaultID) { StartRoad.instance.InitAllRoles(defaultID); }
    public void ShowRoleAnim(bool reverse, System.Action handleFinished) { StartRoad.instance.ShowRoleAnim(reverse, handleFinished); }
    public void SwitchRole(int playerId, System.Action handleFinish) { StartRoad.instance.SwitchRole(playerId, handleFinish); }
    public void RestartGame() { StartRoad.instance.RestartGame(); }
}
