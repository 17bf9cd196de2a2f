using UnityEngine;

/// <summary>
/// On a pickup group: its pickups fly to the player once it comes within activeDis.
/// </summary>
public class AbsorbCoins : MonoBehaviour
{
    public float activeDis = 10f;
}
