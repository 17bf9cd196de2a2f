using UnityEngine;

/// <summary>
/// Looks after the plebs on the road: one that leaves after a ride is hidden.
/// </summary>
public class PlebManager : MonoBehaviour
{
    public static PlebManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void HidePleb(int plebId)
    {
        foreach (PlebObstacle pleb in FindObjectsOfType<PlebObstacle>())
        {
            if (pleb.plebData.plebId == plebId)
                pleb.gameObject.SetActive(false);
        }
    }
}
