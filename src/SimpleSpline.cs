/// <summary>
/// Three separate option sets for the spline; each defaults to its first member: NODE, AUTO or
/// ONCE.
/// </summary>
public enum eOrientationMode
{
	NODE,
	TANGENT
}

public enum eEndPointsMode
{
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}

public enum eWrapMode
{
	ONCE,
	LOOP
}
