/*
 * Shows a row of indicator nodes centred on this object, count of them spaced m_nodeInterval
 * apart. The node at index gets the fill sprite and the rest get the empty sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPositionPoint : MonoBehaviour
{
    public List<Image> m_listNode;
    public float m_nodeInterval = 50;
    public Sprite m_spriteNodesEmpty;
    public Sprite m_spriteNodesFill;

    public void init(int index, int count)
    {
        if (m_listNode.Count <= 0) return;
        // Count 3 with interval 50 gives width 100 and x positions -50, 0, 50. An index outside
        // 0..count-1 leaves every node empty.
        float width = (count - 1) * m_nodeInterval;
        for (int i = 0; i < count; i++)
        {
            if (i >= m_listNode.Count)
            {
                // Extra nodes are cloned from the first and take its parent and scale. Nodes past
                // count are hidden, so count 0 hides them all.
                Image image = GameObject.Instantiate<Image>(m_listNode[0]);
                m_listNode.Add(image);
                image.transform.parent = m_listNode[0].transform.parent;
                image.transform.localScale = m_listNode[0].transform.localScale;
            }
            m_listNode[i].gameObject.SetActive(true);
            m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - width / 2, 0);
            GameHelper.SetSpriteCustom(m_listNode[i], i == index ? m_spriteNodesFill : m_spriteNodesEmpty);
        }
        for (int i = count; i < m_listNode.Count; i++)
        {
            m_listNode[i].gameObject.SetActive(false);
        }
    }
}
