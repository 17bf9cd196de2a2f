/// <summary>
/// 付费结果码；计费成功与 SDK 回调 handleResult 的成功码相同
/// </summary>
public enum UPayResultCode
{
    计费失败 = 0,
    计费成功 = 1,
    计费中 = 2,
    配置未找到 = 3,
}
