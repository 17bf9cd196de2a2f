/*
 * Plays an elastic pop on the object's scale, springing from 0.8 on x and y back to the scale
 * captured in Awake. The pop runs once or repeats while the component stays active and enabled.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TweenPop : MonoBehaviour
{
    public float delay = 0;
    public float duration = 0.8f;
    private Ease easeType = Ease.OutElastic;
    public float cycleTime = 4.0f;
    public bool oneTime = true;

    private Vector3 m_vec3Scale = Vector3.zero;
    public bool auto = true;
    public void Awake()
    {
        if (m_vec3Scale == Vector3.zero)
        {
            m_vec3Scale = transform.localScale;
        }
    }

    public void OnEnable()
    {
        if (auto)
            init();
    }

    IEnumerator coroutne_play()
    {
        do
        {
            // The delay is waited every cycle, so a repeating pop recurs every delay plus
            // cycleTime seconds; with the defaults 0 and 4, that is every 4 s.
            yield return new WaitForSeconds(delay);
            transform.DOScale(new Vector3(0.8f, 0.8f, 1.0f), duration).SetEase(easeType).From().SetId(this);

            if (oneTime)
            {
                break;
            }
            yield return new WaitForSeconds(cycleTime);
        } while (isActiveAndEnabled);
    }

    public void init(float delay)
    {
        this.delay = delay;
        init();
    }

    public void init()
    {
        // Restoring the scale and pausing tweens tagged with this keeps a new pop from starting at
        // a half-scaled size. The coroutine is started by name so the string StopCoroutine calls
        // can stop it.
        transform.localScale = m_vec3Scale;
        DOTween.Pause(this);
        if (isActiveAndEnabled)
        {
            StopCoroutine("coroutne_play");
            StartCoroutine("coroutne_play");
        }
    }
    public void OnDisable()
    {
        StopCoroutine("coroutne_play");
    }
}
