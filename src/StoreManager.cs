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

	private List<StoreItemModel> m_listStoreItem;
	private void init()
	{
		LoadConfig();
	}

	private void LoadConfig()
	{
		// Each load starts a new list, so a reload drops every earlier entry.
		m_listStoreItem = new List<StoreItemModel>();
		UnityEngine.TextAsset text = UnityEngine.Resources.Load<UnityEngine.TextAsset>(m_stringFileName);
		List<object> items = text == null ? null : MiniJSON.Json.Deserialize(text.text) as List<object>;
		if (items == null) return;
		foreach (Dictionary<string, object> item in items)
		{
			StoreItemModel model = new StoreItemModel();
			model.discounts = (bool)item["discounts"];
			model.desc = (string)item["desc"];
			model.iconName = (string)item["iconName"];
			model.price = (string)item["price"];
			model.count = System.Convert.ToInt32(item["count"]);
			model.itemId = System.Convert.ToInt32(item["itemId"]);
			model.fish = (bool)item["fish"];
			model.isConfirm = (bool)item["isConfirm"];
			m_listStoreItem.Add(model);
		}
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
		return m_listStoreItem.Count;
	}

	public StoreItemModel getStoreItemByIndex(int index)
	{
		// index must be within 0..getCount()-1, or List throws ArgumentOutOfRangeException.
		return m_listStoreItem[index];
	}

	public StoreItemModel getStoreItemByFish()
	{
		foreach (StoreItemModel model in m_listStoreItem)
		{
			if (model.fish) return model;
		}
		return null;
	}

	public StoreItemModel getStoreItemByItemIDCount(int itemID, int count)
	{
		foreach (StoreItemModel model in m_listStoreItem)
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
		foreach (StoreItemModel model in m_listStoreItem)
		{
			if (model.isConfirm && model.itemId == itemID)
			{
				return model.iconName;
			}
		}
		return null;
	}
}
