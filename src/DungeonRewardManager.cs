using UnityEngine;

/// <summary>
/// DungeonReward manager
/// </summary>
public class DungeonRewardManager : ScriptableObject
{
	//<templates>
	static private DungeonRewardManager _instance;
	/// <summary>
	/// The rows come from the serialized asset. The initial empty array keeps lookups from failing
	/// on a freshly created instance.
	/// </summary>
	[SerializeField]
	private DungeonReward[] _data = new DungeonReward[0];
	public DungeonReward[] data
	{
		get
		{
			return _data;
		}
	}
	static public DungeonRewardManager instance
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
	static private DungeonRewardManager LoadInstance()
	{
		// The instance loads lazily on first access and is then reused. If loading yields null,
		// the next access tries again.
		if (_instance == null)
		{
			//<loading>
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "dungeonreward_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<DungeonRewardManager>(path, "dungeonreward_cn");
			//</loading>
		}
		
		return _instance;
	}
	
	/// <summary>
	/// get data by id
	/// </summary>
	/// <param name="id">identity id</param>
	/// <returns>data</returns>
	static public DungeonReward GetData(int id)
	{
		// This is a linear scan. With duplicate dgId rows the first one wins, and an unknown id
		// returns null.
		foreach (DungeonReward reward in instance.data)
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
	static public DungeonReward GetDataAtIndex(int index)
	{
		// An out-of-range index returns null rather than throwing.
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
	static public DungeonReward GetDataWithValue(int fieldNo, object value)
	{
		// Matching compares ToString text, so the int 5, the byte 5 and the string "5" all match a
		// field holding 5. fieldNo must be one of the DungeonReward column constants, and value
		// must be non-null.
		foreach (DungeonReward clientData in instance.data) 
		{
			object field = clientData.GetValueAtIndex(fieldNo);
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
		DungeonReward[] clientDatas = instance.data;
		// The first matching position is returned, -1 when none matches. Null rows are skipped, so
		// indices stay those of data.
		for (int i =0; i< clientDatas.Length; i++)
		{
			DungeonReward clientData = clientDatas[i];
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
		// The whole array is written as one JSON string under a fixed Easy Save 2 key, replacing
		// any earlier cache.
		string dataJson = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(dataJson, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// A missing cache leaves the asset-loaded rows in place.
		if (!ES2.Exists(fileName)) 
		{
			return;
		}
		string dataJson = ES2.Load<string>(fileName);
		// The cached rows replace the asset rows wholesale for this instance.
		_data = UtilFunc.JsonDeserialize<DungeonReward[]>(dataJson);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	string GetCacheFileName()
	{
        // The key is shared by every build that uses this class. Changing it orphans caches
        // already saved on devices.
        string cacheName = "DungeonReward_CN";
		return cacheName;
	}


	//</templates>
}
