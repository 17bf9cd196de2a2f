/// <summary>
/// Holds a failed challenge's display data: the passed result number becomes targetPoint, while
/// name and level type are copied from the level config.
/// </summary>
public class  ChallengeFailedResultMessage
{

    #region Params
        public int targetPoint;

        public string spriteName;

        public string Unit;

        public int gameType;

        public int time;
    #endregion

    public ChallengeFailedResultMessage(UDataLevelConfig message, int resultNum)
    {
        this.targetPoint = resultNum;
        this.spriteName = message.name;
        this.Unit ="秒";
        this.gameType = message.levelType;
        this.time = 1000;
    }
}
