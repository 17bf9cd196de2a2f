/// <summary>
/// The resource pool's group names for the level's prefabs.
/// </summary>
public static class PrefabGroupNameConfig
{
    public const string PickupName = "Pickup";
    public const string BuildName = "Build";
    public const string ObstacleName = "Obstacle";
    public const string MonsterName = "Monster";
    public const string DefendObstacleName = "DefendObstacle";
    public const string BossName = "Boss";
    public const string CustomName = "Custom";
}
