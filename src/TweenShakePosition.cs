/*
 * Shakes the object's local position on enable, either once or every cycleTime seconds while it
 * stays active and enabled. It first resets to the position captured in Awake.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TweenShakePosition : MonoBehaviour
{
    public float delay = 0.2f;
    public float duration = 0.3f;
    public Vector3 strenth = new Vector3(15, 15, 0);
    public int vibrato = 50;
    public float randomess = 90;
    public bool oneTime = false;
    public float cycleTime = 4.0f;
    private Vector3 position = Vector3.zero;
    public void Awake()
    {
        if (position == Vector3.zero)
        {
            position = transform.localPosition;
        }
    }

    public void OnEnable()
    {
        // Restoring the rest position means a shake cut short by disabling does not offset the
        // next one.
        transform.localPosition = position;
        DOTween.Pause(this);
        StartCoroutine("coroutne_play");
    }

    IEnumerator coroutne_play()
    {
        do
        {
            // Tweens tagged with this are paused before each new shake, so shakes from earlier
            // cycles do not stack.
            DOTween.Pause(this);
            transform.DOShakePosition(duration, strenth, vibrato, randomess, false).SetDelay(delay).SetId(this);
            if (oneTime)
            {
                break;
            }
            yield return new WaitForSeconds(cycleTime);
        } while (isActiveAndEnabled);
    }
}
