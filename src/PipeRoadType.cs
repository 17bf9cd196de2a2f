/// <summary>
/// The shape of a pipe road: a closed pipe, half open or open.
/// </summary>
public enum PipeRoadType
{
    Pipe,
    HalfOpen,
    Open,
}
