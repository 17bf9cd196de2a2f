/// <summary>
/// 货币的物品ID，与 ItemIDCustom 相同
/// </summary>
public enum EItemID
{
    Diamond = ItemIDCustom.Diamond,
    Coin = ItemIDCustom.Coin,
}
