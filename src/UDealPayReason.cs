/// <summary>
/// 付费原因：购买（解锁）物品、升级、升到最大等级
/// </summary>
public enum UDealPayReason
{
    BuyRole,
    IsNotGet,
    isMaxLevel,
    购买,
    升级,
    一键满级,
}
