/// <summary>
/// 一个物品一次付费的价格：金币、钻石或人民币（计费点），以及付费后得到什么
/// </summary>
public class UPayItem
{
    public int itemId;
    public int count;
    public UDealPayReason reason;
    public int priceInCoin;
    public int priceInDiamond;
    /// <summary>
    /// Taken from the money of the matching charge, and 0 when chargeId is not positive.
    /// </summary>
    public float priceInRMB;
    public int chargeId;

    /// <summary>
    /// 发放付费所得：升级加 count 级，一键满级升到最大等级（count 为最大等级），其余加 count 个
    /// </summary>
    internal void GiveReward()
    {
        // The level reasons, including isMaxLevel, raise the level by count. BuyRole, IsNotGet and
        // 购买 add count items instead. For a price that upgrades to the top level, count comes from
        // the matching config row.
        switch (reason)
        {
            case UDealPayReason.升级:
            case UDealPayReason.isMaxLevel:
            case UDealPayReason.一键满级:
                UInnerDataManager.UpgradeItemLevel(itemId, count);
                break;
            default:
                UInnerDataManager.ChangeItemCount(itemId, count);
                break;
        }
    }
}
