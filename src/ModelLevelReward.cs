/// <summary>
/// A reward the level mode gives: an item and how many.
/// </summary>
public class ModelLevelReward
{
    public int itemId;
    public int count;
}
