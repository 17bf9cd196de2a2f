/*
 * Plays a DOTween animation forward whenever the panel is enabled and backward on Close, then
 * schedules invoke_close after the animation's duration plus delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UITweenHelperClose : MonoBehaviour
{
	public DOTweenAnimation m_animation;
	private string m_stringName;
	private bool m_isDestroy;
	public void Close(string name,bool isDestroy)
	{
		// While a close is pending, repeated calls are ignored, so the first name and isDestroy
		// win.
		if (IsInvoking("invoke_close")) return;
		m_isDestroy = isDestroy;
		m_stringName = name;
		if ( m_animation == null )
		{
			Debug.LogError("name: " + name + " 关闭脚本异常 ");
			invoke_close();
			return;
		}
		else
		{
			if ( m_animation != null )
				m_animation.DOPlayBackwards();
			CancelInvoke("invoke_close");
			Invoke("invoke_close", m_animation.duration+m_animation.delay);
		}
	}

	private void invoke_close()
	{
		USingletonMono<UPanelManager>.Instance.HidePanel(m_stringName, m_isDestroy);
	}

	public void OnEnable()
	{
		// Re-enabling cancels a pending close, so it cannot fire after the panel reopens.
		CancelInvoke("invoke_close");
		if ( m_animation != null )
		{
			m_animation.DOPlayForward();
		}
		else
		{
			Debug.LogError("name: " + name + " 打开脚本异常 ");
		}
	}
}
