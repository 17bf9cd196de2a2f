/*
 * Shows a countdown to a target time in a Text, refreshed once per second by a coroutine that init
 * restarts. init stores the callbacks, picks a format and keeps a still-running target unless told
 * to reset it. The coroutine then writes the remaining time and reports the whole seconds left on
 * each tick.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UITimer : MonoBehaviour
{
	private System.DateTime m_timeFinish;
	public Text m_textTime;
	private CallBack_Void m_callbackFinish;
	private string m_stringFormat;
	private CallBack_Void_I m_callbackUpdate;

	public void init(CallBack_Void callback_finish, CallBack_Void_I callback_update, System.DateTime timeFinish, TypeTimer type = TypeTimer.Hours_Minuts_Seconds, bool isClearLastTime = false)
	{
		if (!gameObject.activeInHierarchy)
			return;
		m_callbackFinish = callback_finish;
		m_callbackUpdate = callback_update;
		// An unexpired target is kept, so calling init again mid-countdown does not restart it
		// unless isClearLastTime is set.
		if ( isClearLastTime || System.DateTime.Compare(System.DateTime.Now, m_timeFinish) >= 0 )
		{
			m_timeFinish = timeFinish;
		}
		switch ( type )
		{
			case TypeTimer.Hours_Minuts_Seconds:
				m_stringFormat = "{0:D2}:{1:D2}:{2:D2}";
				break;
			case TypeTimer.Minuts_Seconds:
				// Slot 3 is hours*60+minutes, so 1h 5m 7s shows "65:07"; Hours is only the hour
				// part of the span, so whole days never appear in either format.
				m_stringFormat = "{3:D2}:{2:D2}";
				break;
			default:
				m_stringFormat = "{4}";
				break;
		}

		StopCoroutine("UpdateTime");
		StartCoroutine("UpdateTime");
	}

	private IEnumerator UpdateTime()
	{
		while (gameObject.activeSelf)
		{
			// Once the target has passed, the finish callback runs on every later tick while the
			// object stays active, not just once.
			if ( System.DateTime.Compare(System.DateTime.Now, m_timeFinish) >= 0 )
			{
				if ( m_callbackFinish != null )
					m_callbackFinish();
			}
			System.TimeSpan d_span;
			if ( System.DateTime.Compare(System.DateTime.Now, m_timeFinish) > 0 )
			{
				// A zero span, so a past target shows 00:00:00 and reports 0 instead of a negative
				// count.
				d_span = System.TimeSpan.Zero;
			}
			else
			{
				d_span = m_timeFinish - System.DateTime.Now;
			}
			m_textTime.text = string.Format(m_stringFormat, d_span.Hours, d_span.Minutes, d_span.Seconds,d_span.Hours*60+d_span.Minutes, (int)d_span.TotalSeconds);
			if ( m_callbackUpdate != null )
			{
				m_callbackUpdate((int)d_span.TotalSeconds);
			}
			yield return new WaitForSeconds(1);
		}
	}
}
