/*
 * A ScriptableObject that loads the guild foundation rows from an asset bundle the first time
 * instance is read. It answers static lookups by scanning that array in order. GetData keys on
 * requireDgId, GetDataAtIndex on array position, and the value lookups on any column compared by
 * its string form. SaveDataCache and LoadDataCache move the rows to and from an ES2 entry as a
 * JSON string.
 */
using UnityEngine;

public class GuildFoundationManager : ScriptableObject
{
	[SerializeField]
	private GuildFoundation[] _data = new GuildFoundation[0];
	public GuildFoundation[] data
	{
		get { return _data;}
	}

	private static GuildFoundationManager _instance;
	public static GuildFoundationManager instance
	{
		get { return LoadInstance();} 
	}
	
	private static GuildFoundationManager LoadInstance()
	{
		// Unity's null check also catches a destroyed asset, so the asset is reloaded; a failed
		// load leaves _instance null and is retried next time.
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guildfoundation_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<GuildFoundationManager>(path, "guildfoundation_cn", false);
		}
		
		return _instance;
	}

	/// <summary>
	/// Matches id against requireDgId and returns the first such row, or null; when rows share a
	/// requireDgId, the earliest one wins.
	/// </summary>
	public static GuildFoundation GetData(int id)
	{
		foreach (GuildFoundation data in instance.data)
		{
			if (data.requireDgId == id)
				return data;
		}
		return null;
	}
	
	
	public static GuildFoundation GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static GuildFoundation GetDataWithValue(int fieldNo, object value)
	{
		foreach (GuildFoundation data in instance.data)
		{
			object obj =  data.GetValueAtIndex(fieldNo);
			if (obj.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the index of the first non-null row whose column matches value by string form, or
	/// -1. For example, fieldNo GuildFoundation.iRequireGold with 5000 finds the first row whose
	/// requireGold is 5000.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		GuildFoundation[] arr = instance.data;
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
	/// If no cache entry exists, the asset's rows stay; otherwise _data is replaced by the
	/// deserialized array.
	/// </summary>
	public void LoadDataCache()
	{
		var cachedFileName = GetCacheFileName();
		if (!ES2.Exists(cachedFileName))
			return;
		
		var cachedDataStr = ES2.Load<string>(cachedFileName);
		_data = UtilFunc.JsonDeserialize<GuildFoundation[]>(cachedDataStr);
	}
	
	public bool IsHaveDataCache()
	{
		var cachedFileName = GetCacheFileName();
		return ES2.Exists(cachedFileName);
	}
	/// <summary>
	/// The fixed key is shared by this class and GuildFoundationManager_CN.
	/// </summary>
	private string GetCacheFileName()
	{
		var fileName = "GuildFoundation_CN";
		return fileName;
	}
}

public class GuildFoundationManager_CN : GuildFoundationManager
{}
