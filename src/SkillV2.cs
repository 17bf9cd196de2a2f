/// <summary>
/// One use of a skill: its table id, the game's skill slot, how often it fires, how far it reaches,
/// how long it lasts and how hard it hits.
/// </summary>
public class SkillV2
{
    public int skillId;
    public int gameSkillID;
    public int count = 1;
    public float distance;
    public float duration;
    public float hurt;
}
