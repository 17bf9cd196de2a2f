/// <summary>
/// 缓存池加载进度的回调频率
/// </summary>
public enum UResourceCallbackType
{
    每帧结束回调,
    每次加载回调
}
