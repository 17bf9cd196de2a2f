using UnityEngine;

namespace RoadChunkGenerator
{
    /// <summary>
    /// One path of a segment: its points in the segment's space, and where its run type changes
    /// (from waypoint chunkIds[i] on, chunkRunTypes[i]).
    /// </summary>
    public class SegmentTrack : IDataSerializable
    {
        [DataSerializable]
        public Vector3[] points = new Vector3[0];
        [DataSerializable]
        public int[] chunkIds = new int[0];
        [DataSerializable]
        public int[] chunkRunTypes = new int[0];

        public void Serialize(DataSerializer dataSerializer)
        {
            dataSerializer.Serialize("points", ref points);
            dataSerializer.Serialize("chunkIds", ref chunkIds);
            dataSerializer.Serialize("chunkRunTypes", ref chunkRunTypes);
        }
    }
}
