using UnityEngine;

/// <summary>
/// The level being played: its id (saved GameLevel_Id, from 1), its table row and type, the
/// target it counts, and what happens when the player dies (the revive panel) or the level is
/// failed (the game over panel).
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

    void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        levelID = Mathf.Max(1, UGameDataManager.getVali(GameData.GameLevel_Id));
        levelData = DataManagerLevel.getDataByID(levelID - 1 + DataManagerLevel.getIDStart());
        type = GameControl.instance.type;
        targetProgress = 0;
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

    public void StartLevel()
    {
        targetProgress = 0;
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

    public void OnPlayerDie()
    {
        ReviveUI.Show();
    }

    public void OnLevelFail()
    {
        GameOverUI.Show();
    }
}
