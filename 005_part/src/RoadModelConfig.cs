using RoadChunkGenerator;
using UnityEngine;

/// <summary>
/// Builds a road from segment data: a Ground on the root, and under the model holder one
/// "track{n}" object per path, a Spline over its point objects.
/// </summary>
public static class RoadModelConfig
{
    public static void CreateChunkFromSegmentGenerators(Segment segment, Transform root, Transform model)
    {
        Ground ground = root.GetComponent<Ground>();
        if (ground == null)
            ground = root.gameObject.AddComponent<Ground>();
        ground.roadID = segment.roadID;
        ground.roadWidth = segment.roadWidth;
        ground.moveSpeed = segment.moveSpeed;
        ground.pipeMoveSpeed = segment.pipeMoveSpeed;
        ground.trackNodes = new Spline[segment.tracks.Length];
        ground.trackChunks = new TrackChunkInfo[segment.tracks.Length][];

        for (int i = 0; i < segment.tracks.Length; i++)
        {
            SegmentTrack track = segment.tracks[i];
            Transform trackTrans = new GameObject("track" + (i + 1)).transform;
            trackTrans.parent = model;
            trackTrans.localPosition = Vector3.zero;
            trackTrans.localRotation = Quaternion.identity;

            Spline spline = trackTrans.gameObject.AddComponent<Spline>();
            spline.nodes = new Transform[track.points.Length];
            for (int j = 0; j < track.points.Length; j++)
            {
                spline.nodes[j] = new GameObject("node" + j).transform;
                spline.nodes[j].parent = trackTrans;
                spline.nodes[j].localPosition = track.points[j];
            }
            ground.trackNodes[i] = spline;

            ground.trackChunks[i] = new TrackChunkInfo[track.chunkIds.Length];
            for (int j = 0; j < track.chunkIds.Length; j++)
            {
                ground.trackChunks[i][j] = new TrackChunkInfo { id = track.chunkIds[j], runType = (TrackChunk.TypeRun)track.chunkRunTypes[j] };
            }
        }
    }
}
