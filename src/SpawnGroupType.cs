/// <summary>
/// How a pickup group is laid out: along its curve of positions, or by hand.
/// </summary>
public enum SpawnGroupType
{
    曲线,
    手动,
}
