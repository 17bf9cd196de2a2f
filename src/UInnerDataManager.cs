/*
 * Static facade over the UDataSupport singleton: every member forwards to UDataSupport.Instance,
 * covering level progress, whether a game is running, package data, and per-item level, count and
 * name. Callers never touch UDataSupport directly, so that instance must exist before any member
 * here is used.
 */
using UnityEngine;
using UnityEngine.UI;

static class UInnerDataManager
{
    public static void OpenLevel(int levelTo)
    {
        UDataSupport.Instance.OpenLevel(levelTo);
    }
    /// <summary>
    /// Returns the passed level, not the current one; CurrentLevel reads CurrentGameLevel
    /// separately.
    /// </summary>
    public static int MaxLevel
    {
        get { return UDataSupport.Instance.PassedGameLevel; }
    }

    public static int CurrentLevel
    {
        get { return UDataSupport.Instance.CurrentGameLevel; }
    }

    public static bool IsGaming
    {
        get { return UDataSupport.Instance.IsGaming; }
    }

    public static string PakcageData
    {
        get { return UDataSupport.Instance.GetPakcageData(); }
    }
    public static int GetItemLevel(int itemId)
    {
        return UDataSupport.Instance.GetItemLevel(itemId);
    }

    public static void UpgradeItemLevel(int itemId, int levelUp)
    {
        UDataSupport.Instance.UpgradeItemLevel(itemId, levelUp);
    }

    public static int GetItemCount(int itemId)
    {
        return UDataSupport.Instance.GetItemCount(itemId);
    }

    /// <summary>
    /// Non-negative changes, zero included, are added and always report true; negative ones are
    /// negated and spent via UseItemCount, whose result is returned, e.g. -3 tries to use 3 items.
    /// </summary>
    public static bool ChangeItemCount(int itemId, int changedCount)
    {
        if (changedCount >= 0)
        {
            UDataSupport.Instance.AddItemCount(itemId, changedCount);
            return true;
        }
        else
        {
            return UDataSupport.Instance.UseItemCount(itemId, -changedCount);
        }
    }

    public static string GetItemName(int itemId)
    {
        return UDataSupport.Instance.GetItemName(itemId);
    }
}
