/*
 * A ScriptableObject that loads the ground rows from an asset bundle the first time instance is
 * read. Static lookups serve the rows by position or by a column's value. This manager has no id
 * lookup, because rows carry no id column; they are found with GetDataWithValue, for example with
 * fieldNo GroundTable.iSprite. SaveDataCache and LoadDataCache move the row array to and from an
 * ES2 entry as JSON.
 */
using UnityEngine;

public class GroundTableManager : ScriptableObject
{
	[SerializeField]
	private GroundTable[] _data = new GroundTable[0];
	public GroundTable[] data
	{
		get { return _data;}
	}

	private static GroundTableManager _instance;
	public static GroundTableManager instance
	{
		get { return LoadInstance();} 
	}
	
	private static GroundTableManager LoadInstance()
	{
		// Also reloads when Unity has destroyed the asset; a failed load leaves _instance null and
		// is retried on the next access.
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "groundtable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<GroundTableManager>(path, "groundtable_cn", false);
		}
		
		return _instance;
	}

	public static GroundTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static GroundTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (GroundTable data in instance.data)
		{
			object obj =  data.GetValueAtIndex(fieldNo);
			if (obj.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	/// <summary>
	/// Skips null rows and returns -1 when no row matches, so callers must check the result before
	/// indexing with it.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		GroundTable[] arr = instance.data;
		for (int i = 0; i < arr.Length; ++i)
		{
			if (arr[i] == null)
				continue;
			
			object obj =  arr[i].GetValueAtIndex(fieldNo);
			if (obj.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}

	public void SaveDataCache()
	{
		string cachedDataStr = UtilFunc.JsonSerialize(_data);
		var cachedFileName = GetCacheFileName();
		
		ES2.Save(cachedDataStr, cachedFileName);
	}
	
	/// <summary>
	/// Leaves the current rows untouched when no cache entry exists; otherwise the array is
	/// replaced with the deserialized one.
	/// </summary>
	public void LoadDataCache()
	{
		var cachedFileName = GetCacheFileName();
		if (!ES2.Exists(cachedFileName))
			return;
		
		var cachedDataStr = ES2.Load<string>(cachedFileName);
		_data = UtilFunc.JsonDeserialize<GroundTable[]>(cachedDataStr);
	}
	
	public bool IsHaveDataCache()
	{
		var cachedFileName = GetCacheFileName();
		return ES2.Exists(cachedFileName);
	}
	/// <summary>
	/// Fixed key, shared by this class and its _CN subclass.
	/// </summary>
	private string GetCacheFileName()
	{
		var fileName = "GroundTable_CN";
		return fileName;
	}
}

public class GroundTableManager_CN : GroundTableManager
{}
