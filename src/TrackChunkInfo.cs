/// <summary>
/// A marker on a road's track: from waypoint id on, the run type changes; used once per run.
/// </summary>
public class TrackChunkInfo
{
    public int id;
    public bool isUsed;
    public TrackChunk.TypeRun runType = TrackChunk.TypeRun.Default;
}
