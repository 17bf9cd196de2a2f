/// <summary>
/// What a broken-line carrier holds: pickups or obstacles.
/// </summary>
public enum BrokenLineSpawnType
{
    收集物,
    障碍物,
}
