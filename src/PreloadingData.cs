using System.Collections.Generic;

/// <summary>
/// What a level preloads into the resource pool: how many of each build, obstacle, enemy and
/// defend obstacle, and which bosses.
/// </summary>
public class PreloadingData
{
    public class BuildData
    {
        public string buildName;
        public int count;
    }

    public class ObstacleData
    {
        public int obstacleID;
        public int count;
    }

    public class EnemyData
    {
        public int enemyID;
        public int count;
    }

    public List<BuildData> buildDataList = new List<BuildData>();
    public List<ObstacleData> obstacleDataList = new List<ObstacleData>();
    public List<EnemyData> enemyDataList = new List<EnemyData>();
    public List<ObstacleData> defendObstacledataList = new List<ObstacleData>();
    public List<int> bossDataList = new List<int>();
}
