/// <summary>
/// The state of the game scene; Combo is the running state under its other name.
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
    EndlessOver,
    SoloWin,
}
