/// <summary>
/// The direction of a swipe.
/// </summary>
public enum SwipeDir
{
    None,
    Left,
    Right,
    Up,
    Down,
}
