/// <summary>
/// The game scene's shared state: the game state, the movement mode and whether pausing is allowed.
/// </summary>
public static class Master
{
    public static GameState GameState = GameState.Start;
    public static GameMode gameMode = GameMode.Run;
    public static bool canPause = true;
}
