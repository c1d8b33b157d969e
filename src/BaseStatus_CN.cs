/*
 * Lazily loads the BaseStatus table asset from an asset bundle into a static instance. It offers
 * static lookups over the records by position or by column value, and it saves and restores the
 * records as a JSON string kept by ES2 under a fixed name.
 */
using UnityEngine;

public class BaseStatusManager : ScriptableObject
{
	private static BaseStatusManager _instance;
	
	[SerializeField]
	private BaseStatus[] _data = new BaseStatus[0];
	public BaseStatus[] data { get{ return _data; } }
	
	public static BaseStatusManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	static BaseStatusManager LoadInstance()
	{
		// The bundle is read only while the static reference is null, so a failed load returns
		// null and is tried again on the next access.
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "basestatus_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BaseStatusManager>(bundlePath, "basestatus_cn", false);
		}
		
		return _instance;
	}
	
	public static BaseStatus GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length)
			return null;
			
		return instance.data[index];
	}
	
	public static BaseStatus GetDataWithValue(int fieldNo, object value)
	{
		foreach (BaseStatus i in instance.data)
		{
			object fieldValue = i.GetValueAtIndex(fieldNo);
			// Both sides are compared as text, so an int 5 and a string "5" both match a stored 5.
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BaseStatus[] filteredData = instance.data;
		for (int i = 0; i < filteredData.Length; ++i)
		{
			// Null records are skipped rather than removed, so the returned index still matches
			// the position in data.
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
		
		_data = UtilFunc.JsonDeserialize<BaseStatus[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "BaseStatus_CN";
		return filename;
	}
}

public class BaseStatusManager_CN : BaseStatusManager
{
	
}
