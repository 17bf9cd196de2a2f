/// <summary>
/// Three trigger kinds; default(TriggerType) is 普通, the member numbered zero.
/// </summary>
public enum TriggerType
{
	普通,
	上跳,
	下滑
}
