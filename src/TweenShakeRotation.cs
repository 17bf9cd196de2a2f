/*
 * Shakes the object's local rotation, by default about z, on enable, either once or every
 * cycleTime seconds while it stays active and enabled. It first resets to the rotation captured in
 * Awake.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TweenShakeRotation : MonoBehaviour
{
    public float delay = 0.2f;
    public float duration = 0.3f;
    public Vector3 strength = new Vector3(0, 0, 45);
    public int vibrato = 50;
    public float randomess = 90;
    public float cycleTime = 4.0f;
    public bool oneTime = false;
    private Quaternion rotation = Quaternion.Euler(Vector3.zero);
    public void Awake()
    {
        // A rotation equal to identity counts as not yet captured.
        if (rotation == Quaternion.Euler(Vector3.zero))
        {
            rotation = transform.localRotation;
        }
    }

	public void OnEnable () {
        // Restoring the rest rotation means a shake cut short by disabling does not leave the
        // object tilted for the next one.
        transform.localRotation = rotation;
        DOTween.Pause(this);
        StartCoroutine("coroutne_play");
    }

    IEnumerator coroutne_play()
    {
        do
        {
            // Pausing tweens tagged with this before each shake keeps cycles from stacking
            // rotations.
            DOTween.Pause(this);
            transform.DOShakeRotation(duration, strength, vibrato, randomess).SetDelay(delay).SetId(this);
            if (oneTime)
            {
                break;
            }
            yield return new WaitForSeconds(cycleTime);
        } while (isActiveAndEnabled);
    }
}
