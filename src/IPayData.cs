/// <summary>
/// 可购买的数据项
/// </summary>
public interface IPayData
{
}
