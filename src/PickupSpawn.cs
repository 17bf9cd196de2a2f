using UnityEngine;

/// <summary>
/// A coin on the road. The player touching it collects it: the run's coin count, the player's
/// coins and the score grow, and the coin goes back to its pool. It may come in along a parabola, and
/// flies to the player when within its absorb distance, when the player has a magnet, or after a
/// set delay.
/// </summary>
public class PickupSpawn : MonoBehaviour
{
    public int spawnID;
    public int score = 10;
    public float flySpeed = 40f;
    [HideInInspector]
    public bool isSkill;
    [HideInInspector]
    public bool isAbsorb;
    private bool isActive;
    private float absorbDis;
    private float autoTime = -1;
    private bool isFlying;
    private Vector3 parabolaStart, parabolaEnd;
    private float parabolaHeight, parabolaTime, parabolaTimer;

    public void Init(bool isActive)
    {
        this.isActive = isActive;
        isAbsorb = false;
        isFlying = false;
        autoTime = -1;
        parabolaTimer = parabolaTime = 0;
    }

    /// <summary>
    /// Along a parabola, the pickup comes in over time seconds from shift to the side, forward ahead
    /// and height above where it lands.
    /// </summary>
    public void SetParabolaAttribute(SpawnGroupEffectType type, float startSpeed, float height, float time, float shift, float forward)
    {
        if (type != SpawnGroupEffectType.抛物线 || time <= 0)
            return;
        parabolaEnd = transform.position;
        parabolaStart = parabolaEnd + transform.right * shift + transform.forward * forward;
        parabolaHeight = height;
        parabolaTime = time;
        parabolaTimer = 0;
    }

    public void SetAbsorbDis(float distance)
    {
        absorbDis = distance;
        isAbsorb = true;
    }

    public void SetNeedAutoToPlayer(float delay)
    {
        autoTime = delay;
    }

    /// <summary>Whether a carrier touching it may take it: only a pickup still on the road.</summary>
    public bool OnContackTroublemaker()
    {
        return isActive && !isFlying;
    }

    void Update()
    {
        PlayerControl player = PlayerControl.Instance;
        if (player == null || !isActive)
            return;
        if (parabolaTimer < parabolaTime)
        {
            parabolaTimer += Time.deltaTime;
            float t = Mathf.Clamp01(parabolaTimer / parabolaTime);
            transform.position = Vector3.Lerp(parabolaStart, parabolaEnd, t) + Vector3.up * parabolaHeight * 4 * t * (1 - t);
            return;
        }
        if (autoTime >= 0)
        {
            autoTime -= Time.deltaTime;
            if (autoTime < 0)
                isFlying = true;
        }
        float distance = Vector3.Distance(transform.position, player.trans.position);
        if ((isAbsorb && distance <= absorbDis) || (player.character.isMagnet && distance <= player.character.magnetDis))
            isFlying = true;
        if (isFlying)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.trans.position, flySpeed * Time.deltaTime);
            if (Vector3.Distance(transform.position, player.trans.position) < 0.5f)
                Collect();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isActive && other.GetComponent<PlayerControl>() != null)
            Collect();
    }

    private void Collect()
    {
        isActive = false;
        UGameDataManager.addVal(GameData.PickUp_Id, 1);
        DataController.AddCoin(1);
        DynamicData.RunScore += score * PlayerControl.Instance.GetRunScoreMultiple();
        UResourceManager.ReSpawn(gameObject);
    }
}
