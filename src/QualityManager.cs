/// <summary>
/// The graphics quality the game runs at: low quality trims pooled copies and effects.
/// </summary>
public static class QualityManager
{
    public static bool isLow = false;
}
