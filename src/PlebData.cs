/// <summary>
/// A pleb's ride for the runner: which pleb, how long the ride along its spline takes, whether the
/// runner rides into it (isIn) and whether the pleb leaves after (isOut).
/// </summary>
[System.Serializable]
public class PlebData
{
    public int plebId;
    public float splineTime = 1f;
    public bool isIn;
    public bool isOut;
}
