using System.Collections.Generic;

/// <summary>
/// A level of the level table as the level map shows it: its number, icon, the target of its next
/// star, what entering costs and the rewards of its stars.
/// </summary>
public class ModelLevelMessage
{
    public int levelID;
    public string iconSpriteName;
    public int physicalConsumption;
    private UDataLevelConfig data;

    public ModelLevelMessage(UDataLevelConfig data)
    {
        this.data = data;
        levelID = data.level;
        iconSpriteName = data.name;
    }

    /// <summary>The count the next star needs, after star stars are earned; the last one once all are.</summary>
    public string getTargetDescription(int star)
    {
        List<int> conditions = DataManagerLevel.getStarCondition(data);
        return conditions[System.Math.Min(star, conditions.Count - 1)].ToString();
    }

    public List<Item> getGiftPackageReward()
    {
        List<Item> rewards = new List<Item>();
        foreach (UDataItem item in DataManagerLevel.getStarReward(data))
            rewards.Add(new Item { itemId = item.id, Count = item.value });
        return rewards;
    }
}
