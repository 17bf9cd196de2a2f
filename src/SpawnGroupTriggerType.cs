/// <summary>
/// What starts a pickup group.
/// </summary>
public enum SpawnGroupTriggerType
{
}
