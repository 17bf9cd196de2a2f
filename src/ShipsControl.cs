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
        petId = Mathf.Max(-1, UGameDataManager.getVali(GameData.Pet_Id) - (int)ItemIDCustom.Pet);
        driverId = Mathf.Max(-1, UGameDataManager.getVali(GameData.Driver_Id) - (int)ItemIDCustom.Mount);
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
        Pet = Carry(Pet, ItemIDCustom.Pet, petId, PetContainer.transform);
        petModelCtrl = Pet == null ? null : Pet.GetComponent<PetModelController>();
        if (petModelCtrl != null)
            petModelCtrl.InitFromUI(petId);
    }

    public void createDriver()
    {
        Driver = Carry(Driver, ItemIDCustom.Mount, driverId, transform);
        driverModelCtrl = Driver == null ? null : Driver.GetComponent<DriverModelController>();
        if (driverModelCtrl != null)
        {
            driverModelCtrl.InitFromUI(driverId);
            // the mount's blood is its fuel
            GetComponent<PlayerControl>().initHealthDriver(UDataManager.GetValueById<UDataMountConfig>(driverId + (int)ItemIDCustom.Mount).gasoline);
        }
    }

    /// <summary>Replaces the model carried with the model of kind's item id (none for id -1), under parent.</summary>
    private GameObject Carry(GameObject old, ItemIDCustom kind, int id, Transform parent)
    {
        if (old != null)
            Destroy(old);
        if (id < 0)
            return null;
        GameObject model = GameModelHelper.getGameModelHelperByItemIDStart(kind).loadModle(id + (int)kind).modelObj;
        if (model != null)
        {
            model.transform.parent = parent;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
        }
        return model;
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
