/// <summary>
/// The kind of a level, when its configuration does not say.
/// </summary>
public enum LevelType
{
    Obstacle,
    LevelTargetDestoryObstacle,
    BuffPropMatch,
}
