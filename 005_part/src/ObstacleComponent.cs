using UnityEngine;

/// <summary>
/// An obstacle on the road: its id, its animation, whether skills can break it, and being knocked
/// flying, after which it is gone from the road.
/// </summary>
public class ObstacleComponent : MonoBehaviour
{
    public int obstacleID;
    public Animation anim;
    public bool canUseSkill = true;
    public float hitFlySpeed = 30f;
    private Vector3 flyVelocity;
    private float flyTime;

    public bool CanUseSkill()
    {
        return canUseSkill && flyTime <= 0;
    }

    /// <summary>Flies off along forward and up for a second, then is hidden.</summary>
    public void OnHitFly(Vector3 forward, Vector3 up)
    {
        flyVelocity = (forward + up).normalized * hitFlySpeed;
        flyTime = 1f;
        foreach (Collider c in GetComponentsInChildren<Collider>())
            c.enabled = false;
    }

    void Update()
    {
        if (flyTime <= 0)
            return;
        transform.position += flyVelocity * Time.deltaTime;
        flyTime -= Time.deltaTime;
        if (flyTime <= 0)
            gameObject.SetActive(false);
    }
}
