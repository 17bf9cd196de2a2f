/*
 * Declares what the game must provide for the SDK layer, reached through one static instance. It
 * covers opening levels and reading level progress, item counts and levels, and item names. It
 * also declares a confirm dialog for currency purchases that reports its answer through a
 * callback.
 */
using System;

/// <summary>
/// SDK 读写游戏数据的接口：关卡、物品数量与等级、物品名字、货币购买的二次确认。由游戏创建实现并登记为 Instance
/// </summary>
public abstract class UDataSupport
{
    /// <summary>
    /// Null until a subclass instance is assigned.
    /// </summary>
    public static UDataSupport Instance;

    public abstract void OpenLevel(int levelTo);
    public abstract int PassedGameLevel { get; }
    public abstract int CurrentGameLevel { get; }
    public abstract bool IsGaming { get; }
    public abstract string GetPakcageData();
    public abstract int GetItemLevel(int itemId);
    public abstract void UpgradeItemLevel(int itemId, int levelUp);
    public abstract int GetItemCount(int itemId);
    public abstract void AddItemCount(int itemId, int count);
    public abstract bool UseItemCount(int itemId, int count);
    public abstract string GetItemName(int itemId);
    public abstract void ShowCurrencyConfirmDialog(int itemId, int count, int chargeId, float priceInRMB, string tip, Action<bool> callback);
}
