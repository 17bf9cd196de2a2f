using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How a skill's effect moves and hits, run by its Skill: Start places it, then Logic runs each
/// frame until it reports the effect done. The base places nothing and is done at once.
/// </summary>
[System.Serializable]
public class SkillLogicBase
{
    [HideInInspector]
    public Skill skill;
    [HideInInspector]
    public Transform Self;
    public float speed = 20f;
    [HideInInspector]
    public float attackPoint;
    public bool useShakeScreen;
    public float shakeTime = 0.3f;
    public float shakeIntensity = 0.3f;
    public List<Collider> attackedList = new List<Collider>();

    protected int groundLayer
    {
        get { return LayerMask.NameToLayer("Ground"); }
    }

    public PlayerControl m_player
    {
        get { return PlayerControl.Instance; }
    }

    public virtual void Start(float ang = 180f)
    {
    }

    public virtual bool Logic()
    {
        return true;
    }
}
