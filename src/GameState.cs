/// <summary>
/// The state of the game scene; Combo is the running state under its other name, and EndlessOver
/// and SoloWin are the completed level under theirs.
/// </summary>
public enum GameState
{
    Start,
    Running,
    Combo = Running,
    Pause,
    Giddy,
    YiJiBiSha,
    Die,
    LevelComplete,
    EndlessOver = LevelComplete,
    SoloWin = LevelComplete,
}
