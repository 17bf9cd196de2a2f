/// <summary>
/// How the pickups of a group appear: all at once or one after another.
/// </summary>
public enum SpawnGroupShowType
{
    同时出现,
    顺序出现,
}
