/*
 * EventRewardData holds one CSV row of event reward settings. EventRewardDataManager is a
 * ScriptableObject that holds an array of these rows. It loads that array from the
 * "eventrewarddata_cn" asset bundle the first time instance is read and keeps it in a static
 * field. Every lookup scans the array in order: by regionId, by position, or by any column
 * compared in string form through GetValueAtIndex. SaveDataCache and LoadDataCache write the array
 * to ES2 as JSON under a fixed key and read it back, and a load replaces the array only when that
 * key exists.
 */
using UnityEngine;

[System.Serializable]
public class EventRewardData
{
	/// <summary>
	/// Column positions, matching the GetField indexes in ReadData and the cases in
	/// GetValueAtIndex.
	/// </summary>
	public const byte iEventCode = 0;	// #EventCode
	public const byte iEventType = 1;	// #EventType
	public const byte iRegionId = 2;	// #RegionId
	public const byte iDungeonId = 3;	// #DungeonId
	public const byte iRewardRate = 4;	// #RewardRate
	public const byte iRewardMax = 5;	// #RewardMax
	public const byte iRewardMin = 6;	// #RewardMin

	[SerializeField]
	private int _eventCode;

	[SerializeField]
	private int _eventType;

	[SerializeField]
	private int _regionId;

	[SerializeField]
	private int _dungeonId;

	[SerializeField]
	private int _rewardRate;

	[SerializeField]
	private int _rewardMax;

	[SerializeField]
	private int _rewardMin;

	public int eventCode { get{return _eventCode;} set{ _eventCode = value; } }
	public int eventType { get{return _eventType;} set{ _eventType = value; } }
	public int regionId { get{return _regionId;} set{ _regionId = value; } }
	public int dungeonId { get{return _dungeonId;} set{ _dungeonId = value; } }
	public int rewardRate { get{return _rewardRate;} set{ _rewardRate = value; } }
	public int rewardMax { get{return _rewardMax;} set{ _rewardMax = value; } }
	public int rewardMin { get{return _rewardMin;} set{ _rewardMin = value; } }

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Returns without changes for a null reader or an empty record, so the fields keep their
		// earlier values.
		if (reader == null || reader.IsRecordEmpty())
			return;

		eventCode = reader.GetField<int>(0);
		eventType = reader.GetField<int>(1);
		// The region and dungeon columns go through DataFunc.ConvertHexU32; the other columns are
		// read with GetField<int>.
		regionId = DataFunc.ConvertHexU32(reader.GetField(2));
		dungeonId = DataFunc.ConvertHexU32(reader.GetField(3));
		rewardRate = reader.GetField<int>(4);
		rewardMax = reader.GetField<int>(5);
		rewardMin =reader.GetField<int>(6);
	}

	/// <summary>
	/// Returns the boxed field for positions 0 to 6 and null for any other index.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case 0: return eventCode;
			case 1: return eventType;
			case 2: return regionId;
			case 3: return dungeonId;
			case 4: return rewardRate;
			case 5: return rewardMax;
			case 6: return rewardMin;
			default: return null;
		}
	}

	public void CopyTo(EventRewardData other)
	{
		other.eventCode = eventCode;
		other.eventType = eventType;
		other.regionId = regionId;
		other.dungeonId = dungeonId;
		other.rewardRate = rewardRate;
		other.rewardMax = rewardMax;
		other.rewardMin = rewardMin;
	}
}



public class EventRewardDataManager : ScriptableObject
{
	/// <summary>
	/// Stays null until instance is first read. If the bundle load returns null it stays null, and
	/// the next read tries the load again.
	/// </summary>
	private static EventRewardDataManager _instance = null;

	[SerializeField]
	private EventRewardData[] _data = new EventRewardData[0];

	public EventRewardData[] data { get { return _data; } }
	public static EventRewardDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static EventRewardDataManager LoadInstance()
	{
		// The bundle load runs only while _instance is null; after a successful load, later calls
		// return the same object.
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "eventrewarddata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EventRewardDataManager>(assetPath, "eventrewarddata_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Matches on regionId, not eventCode, and returns the first match. Later rows with the same
	/// regionId cannot be reached through this method.
	/// </summary>
	public static EventRewardData GetData(int id)
	{
		foreach (var item in instance.data)
		{
			if (item.regionId == id)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Returns null for a negative index or one at or past the array length.
	/// </summary>
	public static EventRewardData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares ToString forms, so the int 5 and the string "5" both match a row whose chosen field
	/// holds 5. For example, GetDataWithValue(EventRewardData.iDungeonId, 5) returns the first row
	/// with dungeonId 5.
	/// </summary>
	public static EventRewardData GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data)
		{
			var targetValue = data.GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Same comparison as GetDataWithValue, but it skips null entries and returns the position of
	/// the match, or -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var data = instance.data;
		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i] == null)
				continue;
			var targetValue = data[i].GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Serializes the whole array to JSON and saves it under the key from GetCacheFileName,
	/// replacing any earlier save under that key.
	/// </summary>
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(_data);
		string cachePath = GetCacheFileName();
		ES2.Save<string>(dataString, cachePath);
	}

	/// <summary>
	/// If no cache exists under the key, _data stays as it was; otherwise the deserialized array
	/// replaces it.
	/// </summary>
	public void LoadDataCache()
	{
		string cachePath = GetCacheFileName();
		if (!ES2.Exists(cachePath))
			return;

		string dataString = ES2.Load<string>(cachePath);
		_data = UtilFunc.JsonDeserialize<EventRewardData[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string cachePath = GetCacheFileName();
		return ES2.Exists(cachePath);
	}

	/// <summary>
	/// The fixed key used by saving, loading and the existence check alike.
	/// </summary>
	private string GetCacheFileName()
	{
		string cacheFileName = "EventRewardData_CN";
		return cacheFileName;
	}
}

// Subclass for language CN
public class EventRewardDataManager_CN : EventRewardDataManager
{

}
