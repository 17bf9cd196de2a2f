using UnityEngine;

/// <summary>
/// What the player carries along: the role's model, the pet in PetContainer, the mount, the shadow
/// and the blood. Pet and mount ids count from 0 (pet 50, mount 8001); -1 is none.
/// </summary>
public class ShipsControl : MonoBehaviour
{
    public Healthy healthy;
    public string shadowObjName = "shadow";
    [HideInInspector]
    public GameObject shadowObj;
    public GameObject PetContainer;
    [System.NonSerialized]
    public GameObject Pet;
    [System.NonSerialized]
    public GameObject Driver;
    [HideInInspector]
    public PetModelController petModelCtrl;
    [HideInInspector]
    public DriverModelController driverModelCtrl;
    [HideInInspector]
    public int roleId;
    [HideInInspector]
    public int petId = -1;
    [HideInInspector]
    public int driverId = -1;

    public bool isHaveDriver
    {
        get { return Driver != null && Driver.activeSelf; }
    }

    /// <summary>
    /// Takes the role's model on, then the pet and mount chosen in the game data.
    /// </summary>
    public void Init(GameObject role, int roleId)
    {
        this.roleId = roleId;
        SetRole(role);
        petId = UGameDataManager.getVali(GameData.Pet_Id) - (int)ItemIDCustom.Pet;
        driverId = UGameDataManager.getVali(GameData.Driver_Id) - (int)ItemIDCustom.Mount;
        createPet();
        createDriver();
        InitSkillPrefab();
    }

    private void SetRole(GameObject role)
    {
        role.transform.parent = transform;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.identity;
        role.SetActive(true);
        GetComponent<CharacterControl>().characterModelCtrl = role.GetComponent<PlayerModelController>();
    }

    /// <summary>Another role takes over the run: its model replaces the one carried.</summary>
    public void Relay(int roleId)
    {
        CharacterControl ctrl = GetComponent<CharacterControl>();
        ModelInfoItem info = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role1).loadModle(roleId);
        if (info.modelObj == null)
            return;
        Destroy(ctrl.characterModelCtrl.gameObject);
        this.roleId = roleId - (int)ItemIDCustom.Role1;
        SetRole(info.modelObj);
        ctrl.characterModelCtrl.InitFromUI(this.roleId);
    }

    public int GetWeaponId()
    {
        return Mathf.Max(0, UGameDataManager.getVali(GameData.Weapon_Id));
    }

    public void createPet()
    {
        if (Pet != null)
            Destroy(Pet);
        Pet = null;
        petModelCtrl = null;
        if (petId < 0)
            return;
        Pet = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Pet).loadModle(petId + (int)ItemIDCustom.Pet).modelObj;
        if (Pet == null)
            return;
        Pet.transform.parent = PetContainer.transform;
        Pet.transform.localPosition = Vector3.zero;
        Pet.transform.localRotation = Quaternion.identity;
        petModelCtrl = Pet.GetComponent<PetModelController>();
        petModelCtrl.InitFromUI(petId);
    }

    public void createDriver()
    {
        if (Driver != null)
            Destroy(Driver);
        Driver = null;
        driverModelCtrl = null;
        if (driverId < 0)
            return;
        Driver = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Mount).loadModle(driverId + (int)ItemIDCustom.Mount).modelObj;
        if (Driver == null)
            return;
        Driver.transform.parent = transform;
        Driver.transform.localPosition = Vector3.zero;
        Driver.transform.localRotation = Quaternion.identity;
        driverModelCtrl = Driver.GetComponent<DriverModelController>();
        driverModelCtrl.InitFromUI(driverId);
    }

    public void InitSkillPrefab()
    {
        SkillManager.Instance.InitSkillPrefab(roleId, petId, driverId, isHaveDriver);
    }

    /// <summary>The mount is broken: it goes, and the role runs on foot.</summary>
    public void HideDriver()
    {
        if (Driver != null)
            Driver.SetActive(false);
    }

    public void OpenningHideDriver()
    {
        HideDriver();
    }

    public void OpenningShowDriver()
    {
        if (Driver != null)
            Driver.SetActive(true);
    }

    public void hideShadow()
    {
        if (shadowObj != null)
            shadowObj.SetActive(false);
    }

    public void showShadow()
    {
        if (shadowObj != null)
            shadowObj.SetActive(true);
    }
}
