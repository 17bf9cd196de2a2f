using System;
using System.Collections.Generic;

/// <summary>
/// The game's side of the SDK data interface: levels, item counts and levels and names come from
/// DataManager and the tables. Made at start (SDKSupport holds it) and registered as the instance.
/// </summary>
public class DataSuport : UDataSupport
{
    /// <summary>
    /// Shows the currency confirm dialog with the tip and answers whether the player confirmed.
    /// </summary>
    public delegate void callback_confirm(string tip, Action<bool> result);

    public callback_confirm callback;

    /// <summary>
    /// The level to play next, saved when a level is cleared; levels below it are passed.
    /// </summary>
    public const string c_keyCurLevel = "KaiJiaCurLevelId";

    public DataSuport()
    {
        Instance = this;
    }

    public override void OpenLevel(int levelTo)
    {
        if (levelTo > UPlayerUtils.GetInt(c_keyCurLevel, 1))
            UPlayerUtils.Save(c_keyCurLevel, levelTo);
    }

    public override int PassedGameLevel
    {
        get { return UPlayerUtils.GetInt(c_keyCurLevel, 1) - 1; }
    }

    public override int CurrentGameLevel
    {
        get { return UGameDataManager.getVali(GameData.GameLevel_Id); }
    }

    public override bool IsGaming
    {
        get { return GameHelper.isGame; }
    }

    /// <summary>
    /// Every item of the item table as id_count_level, comma separated.
    /// </summary>
    public override string GetPakcageData()
    {
        List<string> items = new List<string>();
        foreach (UDataItem item in UDataManager.Find<UDataItem>())
        {
            items.Add(item.id + "_" + DataManager.getCount(item.id) + "_" + DataManager.getLevel(item.id));
        }
        return string.Join(",", items.ToArray());
    }

    public override int GetItemLevel(int itemId)
    {
        return DataManager.getLevel(itemId);
    }

    /// <summary>
    /// Raises the item's level; a mount's and a wing's stats, which their tables read, rise by the
    /// levels gained.
    /// </summary>
    public override void UpgradeItemLevel(int itemId, int levelUp)
    {
        int gained = -DataManager.getLevel(itemId);
        DataManager.addLevel(itemId, levelUp);
        gained += DataManager.getLevel(itemId);
        UDataMountConfig mount = DataManagerMount.getDataByID(itemId);
        if (mount != null)
        {
            mount.addProperty(DataManagerMount.TypeProperty.MountHPLevel, gained);
            mount.addProperty(DataManagerMount.TypeProperty.MountAttackLevel, gained);
            mount.addProperty(DataManagerMount.TypeProperty.MountDefenseLevel, gained);
        }
        UDataWingsConfig wing = DataManagerWing.getDataByID(itemId);
        if (wing != null)
        {
            wing.addHP(gained * wing.hpInc);
            wing.addAttack(gained * wing.attackInc);
            wing.addDefense(gained * wing.deftendInc);
        }
    }

    public override int GetItemCount(int itemId)
    {
        return DataManager.getCount(itemId);
    }

    public override void AddItemCount(int itemId, int count)
    {
        DataManager.addCount(itemId, count);
    }

    /// <summary>
    /// Takes count away only when that many are there.
    /// </summary>
    public override bool UseItemCount(int itemId, int count)
    {
        if (DataManager.getCount(itemId) < count)
            return false;
        DataManager.addCount(itemId, -count);
        return true;
    }

    public override string GetItemName(int itemId)
    {
        UDataItem item = DataManagerItem.getDataByID(itemId);
        return item == null ? "" : item.name;
    }

    /// <summary>
    /// Asks through the confirm callback SDKSupport.initSDK set; without one the purchase goes on.
    /// </summary>
    public override void ShowCurrencyConfirmDialog(int itemId, int count, int chargeId, float priceInRMB, string tip, Action<bool> result)
    {
        if (callback != null)
            callback(tip, result);
        else
            result(true);
    }
}
