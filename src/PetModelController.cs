using UnityEngine;

/// <summary>
/// A pet's model: its animator, which pet it is and its level (0 to 2).
/// </summary>
public class PetModelController : MonoBehaviour
{
    public AnimatorControl aniControl;
    [HideInInspector]
    public int petId;
    [HideInInspector]
    public int petLevel;

    /// <summary>Which one this is; binds the animator of the model now inside.</summary>
    public void InitFromUI(int petId)
    {
        this.petId = petId;
        aniControl = GetComponentInChildren<AnimatorControl>();
    }

    public void OnAnimatorPlay(object obj, AnimatorEventType eventType, int param = 0)
    {
        aniControl.Play(eventType, param);
    }

    public void playIdleAni()
    {
        aniControl.Play(AnimatorEventType.Stand, petLevel);
    }
}
