/*
 * Lays out a string as a row of images, one per character, each sprite named by formatting
 * m_stringName with that character. It records width and height and places the row around a
 * clamped anchor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINumber : MonoBehaviour
{
	public List<Image>     m_listSprite;
	public Vector2         m_anchor;
	public string          m_stringName;
	private float          _width, _height;

	public float width { get { return _width; } }
	public float height { get { return _height; } }

	private void initAnichor()
	{
		float x = Mathf.Clamp01(m_anchor.x);
		float y = Mathf.Clamp01(m_anchor.y);
		m_anchor.Set(x, y);
	}
	public void init(string number)
	{
		// With no template image, nothing changes, including width and height.
		if (m_listSprite.Count <= 0) return;
		initAnichor();
		_width = 0;
		_height = 0;
		for (int i = 0; i < number.Length; i++)
		{
			if (i >= m_listSprite.Count)
			{
				// Missing images are cloned from the first and parented beside it. Images past the
				// string length are hidden, so an empty string hides all of them.
				Image image = Instantiate<Image>(m_listSprite[0]);
				image.transform.parent = m_listSprite[0].transform.parent;
				m_listSprite.Add(image);
			}
			m_listSprite[i].transform.localScale = Vector3.one;
			m_listSprite[i].gameObject.SetActive(true);
			ImageUtil.SetSprite(m_listSprite[i], string.Format(m_stringName, number[i]));
			m_listSprite[i].SetNativeSize();
			// Width adds the first image's size once per character and height uses the first
			// image, but placement below uses each image's preferred width.
			_width += m_listSprite[0].rectTransform.sizeDelta.x;
			_height = Mathf.Max(m_listSprite[0].rectTransform.sizeDelta.y, _height);
		}

		for (int i = number.Length; i < m_listSprite.Count; i++)
		{
			m_listSprite[i].gameObject.SetActive(false);
		}

		// Anchor (0.5, 0.5) with width 60 starts the row at x = -30, y = 0; anchor (0, 0) starts
		// it at x = 0, y = height/2.
		float x = -_width * m_anchor.x;
		float y = _height / 2 - _height * m_anchor.y;
		for (int i = 0; i < number.Length; i++)
		{
			m_listSprite[i].transform.localPosition = new Vector3(x + (m_listSprite[i].preferredWidth / 2), y);
			x = m_listSprite[i].transform.localPosition.x + m_listSprite[i].preferredWidth / 2;
		}

	}
}
