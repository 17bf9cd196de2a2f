/// <summary>
/// Four placement choices; an unassigned ThrowMode field defaults to 指定, the first value.
/// </summary>
public enum ThrowMode
{
	指定,
	随机,
	与主角同道,
	与主角不同道
}
