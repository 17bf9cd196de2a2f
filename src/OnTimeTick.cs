/// <summary>
/// 计时器回调：loopTimes 为已触发的次数，isDone 为计时是否结束
/// </summary>
public delegate void OnTimeTick(int loopTimes, bool isDone);
