/// <summary>
/// Copies display fields from a level config for an in-level view, using the config name as both
/// the icon and the reward tween icon sprite.
/// </summary>
public class ModelLevelGameMessage
{
    #region Params
        public string iconSpriteName;

        public int[] starConditions;

        public int targetID;

        public string unit;

        public string gameRewardTweenIconSpriteName;

        public float minNumber;
        
        public int levelType;
    #endregion

    public ModelLevelGameMessage(UDataLevelConfig message)
    {
        // Only the length comes from the config's star conditions; every entry is left at zero
        // here.
        this.starConditions = new int[DataManagerLevel.getStarCondition(message).Count];
        this.iconSpriteName = message.name;
        this.targetID = message.levelTarget;
        this.unit ="秒";
        this.gameRewardTweenIconSpriteName = message.name;
        this.minNumber = message.minNumber;
        this.levelType = message.levelType;
    }

}
