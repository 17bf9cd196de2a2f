/*
 * Lazily caches speak config records and looks them up by id or by a caller's predicate; each
 * public lookup calls init first, so the list is loaded from UDataManager on first use and then
 * reused. GetSpeakContents turns one record into per-line display entries by splitting its packed
 * string fields.
 */
using System;
using System.Collections.Generic;
public static class DataManagerSpeak
{
    /// <summary>
    /// Stays null until the first lookup; after that it holds the same list for the life of the
    /// program.
    /// </summary>
    private static List<UDataSpeakConfig> list = null;
    static void init() 
    {
        if (list == null)
        {
            list = UDataManager.Find<UDataSpeakConfig>();
        }
    }
    public static UDataSpeakConfig getDataByID(int id) 
    {
        init();
        for (int i = 0; i < list.Count; i++) 
        {
            if (list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns a new list, empty when nothing matches, so callers may change it without touching
    /// the cache.
    /// </summary>
    public static List<UDataSpeakConfig> getDataByCondition(Func<UDataSpeakConfig, bool> iter) 
    {
        init();
        List<UDataSpeakConfig> temp = new List<UDataSpeakConfig>();
        for (int i = 0; i < list.Count; i++) 
        {
            if (iter(list [i])) 
            {
                temp.Add (list [i]);
            }
        }
        return temp;
    }

    /// <summary>
    /// Each '_' segment of messeage becomes one entry; appearWay, sound and headItemID are parallel
    /// lists read at the same index, so each needs at least as many parts as messeage or indexing
    /// throws. For example, messeage "a|hi_bye" gives two entries, the first with icon "a" and
    /// content "hi", the second with content "bye".
    /// </summary>
    public static SpeakContentAttribute[] GetSpeakContents(this UDataSpeakConfig speak)
    {
        string[] contents = speak.messeage.Split('_');
        string[] appearWays = speak.appearWay.Split(',');
        string[] sounds = speak.sound.Split(',');
        string[] headItems = speak.headItemID.Split('|');

        SpeakContentAttribute[] attris = new SpeakContentAttribute[contents.Length];
        for(int i = 0; i < contents.Length; i++){
            attris [i] = new SpeakContentAttribute();
            string[] iconAndString = contents [i].Split ('|');
            // A segment that splits into more than two parts sets neither iconName nor content.
            if (iconAndString.Length == 1)
            {
                attris [i].content = iconAndString [0];
            }
            else if (iconAndString.Length == 2)
            {
                attris [i].iconName = iconAndString [0];
                attris [i].content = iconAndString [1];
            }
            attris[i].roleName = headItems[i];  
            // int.Parse throws if that appearWay part is not an integer.
            attris[i].posId = int.Parse(appearWays[i]);
            attris[i].soundName = sounds[i];
        }
        return attris;
    }
}

public class SpeakContentAttribute {
    public string iconName;
    public string roleName;
    public string content;
    public int posId;
    public string soundName;
}
