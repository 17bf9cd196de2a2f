/*
 * Shakes the object's scale on enable, either once or every cycleTime seconds while it stays
 * active and enabled, and invokes m_event after each shake completes.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class TweenShakeScale : MonoBehaviour
{
    public float duration = 1.5f;
    public Vector3 strength = new Vector3(0.5f, 0.5f, 0.5f);
    public int vibrato = 7;
    public float randomess = 90;
    public float delay = 0.3f;
    public bool oneTime;
    public float cycleTime = 4.0f;
    public UnityEvent m_event;

    private Vector3 m_vec3Scale = Vector3.zero;
    public void Awake()
    {
        if (m_vec3Scale == Vector3.zero)
        {
            m_vec3Scale = transform.localScale;
        }

    }

    public void OnEnable()
    {
        transform.localScale = m_vec3Scale;
        DOTween.Pause(this);
        StartCoroutine("coroutne_play");
    }


    IEnumerator coroutne_play()
    {
        do
        {
            // Scale is reset before every shake, so each one starts from the size captured in
            // Awake rather than where the last one stopped.
            transform.localScale = m_vec3Scale;
            // OnComplete is attached per cycle, so a repeating shake invokes m_event once per
            // cycle, delay plus duration after it starts (1.8 s with the defaults).
            transform.DOShakeScale(duration, strength, vibrato, randomess).SetDelay(delay).OnComplete(onInvokEvent).SetId(this);
            if (oneTime)
            {
                break;
            }
            yield return new WaitForSeconds(cycleTime);
        } while (isActiveAndEnabled);
    }

    private void onInvokEvent()
    {
        m_event.Invoke();
    }
}
