/*
 * Serializable snapshot of a buff prop's placement, collider size and settings, filled by
 * BaseBuffProp.Serialize and read by DeSerialize. It also holds caster and receiver characters.
 */
using System;
using UnityEngine;

[Serializable]
public class BuffPropInfo
{
    public BuffPropType type;
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    public int spawnID;

    public float buffKeepDuration;

    public CharacterControl buffCatser;
    public CharacterControl buffReciever;

    public float showRate = 1;

    public Vector3 colliderSize = Vector3.one;

    public bool isShow = true;
}
