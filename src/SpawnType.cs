/// <summary>
/// How a spawn point picks what it makes.
/// </summary>
public enum SpawnType
{
}
