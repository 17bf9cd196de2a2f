/// <summary>
/// How a broken-line animation step plays: once at its turning point, or for as long as it lasts.
/// </summary>
public enum BrokenLineType
{
    折点触发,
    持续性,
}
