/*
 * Serializable map entry holding a name, the first level it covers, and a private index assigned
 * at runtime by UIMapManager.
 */
using System;
using UnityEngine;

[Serializable]
public class MapInfo
{
    public String Name;


    public int fromLevel;

    private int index;

    public int  getIndex()
    {
        return index;
    }

    public void setIndex(int index)
    {
        this.index = index;
    }
}
