/// <summary>
/// How far the level mode has come: the next level to challenge, saved when a level is cleared.
/// </summary>
public class ModelLevelCompleteManager
{
    public static ModelLevelCompleteManager instance = new ModelLevelCompleteManager();

    public int NextChallengeLevel()
    {
        return UPlayerUtils.GetInt(DataSuport.c_keyCurLevel, 1);
    }
}
