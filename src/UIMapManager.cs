/*
 * Keeps a persistent singleton that pages through a list of maps, showing one at a time through
 * LevelMapUI. ShowPre and ShowNext wrap around the ends. ShowMap by index hides the current panel
 * when the index changes, stamps the map with its list position and records it as current. The
 * parameterless ShowMap picks the index from the next challenge level.
 */
using System.Collections.Generic;
using static GameHelper;
using UnityEngine;
using UnityEngine.UI;

public class UIMapManager : MonoBehaviour {
    public static UIMapManager instance;

    public List<MapInfo> maps;

    private int curMapIndex = 0;

    public bool isMaxLevel(MapInfo mi)
    {
        // Relies on the index stamped by ShowMap, so an unshown map reads 0 and counts as the last
        // only when maps has at most one entry.
        return mi.getIndex() >= maps.Count-1;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Every Awake reassigns instance, so a later copy replaces the reference.
        instance = this;
    }

    public void ShowPre()
    {
        if(curMapIndex == 0)
        {
            curMapIndex = 0;
            // Wraps backward: with 5 maps, ShowPre from index 0 shows index 4.
            ShowMap(maps.Count - 1, false);
        }
        else
        {
            ShowMap(curMapIndex - 1, false);
        }
        
    }

    public void ShowNext()
    {
        if (curMapIndex >= maps.Count - 1)
        {
            curMapIndex = maps.Count - 1;
            // Wraps forward: with 5 maps, ShowNext from index 4 shows index 0.
            ShowMap(0, false);
        }
        else 
        {
            ShowMap (curMapIndex + 1, false);
        }
    }

    public void ShowMap(int mapIndex,bool isPushPackage)
    {
        // Re-showing the current index skips Hide and only calls Show again.
        if (mapIndex != curMapIndex) {
            LevelMapUI.Hide ();
        }
        maps [mapIndex].setIndex (mapIndex);
        LevelMapUI.Show (maps [mapIndex],isPushPackage);
        curMapIndex = mapIndex;
    }

    /// <summary>
    /// Finds the map whose fromLevel range holds toLevel, the next level to challenge, assuming maps
    /// are sorted by fromLevel. With toLevel 1 and fromLevels 1, 20, 40 this opens map 0; with no
    /// match it falls back to the last map.
    /// </summary>
    public void ShowMap(bool isPushPackage=false)
    {
        var toLevel = ModelLevelCompleteManager.instance.NextChallengeLevel();
        var mapCount = maps.Count;
        var mapIndex = 0;
        for(int i= 0;i<mapCount;i++)
        {
            if (i == mapCount - 1)
            {
                mapIndex = i;
            }
            else
            {
                var curLevelInfo = maps[i];
                var nextLevelInfo = maps[i + 1];
                if (toLevel >= curLevelInfo.fromLevel && toLevel < nextLevelInfo.fromLevel)
                {
                    mapIndex = i;
                    break;
                }
            }
            
        }
        ShowMap(mapIndex, isPushPackage);
    }
}
