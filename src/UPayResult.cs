/// <summary>
/// 付费结果
/// </summary>
public class UPayResult
{
    public UPayResultCode code;
    public string message;
}
