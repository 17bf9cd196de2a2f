using UnityEngine;

/// <summary>
/// Drives a model's Animator: runner events become states of the same name; a state that plays once
/// goes back to running when it has played through, a weapon pose to standing with the weapon, and
/// death rests in DeadWait.
/// </summary>
public class AnimatorControl : MonoBehaviour
{
    public Animator animator;

    void Awake()
    {
        if (animator == null)
            animator = GetComponentInChildren<Animator>();
    }

    public float Speed
    {
        get { return animator.speed; }
        set { animator.speed = value; }
    }

    public void SetInteger(string name, int value)
    {
        animator.SetInteger(name, value);
    }

    public void SetBool(string name, bool value)
    {
        animator.SetBool(name, value);
    }

    public void Play(string stateName)
    {
        animator.Play(stateName);
    }

    /// <summary>Plays the state of the event, with param as its "param" value.</summary>
    public void Play(AnimatorEventType eventType, int param)
    {
        animator.SetInteger("param", param);
        animator.SetBool("isStand", eventType == AnimatorEventType.Stand);
        Play(eventType.ToString());
    }

    public void playRun(int runType)
    {
        animator.SetInteger("runType", runType);
        Play(AnimatorEventType.Run, runType);
    }

    /// <summary>The weapon pose aniId, played once; the role then stands with the weapon.</summary>
    public void playSelectRoleAni(int aniId)
    {
        Play("WeaponSelect" + aniId);
    }

    public void InitAnimatorTrigger()
    {
        animator.Rebind();
    }

    public void ResetAllTriggers()
    {
        animator.Rebind();
    }

    public void PlayRollLoop()
    {
        Play("RollLoop");
    }

    public void StopRollLoop()
    {
        playRun(animator.GetInteger("runType"));
    }

    public void PlaySkillAni(int aniId)
    {
        Play("Skill" + aniId);
    }

    public void PlaySkillEnd()
    {
        playRun(animator.GetInteger("runType"));
    }

    /// <summary>States that play once; the rest (run, stand, fall, loops, poses) hold until replaced.</summary>
    private static readonly string[] onceStates = { "Jump", "HighJump", "JumpSpecail", "Roll", "Turn_Left", "Turn_Right",
        "Fall_To_Ground", "Hurt", "Resurrection", "Dead", "Driver" };

    void Update()
    {
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        if (state.normalizedTime < 1)
            return;
        if (state.IsName("Dead"))
            Play("DeadWait");
        else if (state.IsTag("WeaponSelect"))
            Play("WeaponSelectStand");
        else if (System.Array.Exists(onceStates, state.IsName))
            playRun(animator.GetInteger("runType"));
    }
}
