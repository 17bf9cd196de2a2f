/*
 * Attribute that stores a display label for the member it marks, plus save/load-button, enable and
 * visible flags.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.All)]
public class EditorName : PropertyAttribute
{
    public string cnName = "";
    public bool showSaveLoadBtn = false;

    public bool enable = true;
    public bool visible = true;

    public EditorName(string name, bool showSaveLoadBtn = false)
    {
        this.cnName = name;
        this.showSaveLoadBtn = showSaveLoadBtn;
    }
}
