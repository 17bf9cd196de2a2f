/// <summary>
/// How an obstacle part is set off: when the player comes within its distance, or by a trigger.
/// </summary>
public enum ActiveType
{
    距离激活,
    触发器激活,
}
