/// <summary>
/// How a pickup group comes in: in place, or along a parabola.
/// </summary>
public enum SpawnGroupEffectType
{
    无,
    抛物线,
}
