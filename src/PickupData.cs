/*
 * Holds a pickup's type and count, copied from a PlebDataPickupVO or left at defaults.
 */
using UnityEngine;

[System.Serializable]
public class PickupData
{
    public int num = 0;
    public PickUpType type = PickUpType.积分;

    public PickupData()
    {

    }
    public PickupData(PlebDataPickupVO pickupVO)
    {
        type = pickupVO.type;
        num = pickupVO.num;

    }
}
