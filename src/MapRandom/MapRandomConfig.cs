using System.Collections.Generic;

namespace MapRandom
{
    /// <summary>
    /// Which road segments a level pools: every sub-road of each of its themes, copies times each.
    /// </summary>
    public class MapRandomConfig
    {
        public int copies = 2;

        public void GetAllMapID(Dictionary<int, Dictionary<int, LoadMapInfo>> result, Dictionary<int, int> subRoadCounts)
        {
            foreach (KeyValuePair<int, int> theme in subRoadCounts)
            {
                Dictionary<int, LoadMapInfo> subIds = new Dictionary<int, LoadMapInfo>();
                for (int subId = 1; subId <= theme.Value; subId++)
                    subIds[subId] = new LoadMapInfo { num = copies };
                result[theme.Key] = subIds;
            }
        }
    }
}
