using UnityEngine;

namespace RoadChunkGenerator
{
    /// <summary>
    /// A thing a segment puts on its road when laid: the pooled object (group and key of the
    /// resource pool) and where it stands in the segment's space.
    /// </summary>
    public class SegmentItem : IDataSerializable
    {
        [DataSerializable]
        public string group;
        [DataSerializable]
        public string key;
        [DataSerializable]
        public Vector3 position;

        public void Serialize(DataSerializer dataSerializer)
        {
            dataSerializer.Serialize("group", ref group);
            dataSerializer.Serialize("key", ref key);
            dataSerializer.Serialize("position", ref position);
        }
    }
}
