/*
 * Lazily loads the BlackMarketItem records from an asset bundle into one static instance. It
 * searches them by groupId, by position or by any column value, and the records can also be saved
 * to, and replaced from, a JSON string kept by ES2.
 */
using UnityEngine;

public class BlackMarketItemManager : ScriptableObject
{
	private static BlackMarketItemManager _instance;
	
	[SerializeField]
	private BlackMarketItem[] _data = new BlackMarketItem[0];
	public BlackMarketItem[] data { get{ return _data; } }
	
	public static BlackMarketItemManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	static BlackMarketItemManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "blackmarketitem_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BlackMarketItemManager>(bundlePath, "blackmarketitem_cn", false);
		}
		
		return _instance;
	}
	
	/// <summary>
	/// Scans in array order and returns the first record whose groupId equals id, so a later record
	/// with the same groupId is never returned here. No match gives null.
	/// </summary>
	public static BlackMarketItem GetData(int id)
	{
		foreach( BlackMarketItem i in instance.data )
		{
			if( i.groupId == id )
				return i;
		}
		return null;
	}
	
	public static BlackMarketItem GetDataAtIndex(int index)
	{
		// Out-of-range positions return null instead of throwing.
		if (index < 0 || index >= instance.data.Length)
			return null;
			
		return instance.data[index];
	}
	
	public static BlackMarketItem GetDataWithValue(int fieldNo, object value)
	{
		foreach (BlackMarketItem i in instance.data)
		{
			object fieldValue = i.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BlackMarketItem[] filteredData = instance.data;
		for (int i = 0; i < filteredData.Length; ++i)
		{
			if (filteredData[i] == null)
				continue;
			
			object fieldValue = filteredData[i].GetValueAtIndex(fieldNo);
			
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}
	
	public void SaveDataCache()
	{
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		// Without a saved cache, the records loaded from the bundle stay as they are.
		if (!ES2.Exists(filename))
			return;
			
		string jsonString = ES2.Load<string>(filename);
		
		_data = UtilFunc.JsonDeserialize<BlackMarketItem[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "BlackMarketItem_CN";
		return filename;
	}
}

/// <summary>
/// Adds no members. The static _instance belongs to the base class, so lookups through this type
/// reach the same loaded object.
/// </summary>
public class BlackMarketItemManager_CN : BlackMarketItemManager
{
	
}
