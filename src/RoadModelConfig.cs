/*
 * Turns one Segment into scene objects in a single pass. The root's Ground is reused if present,
 * and it takes the road settings and items plus one spline and one chunk-info array per track.
 * Each track becomes an object at model's origin, with its points as node children in local space
 * and a collider piece between each pair of consecutive points. A second call overwrites the
 * Ground's arrays but adds fresh track objects under model.
 */
using RoadChunkGenerator;
using UnityEngine;

/// <summary>
/// Builds a road from segment data: a Ground on the root holding the segment's items, and under
/// the model holder one "track{n}" object per path, a Spline over its point objects with a piece
/// of ground (a collider on the Ground layer, three lanes wide) between each two points.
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
        // Both arrays are sized to the track count, so entry i matches segment.tracks[i]; with no
        // tracks both stay empty.
        ground.trackNodes = new Spline[segment.tracks.Length];
        ground.trackChunks = new TrackChunkInfo[segment.tracks.Length][];
        ground.items = segment.items;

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
                // A piece joins points j-1 and j, so n points give n-1 pieces; width is three
                // times roadWidth, e.g. 2.5 gives 7.5.
                if (j > 0)
                    AddGroundPiece(trackTrans, track.points[j - 1], track.points[j], segment.roadWidth * 3, i + 1);
            }
            ground.trackNodes[i] = spline;

            ground.trackChunks[i] = new TrackChunkInfo[track.chunkIds.Length];
            for (int j = 0; j < track.chunkIds.Length; j++)
            {
                ground.trackChunks[i][j] = new TrackChunkInfo { id = track.chunkIds[j], runType = (TrackChunk.TypeRun)track.chunkRunTypes[j] };
            }
        }
    }

    private static void AddGroundPiece(Transform track, Vector3 from, Vector3 to, float width, int pathId)
    {
        GameObject piece = new GameObject("piece");
        piece.layer = LayerMask.NameToLayer("Ground");
        piece.transform.parent = track;
        // The piece sits at the midpoint facing from toward to, so the box depth spans the gap
        // exactly; center -0.5 with height 1 puts its top face through both points.
        piece.transform.localPosition = (from + to) / 2;
        piece.transform.localRotation = Quaternion.LookRotation(to - from);
        BoxCollider box = piece.AddComponent<BoxCollider>();
        box.center = new Vector3(0, -0.5f, 0);
        box.size = new Vector3(width, 1, Vector3.Distance(from, to));
        piece.AddComponent<BuildPathSelect>().pathId = pathId;
    }
}
