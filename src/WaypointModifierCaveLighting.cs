/*
 * Colors a track chunk's waypoints as a cave with spaced lights. The first waypoint, and each
 * waypoint more than lightsDistance past the last lit one, gets lightColor on both track and
 * sidewall; all others get noLightColor.
 */
using UnityEngine;

public class WaypointModifierCaveLighting : WaypointModifier
{
    [DataSerializable]
    public float lightsDistance = 20;
    [DataSerializable]
    public Color32 lightColor = Color.white;
    [DataSerializable]
    public Color32 noLightColor = Color.gray;

    public WaypointModifierCaveLighting() : base(WaypointModifierType.CaveLighting)
    {
    }

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);
        dataSerializer.Serialize("lightsDistance", ref lightsDistance);
        dataSerializer.Serialize("lightColor", ref lightColor);
        dataSerializer.Serialize("noLightColor", ref noLightColor);
    }

    protected override void Modify(TrackChunk chunk, TrackWaypoint[] waypoints)
    {
        // With fewer than two waypoints, no colors are changed.
        if (waypoints.Length < 2)
            return;
        float lastLightDistance = 0;
        float thisDistance = waypoints[1].trackDistanceAbsolute - waypoints[0].trackDistanceAbsolute;
        waypoints[0].sidewallColor = lightColor;
        waypoints[0].trackColor = lightColor;
        for (int i = 1; i < waypoints.Length; ++i)
        {
            // thisDistance is waypoint i's absolute distance minus the first waypoint's, and the
            // test is strict. Example with spacing 10 and lightsDistance 20: distances 10 and 20
            // stay dark, 30 is lit, then 40 and 50 stay dark and 60 is lit.
            if (thisDistance > lastLightDistance + lightsDistance)
            {
                waypoints[i].sidewallColor = lightColor;
                waypoints[i].trackColor = lightColor;
                lastLightDistance = thisDistance;
            }
            else
            {
                waypoints[i].sidewallColor = noLightColor;
                waypoints[i].trackColor = noLightColor;
            }
            // The next step is added only while a next waypoint exists, which keeps i + 1 inside
            // the array.
            if (i + 1 < waypoints.Length)
                thisDistance += waypoints[i + 1].trackDistanceAbsolute - waypoints[i].trackDistanceAbsolute;
        }
       
    }
}
