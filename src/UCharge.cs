/// <summary>
/// 计费点：价格（元）、描述、是否礼包
/// </summary>
public class UCharge
{
    public int chargeId;
    /// <summary>
    /// money is a float, so prices can include fractions.
    /// </summary>
    public float money;
    public string desc;
    public bool isGift;
}
