/*
 * Holds the OnlineReward table as a lazily loaded ScriptableObject singleton from the
 * onlinereward_cn bundle. It offers static linear lookups over data, and saves and loads a JSON
 * cache through ES2 under one fixed file name. Lookups always read the current _data, so running
 * LoadDataCache on the instance replaces what they see.
 */
using UnityEngine;

public class OnlineRewardManager : ScriptableObject 
{
	static OnlineRewardManager _instance = null;
	
	[SerializeField]
	private OnlineReward[] _data = new OnlineReward[0];
	
	#region Properties
	public OnlineReward[] data { get{ return _data; } }
	#endregion
	
	#region public methods
	public static OnlineRewardManager instance
	{
		get 
		{
			return LoadInstance();
		}
	}

	static OnlineRewardManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "onlinereward_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<OnlineRewardManager>(path, "onlinereward_cn");
		}

		return _instance;
	}

	/// <summary>
	/// Looks up by rewardId, not by the id column. With duplicate rewardId values the earliest row
	/// in array order is returned, and null comes back when none matches.
	/// </summary>
	public static OnlineReward GetData(int id)
	{
		foreach(var item in instance.data)
		{
			if(item.rewardId == id)
			{
				return item;
			}
		}

		return null;
	}
	
	public static OnlineReward GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		
		return null;
	}
	
	public static OnlineReward GetDataWithValue(int fieldNo, object value)
	{
		foreach(var item in instance.data)
		{
			object compareValue = item.GetValueAtIndex(fieldNo);
			if(compareValue.ToString() == value.ToString())
			{
				return item;
			}
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var arr = instance.data;
		for(int i = 0; i < arr.Length; i++)
		{
			var item = arr[i];
			// Null slots are skipped, so the returned index still matches the array position; -1
			// means no match.
			if(item == null) continue;
			object compareValue = item.GetValueAtIndex(fieldNo);
			if(compareValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	#endregion
	
	
	#region for cache
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		
		ES2.Save(json, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// With no cache file, the data loaded from the asset is kept as it is.
		if(!ES2.Exists(fileName))
		{
			return;
		}
		
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<OnlineReward[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		string fileName = "OnlineReward_CN";
		return fileName;
	}
	#endregion
}


public class OnlineRewardManager_CN : OnlineRewardManager
{
}
