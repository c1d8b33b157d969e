using UnityEngine;

/// <summary>
/// DungeonTitleReward manager
/// </summary>
public class DungeonTitleRewardManager : ScriptableObject
{
	//<templates>
	static private DungeonTitleRewardManager _instance;
	/// <summary>
	/// The rows come from the serialized asset; the empty array default keeps scans valid before
	/// any load.
	/// </summary>
	[SerializeField]
	private DungeonTitleReward[] _data = new DungeonTitleReward[0];
	public DungeonTitleReward[] data
	{
		get
		{
			return _data;
		}
	}
	static public DungeonTitleRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	/// <summary>
	/// load instance
	/// </summary>
	/// <returns>instance</returns>
	static private DungeonTitleRewardManager LoadInstance()
	{
		// The instance loads lazily once and is cached in the static field. A null load result is
		// retried on the next access.
		if (_instance == null)
		{
			//<loading>
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "dungeontitlereward_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<DungeonTitleRewardManager>(path, "dungeontitlereward_cn");
			//</loading>
		}
		
		return _instance;
	}
	
	/// <summary>
	/// get data by id
	/// </summary>
	/// <param name="id">identity id</param>
	/// <returns>data</returns>
	static public DungeonTitleReward GetData(int id)
	{
		// This is a linear scan where the first row with a matching dgId wins. It returns null
		// when there is none.
		foreach (DungeonTitleReward reward in instance.data)
		{
			if (reward.dgId == id)
			{
				return reward;
			}
		}

		return null;
	}

	/// <summary>
	/// get data at index
	/// </summary>
	/// <param name="index">data index</param>
	/// <returns>data</returns>
	static public DungeonTitleReward GetDataAtIndex(int index)
	{
		// Indices outside 0 to Length-1 yield null.
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// get data with index and value
	/// </summary>
	/// <param name="fieldNo">field no</param>
	/// <param name="value">value</param>
	/// <returns>data</returns>
	static public DungeonTitleReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (DungeonTitleReward clientData in instance.data) 
		{
			object field = clientData.GetValueAtIndex(fieldNo);
			// The comparison is by ToString text, so int 3 and string "3" are equal. fieldNo must
			// be a DungeonTitleReward column constant, and value must be non-null.
			if(field.ToString() == value.ToString())
			{
				return clientData;
			}
		}

		return null;
	}

	/// <summary>
	/// get index with value
	/// </summary>
	/// <param name="fieldNo">field no</param>
	/// <param name="value">value</param>
	/// <returns>data index</returns>
	static public int GetIndexWithValue(int fieldNo, object value)
	{
		DungeonTitleReward[] clientDatas = instance.data;
		// Returns the first matching position or -1. Null rows are skipped without shifting
		// indices.
		for (int i =0; i< clientDatas.Length; i++)
		{
			DungeonTitleReward clientData = clientDatas[i];
			if (clientData == null)
			{
				continue;
			}

			object field = clientData.GetValueAtIndex(fieldNo);
            if (field.ToString() == value.ToString())
			{
				return i;
			}

		}
		return -1;
	}

	public void SaveDataCache() 
	{
		// The full array is serialized to JSON and saved under one Easy Save 2 key.
		string dataJson = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(dataJson, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// Without a saved cache the asset rows stay as they are.
		if (!ES2.Exists(fileName)) 
		{
			return;
		}
		string dataJson = ES2.Load<string>(fileName);
		// The deserialized array replaces _data entirely.
		_data = UtilFunc.JsonDeserialize<DungeonTitleReward[]>(dataJson);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	string GetCacheFileName()
	{
        // This is a fixed key; renaming it makes existing device caches unreachable.
        string cacheName = "DungeonTitleReward_CN";
		return cacheName;
	}


	//</templates>
}
