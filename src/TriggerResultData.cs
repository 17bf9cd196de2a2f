/// <summary>
/// What a road trigger does to a runner; TypeAnimation is the animation a bounce plays.
/// </summary>
public class TriggerResultData
{
    public enum TypeAnimation
    {
    }
}
