/*
 * Builds a compact level summary from a full level message and a star count, and keeps the full
 * message for later use.
 */
using System.Collections.Generic;

public class ModelLevelSimpleMessage
{

    #region Params
        public int id;

        public string iconSpriteName;

        public int starNumber;

        public string target;

        public int physicalConsumption;

        public List<Item> Gift_Package_Reward;

        public bool isOpen;

        public ModelLevelMessage Full_Message;
    #endregion

    public ModelLevelSimpleMessage(ModelLevelMessage message, int starNum)
    {
        id = message.levelID;
        iconSpriteName = message.iconSpriteName;
        starNumber = starNum;
        // The target text depends on the star count passed in, not on the message alone.
        target = message.getTargetDescription(starNum);
        physicalConsumption = message.physicalConsumption;
        Gift_Package_Reward = message.getGiftPackageReward();
        Full_Message = message;
        // A level counts as open when its id is at or below the next challenge level.
        isOpen = ModelLevelCompleteManager.instance.NextChallengeLevel() >= id;
    }
}
