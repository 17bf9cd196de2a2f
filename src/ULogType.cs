/// <summary>
/// 日志类型，从 1 开始，对应服务器下发的日志开关的位置
/// </summary>
internal enum ULogType
{
    计费日志 = 1,
    消费日志 = 2,
    死亡日志 = 3,
    页面跳转日志 = 4,
}
