using UnityEngine;

/// <summary>
/// An obstacle on the road: its id, how much running into it hurts, its animation, whether skills
/// can break it, and being knocked flying, after which it is gone from the road until it is put on
/// a road again.
/// </summary>
public class ObstacleComponent : MonoBehaviour
{
    public int obstacleID;
    public int hurt = 1;
    public Animation anim;
    public bool canUseSkill = true;
    public float hitFlySpeed = 30f;
    private Vector3 flyVelocity;
    private float flyTime;
    private bool isFlown;

    void OnEnable()
    {
        isFlown = false;
        flyTime = 0;
        foreach (Collider c in GetComponentsInChildren<Collider>(true))
            c.enabled = true;
        foreach (Transform child in transform)
            child.gameObject.SetActive(true);
    }

    public bool CanUseSkill()
    {
        return canUseSkill && !isFlown;
    }

    /// <summary>Flies off along forward and up for a second, then its parts are hidden.</summary>
    public void OnHitFly(Vector3 forward, Vector3 up)
    {
        flyVelocity = (forward + up).normalized * hitFlySpeed;
        flyTime = 1f;
        isFlown = true;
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
        {
            foreach (Transform child in transform)
                child.gameObject.SetActive(false);
        }
    }
}
