/// <summary>
/// One step of a broken-line obstacle's run: the animation it plays, how fast, whether it loops,
/// how fast the obstacle moves meanwhile and how the step plays.
/// </summary>
[System.Serializable]
public class BrokenLineAnimEvent
{
    public BrokenLineType type;
    public string animName;
    public float animSpeed = 1f;
    public bool loop;
    public float moveSpeed;
}
