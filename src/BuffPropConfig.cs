/*
 * Serializable data record pairing an integer type with buff duration, auto-destroy time and UI
 * sprite name.
 */
using System;


[Serializable]
public class BuffPropConfig
{
    public int type;
    public float buffKeepDuration;

    public float autoDestroyTime = 0f;
    public string UI_Sprite_Name = "";
}
