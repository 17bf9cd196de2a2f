/// <summary>
/// 倒计时的显示格式：时:分:秒、分:秒，其余为总秒数
/// </summary>
public enum TypeTimer
{
    Hours_Minuts_Seconds,
    Minuts_Seconds,
    Seconds,
}
