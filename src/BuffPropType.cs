/// <summary>
/// The buff a racer pickup gives.
/// </summary>
public enum BuffPropType
{
}
