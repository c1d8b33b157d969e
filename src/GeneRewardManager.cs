/*
 * A ScriptableObject asset that holds the gene rows. It is loaded from an asset bundle the first
 * time instance is read and is then kept in a static field. The static lookups scan instance.data
 * in order. SaveDataCache writes that array to an ES2 entry as a JSON string, and LoadDataCache
 * replaces the array from that entry.
 */
using UnityEngine;

public class GeneRewardManager : ScriptableObject
{
	[SerializeField]
	private GeneReward[] _data = new GeneReward[0];
	public GeneReward[] data
	{
		get { return _data;}
	}

	private static GeneRewardManager _instance;
	public static GeneRewardManager instance
	{
		get { return LoadInstance();} 
	}
	
	private static GeneRewardManager LoadInstance()
	{
		// Unity's overloaded null check also treats a destroyed asset as null, which triggers a
		// reload. A failed load leaves _instance null, so it is retried on the next access.
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "genereward_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<GeneRewardManager>(path, "genereward_cn", false);
		}
		
		return _instance;
	}

	/// <summary>
	/// Returns the first row whose geneId equals id, or null; when ids are duplicated, the earliest
	/// row wins.
	/// </summary>
	public static GeneReward GetData(int id)
	{
		foreach (GeneReward data in instance.data)
		{
			if (data.geneId == id)
				return data;
		}
		return null;
	}
	
	
	public static GeneReward GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	/// <summary>
	/// Compares the string forms, so fieldNo 1 with "Alpha" returns the first row whose geneName is
	/// "Alpha".
	/// </summary>
	public static GeneReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (GeneReward data in instance.data)
		{
			object obj =  data.GetValueAtIndex(fieldNo);
			if (obj.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	/// <summary>
	/// Skips null rows and returns the array index of the first match, or -1 if none matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		GeneReward[] arr = instance.data;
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
	/// If no cache entry exists, this does nothing and the asset's rows stay; otherwise the whole
	/// array is replaced, and the static lookups see the new array when this is called on instance.
	/// </summary>
	public void LoadDataCache()
	{
		var cachedFileName = GetCacheFileName();
		if (!ES2.Exists(cachedFileName))
			return;
		
		var cachedDataStr = ES2.Load<string>(cachedFileName);
		_data = UtilFunc.JsonDeserialize<GeneReward[]>(cachedDataStr);
	}
	
	public bool IsHaveDataCache()
	{
		var cachedFileName = GetCacheFileName();
		return ES2.Exists(cachedFileName);
	}
	/// <summary>
	/// The key is a fixed string, so this class and its _CN subclass share one cache entry.
	/// </summary>
	private string GetCacheFileName()
	{
		var fileName = "GeneReward_CN";
		return fileName;
	}
}

public class GeneRewardManager_CN : GeneRewardManager
{}
