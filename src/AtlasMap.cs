/*
 * Holds a serialized list of sprites on a component, with a settable atlas name and lookup of one
 * sprite by exact name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class AtlasMap : MonoBehaviour
{

    [SerializeField] private List<Sprite> spriteList = new List<Sprite>();

    public void AddSprite(Sprite sp)
    {
        spriteList.Add(sp);
    }

    public Sprite GetSpriteByName(string name)
    {
        // Returns the first sprite whose name matches, or null.
        return spriteList.Find(sp => sp.name == name);
    }

    public string mAtalsName;
    public void SetName(string atlasName)
    {
        mAtalsName = atlasName;
    }

    public List<Sprite> Sprites
    {
        get { return spriteList; }
    }
    
}
