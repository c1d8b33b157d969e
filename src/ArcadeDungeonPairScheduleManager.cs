/*
 * Serves the ArcadeDungeonPairSchedule rows from one asset singleton that is loaded on first
 * access. The static lookups find a row by array position or by matching one column's text, and
 * they return null or -1 when nothing fits. The row array can be written to a JSON cache and read
 * back. Reading it back replaces the rows that the lookups use.
 */
using UnityEngine;

public class ArcadeDungeonPairScheduleManager : ScriptableObject
{
	private static ArcadeDungeonPairScheduleManager _instance;

	[SerializeField]
	private ArcadeDungeonPairSchedule[] _data = new ArcadeDungeonPairSchedule[0];
	
	public ArcadeDungeonPairSchedule[] data
	{
		get
		{
			return this._data;
		}
	}

	public static ArcadeDungeonPairScheduleManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ArcadeDungeonPairScheduleManager LoadInstance()
	{
		if (null == _instance)
		{
			// The same lowercase name is used both for building the bundle path and as the asset
			// name inside it.
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "arcadedungeonpairschedule_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ArcadeDungeonPairScheduleManager>(assetPath, "arcadedungeonpairschedule_cn", false);
		}

		return _instance;
	}

	public static ArcadeDungeonPairSchedule GetDataAtIndex(int index)
	{
		// An index of the row count or more, or below zero, returns null.
		if (0 <= index && instance.data.Length > index)
		{
			return instance.data[index];
		}

		return null;
	}

	public static ArcadeDungeonPairSchedule GetDataWithValue(int fieldNo, object value)
	{
		foreach (ArcadeDungeonPairSchedule record in instance.data)
		{
			object fieldValue = record.GetValueAtIndex(fieldNo);

			// An int creatureid field holding 0x10 prints "16", so the caller must pass 16, not
			// the hex text. The first match is returned.
			if (fieldValue.ToString() == value.ToString())
			{
				return record;
			}
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		int i = 0;
		ArcadeDungeonPairSchedule[] records = instance.data;
		for (i = 0; i < records.Length; ++i)
		{
			// Skipping nulls keeps the returned index valid for GetDataAtIndex.
			if (records[i] == null)
			{
				continue;
			}

			object fieldValue = records[i].GetValueAtIndex(fieldNo);

			if (fieldValue.ToString() == value.ToString())
			{
				return i;
			}
		}

		return -1;
	}

	public void SaveDataCache()
	{
		string text = UtilFunc.JsonSerialize(_data);
		var cacheFileName = GetCacheFileName();
  		ES2.Save(text, cacheFileName);
	}

	public void LoadDataCache()
	{
		var cacheFileName = GetCacheFileName();

		if (ES2.Exists(cacheFileName) == false)
		{
			return;
		}

		string jsonStr = ES2.Load<string>(cacheFileName);
		// This replaces the whole array, so rows loaded from the asset are discarded when a cache
		// exists.
		_data = UtilFunc.JsonDeserialize<ArcadeDungeonPairSchedule[]>(jsonStr);
	}

	public bool IsHaveDataCache()
	{
		var cacheFileName = GetCacheFileName();
		bool result = ES2.Exists(cacheFileName);
		return result;
	}

	private string GetCacheFileName()
	{
		// Shared with any subclass, because this method is private and not virtual.
		string result = "ArcadeDungeonPairSchedule_CN";
		return result;
	}
}
