using UnityEngine;

/// <summary>
/// The player's blood, full at the game's maximum health. After a hit it flashes: for the flash time no further hit counts. With no
/// blood left the player is dead.
/// </summary>
public class Healthy : MonoBehaviour
{
    public static Healthy instance;

    [HideInInspector]
    public int HealthyValue;
    private float flashTime;

    void Awake()
    {
        instance = this;
        Init();
    }

    void Update()
    {
        flashTime -= Time.deltaTime;
    }

    public void Init()
    {
        HealthyValue = BRAREDORInterface.instance.GetPlayerMaxHealth();
    }

    /// <summary>Whether a hit counts now; a counted hit starts a flash of time seconds.</summary>
    public bool HasHit(float time)
    {
        if (flashTime > 0)
            return false;
        flashTime = time;
        return true;
    }

    public void ResetFlash()
    {
        flashTime = 0;
    }

    /// <summary>Loses blood; with none left the player is dead.</summary>
    public void LostBlood(int blood)
    {
        HealthyValue = Mathf.Max(0, HealthyValue - blood);
        if (HealthyValue == 0)
            SetDead(DeathType.普通陆地死亡);
    }

    /// <summary>The player is dead: the game stops running and the death is counted toward game over.</summary>
    public void SetDead(DeathType deathType)
    {
        HealthyValue = 0;
        PlayerControl.Instance.IfDie = true;
        Master.GameState = GameState.Die;
    }

    /// <summary>Back with full blood.</summary>
    public void Resurrection()
    {
        Init();
    }

    /// <summary>A pet's revival brings back one blood.</summary>
    public void PetResurrection()
    {
        HealthyValue = 1;
    }
}
