/// <summary>
/// How many copies of one road segment a level pools.
/// </summary>
public class LoadMapInfo
{
    public int num = 1;
}
