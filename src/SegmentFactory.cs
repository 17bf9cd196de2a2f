using System.Collections.Generic;
using RoadChunkGenerator;

/// <summary>
/// The stored type numbers of segment data: 0 a segment, 1 one of its tracks, 2 one of its items.
/// </summary>
public class SegmentFactory : IDataSerializableFactory
{
    private static SegmentFactory factory = new SegmentFactory();
    public static SegmentFactory Instance
    {
        get { return factory; }
    }

    public int GetSerializableType(IDataSerializable data)
    {
        if (data is SegmentItem)
            return 2;
        return data is SegmentTrack ? 1 : 0;
    }

    public IDataSerializable GetInstance(int type)
    {
        if (type == 1)
            return new SegmentTrack();
        if (type == 2)
            return new SegmentItem();
        return new Segment();
    }

    public Dictionary<int, string> GetTypes()
    {
        Dictionary<int, string> dict = new Dictionary<int, string>();
        dict[0] = "Segment";
        dict[1] = "SegmentTrack";
        dict[2] = "SegmentItem";
        return dict;
    }
}
