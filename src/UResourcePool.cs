/*
 * Keeps an inspector-configured list of resource items. On Awake it hands the per-frame load limit
 * and each item to UResourceManager, then points its own list at UResourceManager.poolItems, so
 * the later inspector queries read the manager's pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class UResourcePool : MonoBehaviour {
    [SerializeField]
    [EditorName("预加载列表")]
    List<UResourceItem> poolItems;

    [EditorName("每帧最大加载数")]
    public int maxCountPerFrame = 100;

    public UResourceItem[] GetInspectorPoolItems()
    {
        return poolItems.ToArray();
    }

    public void AddInspectorPoolItem(UResourceItem item)
    {
		poolItems.Add(item);   
    }

    /// <summary>
    /// Group names are matched with exact, case-sensitive string equality; when nothing matches, an
    /// empty array is returned.
    /// </summary>
    public UResourceItem[] GetInspectorItemsByGroup(string groupName)
    {
        List<UResourceItem> itemList = new List<UResourceItem>();
        int poolItemsCount = poolItems.Count;

        for (int i = 0; i < poolItemsCount; i++)
        {
            if(poolItems[i].groupName == groupName)
            {
                itemList.Add(poolItems[i]);
            }
        }

        return itemList.ToArray();
    }

    ItemPrefabShowType showType;

    void Awake()
    {
        UResourceManager.maxCountPerFrame = maxCountPerFrame;

		for (int i = 0; i < poolItems.Count; i++) {
			UResourceManager.AddPoolItem(poolItems[i]);
		}

        poolItems = UResourceManager.poolItems;
	}
}
