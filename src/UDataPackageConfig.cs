/// <summary>
/// Table row for a gift package: the items it holds (id_level, comma separated), how many buys own it, and whether owning every item (at its level) counts as a buy.
/// </summary>
public class UDataPackageConfig : UDataBase
{
    /// 属性名： 物品列表
    public const string items_物品列表 = "items";
    /// 属性名： 拥有全部物品算购买
    public const string buyItemCount_拥有全部物品算购买 = "buyItemCount";
    /// 属性名： 检查物品等级
    public const string buyItemLevel_检查物品等级 = "buyItemLevel";
    /// 属性名： 购买次数
    public const string buyCount_购买次数 = "buyCount";

    /// 物品列表
    private string _items;
    /// 拥有全部物品算购买
    private bool _buyItemCount;
    /// 检查物品等级
    private bool _buyItemLevel;
    /// 购买次数
    private int _buyCount;

    /// @return 物品列表
    public string items { get => _items; set => _items = value; }
    /// @return 拥有全部物品算购买
    public bool buyItemCount { get => _buyItemCount; set => _buyItemCount = value; }
    /// @return 检查物品等级
    public bool buyItemLevel { get => _buyItemLevel; set => _buyItemLevel = value; }
    /// @return 购买次数
    public int buyCount { get => _buyCount; set => _buyCount = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(items_物品列表, items);
        AddValue(buyItemCount_拥有全部物品算购买, buyItemCount.ToString());
        AddValue(buyItemLevel_检查物品等级, buyItemLevel.ToString());
        AddValue(buyCount_购买次数, buyCount.ToString());
    }
}
