/// <summary>
/// 语音文件的偏移数值（每一个管理的模块对应一个数值）
/// </summary>
public class SpeakSystemOffset
{
    /// <summary>
    /// 游戏系统
    /// </summary>
    public const int c_offsetGame = 0;

    /// <summary>
    /// UIMap系统
    /// </summary>
    public const int c_offsetUIMap = 1001;


}
