/// <summary>
/// 付费按钮的用途，价格为零时决定按钮上的免费字样
/// </summary>
public enum TypeButtonPay
{
    /// <summary>
    /// None comes first, so a default or unset value is None.
    /// </summary>
    None,
    Unlock,
    Upgrade,
    Reborn,
    QuickReborn,
    QuickUpgrade,
    OneKey,
    Buy,
}
