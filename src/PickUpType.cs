/// <summary>
/// The kind of a pickup; score points are counted by the run.
/// </summary>
public enum PickUpType
{
    积分,
}
