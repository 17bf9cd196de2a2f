/*
 * Slides the object in from m_vec3From to the local position captured in Awake on each enable,
 * using an elastic ease and delayTime, and fires the start and complete events.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TweenPosition : MonoBehaviour
{
    public float delayTime = 0f;
    public Vector3 m_vec3From = new Vector3(0, -1280);
    public float duration = 0.8f;
    public UnityEvent m_eventStart, m_eventComplete;
    private Vector3 m_vec3 = Vector3.zero;

    public void OnEnable()
    {
        init();
    }
    public void Awake()
    {
        if (m_vec3 == Vector3.zero)
        {
            m_vec3 = transform.localPosition;
        }
    }

    public void init()
    {
        // Snaps back to the resting position and pauses the previous tween with this id, because
        // From() starts at m_vec3From and ends at the current position.
        transform.localPosition = m_vec3;
        DOTween.Pause(this);
        transform.DOLocalMove(m_vec3From, duration, false).SetEase(Ease.OutElastic).SetDelay(delayTime).From().OnComplete(() =>
        {
            m_eventComplete.Invoke();
        }).OnStart(() =>
        {
            m_eventStart.Invoke();
        }).SetId(this);

    }
}
