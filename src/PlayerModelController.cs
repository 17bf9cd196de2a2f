using UnityEngine;

/// <summary>
/// A role's model: its animator, its wings with their normal and big effects, and its weapons
/// (weapons[i] for weapon id i) with the weapon effect.
/// </summary>
public class PlayerModelController : MonoBehaviour
{
    public AnimatorControl aniControl;
    public GameObject wing;
    public GameObject wingNormalEffect;
    public GameObject wingBigEffect;
    public GameObject weaponEffect;
    public GameObject[] weapons = new GameObject[0];
    [HideInInspector]
    public int roleId;

    /// <summary>Which one this is; binds the animator of the model now inside.</summary>
    public void InitFromUI(int roleId)
    {
        this.roleId = roleId;
        aniControl = GetComponentInChildren<AnimatorControl>();
    }

    public void OnAnimatorPlay(object obj, AnimatorEventType eventType, int param = 0)
    {
        aniControl.Play(eventType, param);
    }

    public void playSelectRoleAni(int aniId)
    {
        aniControl.playSelectRoleAni(aniId);
    }

    /// <summary>The run animation that fits the weapon held: weapon id + 1.</summary>
    public int GetRunType()
    {
        return Mathf.Max(0, UGameDataManager.getVali(GameData.Weapon_Id)) + 1;
    }

    public void SetSpeed(float speed)
    {
        aniControl.Speed = speed;
    }

    public void ShowWing(bool isShow)
    {
        wing.SetActive(isShow);
    }

    public void ShowWingNormalEffect()
    {
        wingNormalEffect.SetActive(true);
        wingBigEffect.SetActive(false);
    }

    public void ShowWingBigEffect()
    {
        wingNormalEffect.SetActive(false);
        wingBigEffect.SetActive(true);
    }

    public void PlayWingShowAni(int equipId)
    {
        ShowWing(true);
        ShowWingBigEffect();
        aniControl.Play(AnimatorEventType.WeaponSelect, equipId);
    }

    /// <summary>Holds the weapon chosen in the game data.</summary>
    public void PutOnEquipInGame(bool isGame)
    {
        PutOnEquipInGame(Mathf.Max(0, UGameDataManager.getVali(GameData.Weapon_Id)), isGame);
    }

    public void PutOnEquipInGame(int weaponId, bool isGame = true)
    {
        for (int i = 0; i < weapons.Length; i++)
            weapons[i].SetActive(i == weaponId);
    }

    public void PlayWeaponStand(int weaponId)
    {
        aniControl.Play(AnimatorEventType.WeaponSelectStand, weaponId);
    }

    public void PlayWeaponEffectInGame(int weaponId)
    {
        weaponEffect.SetActive(true);
    }

    public void HideWeaponEffectInGame()
    {
        weaponEffect.SetActive(false);
    }
}
