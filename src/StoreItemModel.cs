public class StoreItemModel
{
    /// <summary>
    /// 是否处于折扣
    /// </summary>
    public bool  discounts;
    public string desc;

    
    string _iconConfirm;
    /// <summary>
    /// 二次确定时图片 的名称
    /// </summary>
    public string iconConfirm
    {
        get
        {
            // Null means not yet fetched, so a null result from the store manager is looked up
            // again on every read.
            if (_iconConfirm == null)
            {
                // Reads StoreManager.instance on first access, so this throws if the manager does
                // not exist yet.
                _iconConfirm = StoreManager.instance.getStoreConfirmByItemID(itemId);
            }
            return _iconConfirm;
        }
    }
	/// <summary>
	/// 商品的图片 名称
	/// </summary>
	public string iconName = "";
	/// <summary>
	/// 商品价格
	/// </summary>
	public string price = "";
	/// <summary>
	/// 商品数量
	/// </summary>
	public int count = 100;
	/// <summary>
	/// 商品ID
	/// </summary>
	public int itemId = 1;
    /// <summary>
    /// 是否是钓鱼竹竿类型
    /// </summary>
    public bool fish = false;
	/// <summary>
	/// 是否需要二次确认
	/// </summary>
	public bool  isConfirm = false;
}



public class ConfimPay
{
    
}
