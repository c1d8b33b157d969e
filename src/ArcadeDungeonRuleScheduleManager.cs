/*
 * Provides static access to the ArcadeDungeonRuleSchedule rows held in one asset singleton, which
 * is loaded the first time instance is read. The lookups go by array position or by a column's
 * text value. SaveDataCache and LoadDataCache round-trip the rows through JSON under a fixed name,
 * and a successful load swaps the array that every lookup reads.
 */
using UnityEngine;

public class ArcadeDungeonRuleScheduleManager : ScriptableObject
{
	private static ArcadeDungeonRuleScheduleManager _instance;

	[SerializeField]
	private ArcadeDungeonRuleSchedule[] _data = new ArcadeDungeonRuleSchedule[0];
	
	public ArcadeDungeonRuleSchedule[] data
	{
		get
		{
			return this._data;
		}
	}

	public static ArcadeDungeonRuleScheduleManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ArcadeDungeonRuleScheduleManager LoadInstance()
	{
		// A destroyed asset also counts as null under Unity's equality, so the asset is reloaded.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "arcadedungeonruleschedule_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ArcadeDungeonRuleScheduleManager>(assetPath, "arcadedungeonruleschedule_cn", false);
		}

		return _instance;
	}

	public static ArcadeDungeonRuleSchedule GetDataAtIndex(int index)
	{
		// With 3 rows, only the indexes 0, 1 and 2 return a row; every other index returns null.
		if (0 <= index && instance.data.Length > index)
		{
			return instance.data[index];
		}

		return null;
	}

	public static ArcadeDungeonRuleSchedule GetDataWithValue(int fieldNo, object value)
	{
		foreach (ArcadeDungeonRuleSchedule record in instance.data)
		{
			object fieldValue = record.GetValueAtIndex(fieldNo);

			// Float columns compare by their printed text. For example, apAdjust 0.8 matches value
			// 0.8 because both print "0.8".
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
		ArcadeDungeonRuleSchedule[] records = instance.data;
		for (i = 0; i < records.Length; ++i)
		{
			// Null slots are ignored, and the index returned still matches the array position.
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

		// Returns -1 when nothing matches.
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

		// When no cache exists, the rows from the asset stay as they were.
		if (ES2.Exists(cacheFileName) == false)
		{
			return;
		}

		string jsonStr = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<ArcadeDungeonRuleSchedule[]>(jsonStr);
	}

	public bool IsHaveDataCache()
	{
		var cacheFileName = GetCacheFileName();
		bool result = ES2.Exists(cacheFileName);
		return result;
	}

	private string GetCacheFileName()
	{
		// This constant is the only key used, for both saving and loading.
		string result = "ArcadeDungeonRuleSchedule_CN";
		return result;
	}
}
