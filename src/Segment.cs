using RoadChunkGenerator;

/// <summary>
/// A road segment's data: its paths (tracks, one per road id from 1), the path entered on, the
/// road's width and speeds, and the things it puts on the road (items). id is the asset name it was loaded from.
/// </summary>
public class Segment : IDataSerializable
{
    public string id;
    [DataSerializable]
    public int roadID = 1;
    [DataSerializable]
    public float roadWidth = 2.5f;
    [DataSerializable]
    public float moveSpeed = 30f;
    [DataSerializable]
    public float pipeMoveSpeed = 40f;
    [DataSerializable]
    public SegmentTrack[] tracks = new SegmentTrack[0];
    [DataSerializable]
    public SegmentItem[] items = new SegmentItem[0];

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("roadID", ref roadID);
        dataSerializer.Serialize("roadWidth", ref roadWidth);
        dataSerializer.Serialize("moveSpeed", ref moveSpeed);
        dataSerializer.Serialize("pipeMoveSpeed", ref pipeMoveSpeed);
        dataSerializer.Serialize("tracks", ref tracks, SegmentFactory.Instance);
        dataSerializer.Serialize("items", ref items, SegmentFactory.Instance);
    }
}
