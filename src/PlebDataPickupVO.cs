/// <summary>
/// What a pleb drops: the kind of pickup and how many.
/// </summary>
[System.Serializable]
public class PlebDataPickupVO
{
    public PickUpType type = PickUpType.积分;
    public int num;
}
