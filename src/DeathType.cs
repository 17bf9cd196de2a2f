/// <summary>
/// How the player died: on the ground or by falling off the road.
/// </summary>
public enum DeathType
{
    普通陆地死亡,
    掉落死亡,
}
