/*
 * Holds the store item list behind a lazily created singleton and answers linear lookups over it.
 * A config update named shopCfg rebuilds the list, and every lookup returns the first matching
 * model or null.
 */
using System.Collections.Generic;

public class StoreManager
{
	private const string m_stringFileName = "shopCfg";
	private static StoreManager s_instance;
	public static StoreManager instance
	{
		get
		{
			if ( s_instance == null )
			{
				s_instance = new StoreManager();
				s_instance.init();
			}
			return s_instance;
		}
	}

	private List<StoreItemModel> m_listShoreItem;
	private void init()
	{
		LoadConfig();
	}

	private void LoadConfig()
	{
		// Each load starts a new list, so a reload drops every earlier entry.
		m_listShoreItem = new List<StoreItemModel>();
	}

	public void OnConfigUpdateResult(string cfgName)
	{
		if (cfgName == m_stringFileName)
		{
			LoadConfig();
		}
	}

	public int getCount()
	{
		return m_listShoreItem.Count;
	}

	public StoreItemModel getStoreItemByIndex(int index)
	{
		// index must be within 0..getCount()-1, or List throws ArgumentOutOfRangeException.
		return m_listShoreItem[index];
	}

	public StoreItemModel getStoreItemByFish()
	{
		foreach (StoreItemModel model in m_listShoreItem)
		{
			if (model.fish) return model;
		}
		return null;
	}

	public StoreItemModel getStoreItemByItemIDCount(int itemID, int count)
	{
		foreach (StoreItemModel model in m_listShoreItem)
		{
			if (model.itemId == itemID && model.count == count)
			{
				return model;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the icon name of the first confirm-flagged item with this ID, not the model itself.
	/// </summary>
	public string getStoreConfirmByItemID(int itemID)
	{
		foreach (StoreItemModel model in m_listShoreItem)
		{
			if (model.isConfirm && model.itemId == itemID)
			{
				return model.iconName;
			}
		}
		return null;
	}
}
