/// <summary>
/// How the player moves at the moment: running on the ground, speeding up, or flying.
/// </summary>
public enum GameMode
{
    Run,
    Acc,
    Fly,
}
