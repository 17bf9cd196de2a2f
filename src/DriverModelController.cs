using UnityEngine;

/// <summary>
/// A mount's model: its animator, the bone the rider sits on and its level effect, shown on
/// ordinary road and hidden while boosting or on special chunks.
/// </summary>
public class DriverModelController : MonoBehaviour
{
    public AnimatorControl aniControl;
    public Transform playerDriverBoneTrans;
    public GameObject levelEffect;
    [HideInInspector]
    public int driverId;

    /// <summary>Which one this is; binds the animator of the model now inside.</summary>
    public void InitFromUI(int driverId)
    {
        this.driverId = driverId;
        aniControl = GetComponentInChildren<AnimatorControl>();
    }

    public void OnAnimatorPlay(object obj, AnimatorEventType eventType, int param = 0)
    {
        aniControl.Play(eventType, param);
    }

    public void ShowEffectLevel(bool isShow)
    {
        levelEffect.SetActive(isShow);
    }
}
