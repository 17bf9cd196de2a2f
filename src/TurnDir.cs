/// <summary>
/// Three path directions, with None as the zero default value.
/// </summary>
public enum TurnDir
{
	None,
	Left,
	Right
}
