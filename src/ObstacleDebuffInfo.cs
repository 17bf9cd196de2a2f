/// <summary>
/// A debuff an obstacle puts on a runner, for time seconds.
/// </summary>
[System.Serializable]
public class ObstacleDebuffInfo
{
    public bool isDebuff;
    public float time;
    private CharacterControl character;

    public void Init(bool isDebuff)
    {
        this.isDebuff = isDebuff;
        time = 0;
    }

    public void SetCharacterControl(CharacterControl character)
    {
        this.character = character;
    }

    public void Update(float deltaTime)
    {
        if (!isDebuff)
            return;
        time -= deltaTime;
        if (time <= 0)
            Init(false);
    }
}
