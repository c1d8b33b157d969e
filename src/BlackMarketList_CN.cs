/*
 * Lazily loads the BlackMarketList records from an asset bundle into a static instance. It answers
 * lookups by groupId, by position or by column value, and it can save the records as a JSON string
 * through ES2 and load them back.
 */
using UnityEngine;

public class BlackMarketListManager : ScriptableObject
{
	private static BlackMarketListManager _instance;
	
	[SerializeField]
	private BlackMarketList[] _data = new BlackMarketList[0];
	public BlackMarketList[] data { get{ return _data; } }
	
	public static BlackMarketListManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	static BlackMarketListManager LoadInstance()
	{
		// Every use of instance runs this check. The bundle is read only while the reference is
		// null, and a ScriptableObject that Unity has destroyed also compares equal to null, so it
		// gets loaded again.
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "blackmarketlist_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BlackMarketListManager>(bundlePath, "blackmarketlist_cn", false);
		}
		
		return _instance;
	}
	
	public static BlackMarketList GetData(int id)
	{
		foreach( BlackMarketList i in instance.data )
		{
			if( i.groupId == id )
				return i;
		}
		return null;
	}
	
	public static BlackMarketList GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length)
			return null;
			
		return instance.data[index];
	}
	
	public static BlackMarketList GetDataWithValue(int fieldNo, object value)
	{
		foreach (BlackMarketList i in instance.data)
		{
			object fieldValue = i.GetValueAtIndex(fieldNo);
			// Both sides go through ToString, so searching with iMaxSale and 3 finds a record
			// whose maxSale is 3, even when the value is passed as the string "3".
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BlackMarketList[] filteredData = instance.data;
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
		if (!ES2.Exists(filename))
			return;
			
		string jsonString = ES2.Load<string>(filename);
		
		// Replaces the whole array with the cached records; nothing from the bundle is kept
		// alongside them.
		_data = UtilFunc.JsonDeserialize<BlackMarketList[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "BlackMarketList_CN";
		return filename;
	}
}

public class BlackMarketListManager_CN : BlackMarketListManager
{
	
}
