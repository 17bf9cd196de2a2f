/// <summary>
/// Each item kind gets a fixed integer ID that is set explicitly and not in declaration order, so
/// reordering members leaves their values unchanged.
/// </summary>
public enum ItemIDCustom
{
    None = 0,
    Diamond = 1,
    Coin = 2,
    Shield = 3,
    Revive = 4,
    StartFly = 8,
    Magnet = 20,
    Pet = 50,
    Role1 = 100,
    Skill = 150,
    Player = 1000,
    Weapon = 1100,
    WeaponStart = 1101,
    Resurrect = 800,
    Lottery = 801,
    VIP = 803,
    Equip_Start = 850,
    FragmentStart = 2000,//2000+
    Companion = 1400,
    Backpack = 500,
    Wing = 9001,
    Mount = 8001,
    Package = 120,
    Fish = 1200,
    重新录制 = 804,
    实物转盘消耗 = 805,
    主角 = Role1,
    model = Role1,
    PLAYER = Role1,
    item = Pet,
    PET = Pet,
    VEHICLE_DRIVER = Mount,
}

/// <summary>
/// Members take implicit values 0 to 3 in declaration order, so reordering or inserting one changes
/// the integers of those after it.
/// </summary>
public enum TypeProp
{
    开局冲刺,
    吸铁石,
    护盾,
    死亡复活,
    SPEED_UP = 开局冲刺,
    MAGNET = 吸铁石,
    SHIELD = 护盾,
    LIFE_PROP = 死亡复活,
}

/// <summary>
/// Game-wide helpers: whether a run is in progress, sprites set by name, and server parameters.
/// </summary>
public static class GameHelper
{
    /// <summary>
    /// True while a run is being played.
    /// </summary>
    public static bool isGame = false;

    public static void SetSpriteCustom(UnityEngine.UI.Image image, UnityEngine.Sprite sprite)
    {
        if (image != null)
            image.sprite = sprite;
    }

    /// <summary>
    /// A null or empty name leaves the image as it is.
    /// </summary>
    public static void SetSpriteCustom(UnityEngine.UI.Image image, string spriteName)
    {
        if (image != null && !string.IsNullOrEmpty(spriteName))
            ImageUtil.SetSprite(image, spriteName);
    }

    public static int GetIntParamNet(string key, int defaultValue)
    {
        return USDKUtils.UServerData.GetServerParamI(key, defaultValue);
    }
}
