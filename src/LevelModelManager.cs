using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level being played: its id (saved GameLevel_Id; 0 is an endless run, with no table row),
/// its table row and type, the target it counts, its result (stars earned against the star
/// conditions, saved for the result screens), and what happens when the player dies (the revive
/// panel) or the level is failed. The level mode's host hooks are set when a level starts.
/// </summary>
public class LevelModelManager : MonoBehaviour
{
    public static LevelModelManager Instance;

    [HideInInspector]
    public int levelID;
    [HideInInspector]
    public LevelType type;
    [HideInInspector]
    public UDataLevelConfig levelData;
    [HideInInspector]
    public int targetProgress;
    /// <summary>What each star needs, read once when the level starts.</summary>
    private List<int> starConditions;
    /// <summary>Whether the level was completed in this run; a later death no longer ends it.</summary>
    private bool isComplete;

    void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        levelID = UGameDataManager.getVali(GameData.GameLevel_Id);
        levelData = levelID > 0 ? DataManagerLevel.getDataByLevel(levelID) : null;
        starConditions = levelData != null ? DataManagerLevel.getStarCondition(levelData) : null;
        type = GameControl.instance.type;
        targetProgress = 0;
        isComplete = false;
        ModelLevelUIController.ModelLevelImpl = new GameModelLevelInterface();
    }

    /// <summary>
    /// What the level counts: coins for a collecting level (type 1), enemies beaten for a fighting
    /// level (13, 15, 17), else its target progress.
    /// </summary>
    public int GetProgress()
    {
        if (levelData.levelType == 1)
            return UGameDataManager.getVali(GameData.PickUp_Id);
        if (IsEnemyLevel())
            return UGameDataManager.getVali(GameData.Kill_NPC);
        return targetProgress;
    }

    /// <summary>The stars earned: one for each star condition the progress has reached.</summary>
    public int GetStars()
    {
        int stars = 0, progress = GetProgress();
        foreach (int condition in starConditions)
        {
            if (progress >= condition)
                stars++;
        }
        return stars;
    }

    /// <summary>
    /// The level is over: its stars and the revives used are saved for the result screens, which
    /// show the clear (a star or more) or the fail.
    /// </summary>
    public void ShowLevelResult()
    {
        int stars = GetStars();
        UPlayerUtils.Save("KaiJiaCurStar", stars);
        UPlayerUtils.Save("KaiJiaResurrection", UGameDataManager.getVali(GameData.Resurrect_Count));
        UPlayerUtils.Save("KaiJiaGamePushId", -1);
        UPlayerUtils.Save("KaiJiaGamePushType", "-1");
        UIGameResult.Show(stars > 0);
    }

    void EndLevel()
    {
        UPanelBase<GameUI>.Instance.ShowGameOverUI();
    }

    /// <summary>All stars reached: the level is complete and its result shows two seconds later.</summary>
    void Update()
    {
        if (levelData != null && Master.GameState == GameState.Running && GetStars() == starConditions.Count)
        {
            Master.GameState = GameState.LevelComplete;
            isComplete = true;
            Invoke("EndLevel", 2);
        }
    }

    /// <summary>Levels whose target is beating enemies (types 13, 15 and 17 of the level table).</summary>
    public bool IsEnemyLevel()
    {
        return levelData != null && (levelData.levelType == 13 || levelData.levelType == 15 || levelData.levelType == 17);
    }

    /// <summary>No level of the table is run backwards, chased or fished.</summary>
    public bool IsRunAfterLevel()
    {
        return false;
    }

    public bool IsFishLevel()
    {
        return false;
    }

    public void InitLevelModelUI()
    {
        GameUI.Show(true);
    }

    /// <summary>A run starts: the level to play is read again, as a result screen may have moved on.</summary>
    public void StartLevel()
    {
        Initialize();
    }

    public void AdjustCameraAuto(bool isImmediately)
    {
        CameraFollow.Instance.Init(isImmediately);
    }

    /// <summary>Whether the thing with this id counts toward the level's target of this type.</summary>
    public bool CompareTarget(LevelType targetType, int id)
    {
        return type == targetType && levelData != null && levelData.levelTarget == id;
    }

    public void AddLevelTargetProgress(int count)
    {
        targetProgress += count;
    }

    /// <summary>A death opens the revive panel, unless the level is complete: its result ends it.</summary>
    public void OnPlayerDie()
    {
        if (!isComplete)
            ReviveUI.Show();
    }

    public void OnLevelFail()
    {
        GameOverUI.Show();
    }
}
