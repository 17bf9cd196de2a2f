/// <summary>
/// 日志中的付费/消费原因
/// </summary>
public enum UPayReason
{
    无 = 0,
    购买物品 = 1,
}
